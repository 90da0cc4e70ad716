// Stands in for the NewsComponents feed library, which is not served.
using System.Collections.Generic;
using System.Xml.Serialization;

namespace NewsComponents.Feed
{
    /// <summary>
    /// A subscribed feed: its address, its title, whether the user may remove it, and the items of
    /// its last fetch. Tag holds whatever the caller attaches.
    /// </summary>
    public class feedsFeed
    {
        public string link;
        public string title;
        public bool persistent;

        [XmlIgnore]
        public object Tag;

        [XmlIgnore]
        public List<NewsItem> items = new List<NewsItem>();
    }
}
