/*
 * Shows the download-engine message through InitManager, then calls DownloadEngine.Init as one
 * startup task.
 */
using IReaper.Running;
using IReaper.Properties;

namespace IReaper.Initializer
{
    public class InitilizeDownloadEngineTask: AbstractInitTask
    {
        protected override void JobContent()
        {
            InitManager.SetMessage(StringResources.InitDownloadEngine);
            DownloadEngine.Init();
        }
    }
}
