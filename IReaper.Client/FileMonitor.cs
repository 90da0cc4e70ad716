using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using IReaper.CourseData;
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

        /// <summary>
        /// Runs once a new RootPath is stored: the courses' files forget the old folder's record,
        /// which stays on disk, and the new folder's record is read and dispatched as at the start.
        /// </summary>
        public static void ReloadRecords()
        {
            CourseDataManager.CompletedCourses.Clear();
            ((CourseFileDataCollection)Core.CoreData[CoreDataType.DownloadFiles]).Clear();
            foreach (Course course in CourseDataManager.AllCourses)
            {
                foreach (CourseFileData file in new CourseFileData[] { course.PPT, course.Video, course.Code, course.QA, course.MP3, course.MP4, course.WMV })
                {
                    if (file != null)
                    {
                        file.Storage = new CourseFileData(course) { FileType = file.FileType, RemotePath = file.RemotePath }.Storage;
                    }
                }
            }
            CourseFileDataManager.LoadAllData();
            CourseFileDataManager.DispathStorage();
            // The buttons follow the selected courses' new states.
            Core.CoreData[CoreDataType.SelectedCourses] = Core.CoreData[CoreDataType.SelectedCourses];
        }
    }
}
