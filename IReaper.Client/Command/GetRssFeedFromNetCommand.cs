/*
 * Shows the subscription dialog and, when the user confirms with OK, registers the chosen feed,
 * asks the update command to fetch it, then saves the feed list; any other dialog result changes
 * nothing.
 */
using System.Windows.Forms;

using IReaper.RSS;


namespace IReaper.Command
{
    class GetRssFeedFromNetCommand : CommandBase
    {
        public override void CommandBody(object sender, params object[] paras)
        {
            //发送一个请求,要求打开一个对话框

            RSSSubscription sub = new RSSSubscription();
            DialogResult res = sub.ShowDialog();
            if (res == DialogResult.OK)
            {
                //将数据传递回RSSManager由Feed管理器处理
                RSSManager.RegisterFeeds(sub.Feed);
                //通知更新RSS FEED
                CommandBase command = CommandManager.GetCommand(CommandFamily.Command_UpdateRSSFeed);
                command.Execute(this, sub.Feed);
                RSSManager.SaveFeedList();
            }
            // The dialog is disposed on every path, whether or not it was accepted.
            sub.Dispose();
        }

        public override CommandFamily Family
        {
            get { return CommandFamily.Command_GetRssFeedFromNet; }
        }
    }
}
