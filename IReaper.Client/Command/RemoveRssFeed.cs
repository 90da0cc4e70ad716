/*
 * Removes the feed passed as the first argument and saves the feed list, unless the argument is
 * missing, is not a feedsFeed, or the feed is marked persistent.
 */
using NewsComponents.Feed;
using IReaper.RSS;


namespace IReaper.Command
{
    class RemoveRssFeed:CommandBase
    {
        #region CommandBase 成员

        public override void CommandBody(object sender, params object[] paras)
        {
            if (paras != null && paras.Length > 0)
            {
                if (paras[0] is feedsFeed)
                {
                    feedsFeed feed = paras[0] as feedsFeed;
                    if (feed == null)
                    {
                        return;
                    }
                    // Persistent feeds stay registered; the command returns quietly without
                    // saving.
                    if (feed.persistent)
                    {
                        return;
                    }
                    RSSManager.UnRegisterFeeds(feed);
                    RSSManager.SaveFeedList();
                }
            }
        }

        public override CommandFamily Family
        {
            get { return CommandFamily.Command_RemoveRssFeed; }
        }

        #endregion
    }
}
