/*
 * Starts an asynchronous fetch for each feedsFeed passed in and marks its tree node as updating;
 * arguments that are not feeds are skipped.
 */
using IReaper.RSS;
using NewsComponents.Feed;

namespace IReaper.Command
{
    class UpdateRSSFeedCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_UpdateRSSFeed; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            if (paras.Length == 0)
            {
                return;
                
            }

            for (int i = 0; i < paras.Length; i++)
            {
                feedsFeed feed = paras[i] as feedsFeed;
                if (feed == null)
                {
                    continue;
                }


                // The fetch runs in the background, so the Updating state set below marks a
                // request in progress, not a finished update.
                RSSManager.FeedsHandler.AsyncGetItemsForFeed(feed.link, true);
                //更新图片的状态
                RSSTreeNode rssNode = feed.Tag as RSSTreeNode;
                rssNode.RunState = RSSTreeNodeStateEnum.Updating;
            }
            
        }
    }
}
