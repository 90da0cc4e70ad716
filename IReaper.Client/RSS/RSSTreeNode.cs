using System.Windows.Forms;
using NewsComponents.Feed;

namespace IReaper.RSS
{
    /// <summary>
    /// The tree node of a feed; the feed's Tag points back at it. Its image follows RunState.
    /// </summary>
    public class RSSTreeNode : TreeNode
    {
        private readonly feedsFeed feed;
        private RSSTreeNodeStateEnum runState;

        public RSSTreeNode(feedsFeed feed)
        {
            this.feed = feed;
            feed.Tag = this;
            Text = feed.title ?? feed.link;
            RunState = RSSTreeNodeStateEnum.Normal;
        }

        public feedsFeed Feed
        {
            get { return feed; }
        }

        /// <summary>
        /// A persistent feed (the one shipped with the program) can't be removed.
        /// </summary>
        public bool CanRemove
        {
            get { return !feed.persistent; }
        }

        public RSSTreeNodeStateEnum RunState
        {
            get { return runState; }
            set
            {
                runState = value;
                ImageKey = SelectedImageKey = value.ToString();
            }
        }
    }
}
