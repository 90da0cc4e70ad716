using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using IReaper.Initializer;
using NewsComponents;
using NewsComponents.Feed;

namespace IReaper.RSS
{
    /// <summary>
    /// Holds the subscribed feeds, in FeedsHandler by link and as RSSTreeNodes under FeedsNode. The
    /// feed list is loaded at the first use: the user's saved list, else the one shipped with the
    /// program.
    /// </summary>
    public static class RSSManager
    {
        private static readonly string SavedFeedList = Path.Combine(AbstractInitTask.AppDataFolder, "feeds.xml");
        private static readonly string ShippedFeedList = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "feeds.xml");
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(feedsFeed[]));
        private static readonly NewsHandler feedsHandler = new NewsHandler();
        private static readonly TreeNode feedsNode = new TreeNode(Properties.Resources.RSSFeeds);

        static RSSManager()
        {
            feedsHandler.UpdatedFeed += new EventHandler<UpdatedFeedEventArgs>(FeedsHandler_UpdatedFeed);
            using (Stream stream = File.OpenRead(File.Exists(SavedFeedList) ? SavedFeedList : ShippedFeedList))
            {
                foreach (feedsFeed feed in (feedsFeed[])serializer.Deserialize(stream))
                {
                    RegisterFeeds(feed);
                }
            }
        }

        public static NewsHandler FeedsHandler
        {
            get { return feedsHandler; }
        }

        public static TreeNode FeedsNode
        {
            get { return feedsNode; }
        }

        /// <summary>
        /// Adds the feed and its node. A link already subscribed keeps its feed, and the new one only
        /// takes its node as Tag, so updating it updates the subscribed one.
        /// </summary>
        public static void RegisterFeeds(feedsFeed feed)
        {
            feedsFeed known;
            if (feedsHandler.FeedsTable.TryGetValue(feed.link, out known))
            {
                feed.Tag = known.Tag;
                return;
            }
            feedsHandler.FeedsTable.Add(feed.link, feed);
            feedsNode.Nodes.Add(new RSSTreeNode(feed));
        }

        public static void UnRegisterFeeds(feedsFeed feed)
        {
            feedsHandler.FeedsTable.Remove(feed.link);
            RSSTreeNode node = (RSSTreeNode)feed.Tag;
            // Mono's TreeView raises no AfterSelect when the selected node goes, so the selection
            // moves to the root first and the panel leaves the removed feed.
            if (node.TreeView != null && node.TreeView.SelectedNode == node)
            {
                node.TreeView.SelectedNode = feedsNode;
            }
            node.Remove();
        }

        public static void SaveFeedList()
        {
            feedsFeed[] feeds = new feedsFeed[feedsHandler.FeedsTable.Count];
            feedsHandler.FeedsTable.Values.CopyTo(feeds, 0);
            Directory.CreateDirectory(AbstractInitTask.AppDataFolder);
            using (Stream stream = File.Create(SavedFeedList))
            {
                serializer.Serialize(stream, feeds);
            }
        }

        /// <summary>
        /// A fetch ended: the node leaves Updating, and takes the feed's title, which is saved.
        /// </summary>
        private static void FeedsHandler_UpdatedFeed(object sender, UpdatedFeedEventArgs e)
        {
            feedsFeed feed;
            // The feed may have been removed while it was fetched.
            if (!feedsHandler.FeedsTable.TryGetValue(e.FeedLink, out feed))
            {
                return;
            }
            RSSTreeNode node = (RSSTreeNode)feed.Tag;
            node.RunState = e.Error == null ? RSSTreeNodeStateEnum.Normal : RSSTreeNodeStateEnum.Error;
            if (feed.title != null && node.Text != feed.title)
            {
                node.Text = feed.title;
                SaveFeedList();
            }
        }
    }
}
