using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using IReaper.FileData;
using IReaper.Properties;

namespace IReaper
{
    /// <summary>
    /// Keeps the download folder usable when its setting changes.
    /// </summary>
    public static class FileMonitor
    {
        /// <summary>
        /// Runs before a new RootPath is stored: the folder is created if missing and the record
        /// file is reopened there; if either fails the change is cancelled and the old root kept.
        /// </summary>
        public static void CheckRootPath(object sender, SettingChangingEventArgs e)
        {
            if (e.SettingName != "RootPath" || (string)e.NewValue == Settings.Default.RootPath)
                return;
            try
            {
                Directory.CreateDirectory((string)e.NewValue);
                CourseFileDataManager.OpenRecordFile((string)e.NewValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.FailedToCreateFolder + ex.Message, Resources.FailedToCreateFolder, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }
    }
}
