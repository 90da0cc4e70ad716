// Stands in for the NewsComponents feed library, which is not served.
using System;

namespace NewsComponents.Feed
{
    /// <summary>
    /// One item of a feed, and whether the user has read it.
    /// </summary>
    public class NewsItem
    {
        private string id;
        private string title;
        private string link;
        private DateTime date;
        private bool beenRead;

        public NewsItem(string id, string title, string link, DateTime date)
        {
            this.id = id;
            this.title = title;
            this.link = link;
            this.date = date;
        }

        public string Id
        {
            get { return id; }
        }

        public string Title
        {
            get { return title; }
        }

        public string Link
        {
            get { return link; }
        }

        public DateTime Date
        {
            get { return date; }
        }

        public bool BeenRead
        {
            get { return beenRead; }
            set { beenRead = value; }
        }
    }
}
