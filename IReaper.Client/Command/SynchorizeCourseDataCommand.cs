using IReaper.Statues;

namespace IReaper.Command
{
    /// <summary>
    /// Checks the catalogue for a newer one and reloads it, as a job on the status strip.
    /// </summary>
    class SynchorizeCourseDataCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_SynchorizeCourseData; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            new SynchorizeDataWork().RunWorkerAsync();
        }
    }
}
