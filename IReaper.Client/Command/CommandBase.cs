using System.Threading;

namespace IReaper.Command
{
    /// <summary>
    /// A user action that toolbars and menus ask CommandManager for by its family.
    /// </summary>
    public abstract class CommandBase
    {
        public abstract CommandFamily Family { get; }

        public abstract void CommandBody(object sender, params object[] paras);

        public void Execute(object sender, params object[] paras)
        {
            CommandBody(sender, paras);
        }

        /// <summary>
        /// Returns at once; the body runs later on the caller's (UI) thread, since bodies show
        /// dialogs.
        /// </summary>
        public void ExecuteAsync(object sender, params object[] paras)
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            context.Post(delegate { CommandBody(sender, paras); }, null);
        }
    }

    public enum CommandFamily
    {
        Command_SynchorizeCourseData,
        Command_RefreshTreeNode,
        Command_FileTransfer,
        Command_ImportFiles,
        Command_RevertRemind,
        Command_GetRssFeedFromNet,
        Command_UpdateRSSFeed,
        Command_RemoveRssFeed
    }
}
