using IReaper.FileData;
using IReaper.FileUtils;
using IReaper.PathManager;
using IReaper.Running;
using IReaper.Statues;

namespace IReaper.Command
{
    /// <summary>
    /// Copies or moves course files under a folder by a path policy, as a job on the status strip.
    /// Arguments: the files, the operation, whether to overwrite, the folder and the policy.
    /// </summary>
    class FileTransferCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_FileTransfer; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            TransferFileWork work = new TransferFileWork((CourseFileData[])paras[0], (OperationType)paras[1],
                (bool)paras[2], (string)paras[3], (PathPolicyType)paras[4]);
            // The job resumes the engine when it ends.
            DownloadEngine.PauseDownloadEngine(true);
            work.RunWorkerAsync();
        }
    }
}
