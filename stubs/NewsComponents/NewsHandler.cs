// Stands in for the NewsComponents feed library, which is not served.
using System;
using System.Collections.Generic;
using System.ServiceModel.Syndication;
using System.Threading;
using System.Xml;
using NewsComponents.Feed;

namespace NewsComponents
{
    /// <summary>
    /// Holds the subscribed feeds by link and fetches their items (RSS or Atom) over HTTP.
    /// </summary>
    public class NewsHandler
    {
        private readonly Dictionary<string, feedsFeed> feedsTable = new Dictionary<string, feedsFeed>();

        /// <summary>
        /// Raised when a fetch ends, on the synchronization context of the caller that started it
        /// (the UI thread), after the feed's title and items are replaced; Error is set when it failed.
        /// </summary>
        public event EventHandler<UpdatedFeedEventArgs> UpdatedFeed;

        public Dictionary<string, feedsFeed> FeedsTable
        {
            get { return feedsTable; }
        }

        /// <summary>
        /// Fetches the feed of the table with this link on a pool thread and returns at once. An
        /// item already read keeps its read state. The stand-in has no cache, so every fetch is a
        /// download whatever force says.
        /// </summary>
        public void AsyncGetItemsForFeed(string link, bool force)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            ThreadPool.QueueUserWorkItem(delegate
            {
                SyndicationFeed syndication = null;
                Exception error = null;
                try
                {
                    using (XmlReader reader = XmlReader.Create(link))
                    {
                        syndication = SyndicationFeed.Load(reader);
                    }
                }
                catch (Exception e)
                {
                    error = e;
                }
                context.Post(delegate { Updated(link, syndication, error); }, null);
            });
        }

        private void Updated(string link, SyndicationFeed syndication, Exception error)
        {
            feedsFeed feed;
            if (feedsTable.TryGetValue(link, out feed) && syndication != null)
            {
                List<string> read = new List<string>();
                foreach (NewsItem item in feed.items)
                {
                    if (item.BeenRead) read.Add(item.Id);
                }
                List<NewsItem> items = new List<NewsItem>();
                foreach (SyndicationItem item in syndication.Items)
                {
                    string itemLink = item.Links.Count > 0 ? item.Links[0].Uri.OriginalString : null;
                    string id = item.Id ?? itemLink;
                    NewsItem newsItem = new NewsItem(id, item.Title == null ? "" : item.Title.Text, itemLink, item.PublishDate.LocalDateTime);
                    newsItem.BeenRead = read.Contains(id);
                    items.Add(newsItem);
                }
                feed.items = items;
                if (syndication.Title != null) feed.title = syndication.Title.Text;
            }
            EventHandler<UpdatedFeedEventArgs> handler = UpdatedFeed;
            if (handler != null)
            {
                handler(this, new UpdatedFeedEventArgs(link, error));
            }
        }
    }

    public class UpdatedFeedEventArgs : EventArgs
    {
        private readonly string feedLink;
        private readonly Exception error;

        public UpdatedFeedEventArgs(string feedLink, Exception error)
        {
            this.feedLink = feedLink;
            this.error = error;
        }

        public string FeedLink
        {
            get { return feedLink; }
        }

        public Exception Error
        {
            get { return error; }
        }
    }
}
