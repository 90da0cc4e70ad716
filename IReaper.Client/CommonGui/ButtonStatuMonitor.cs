using System.Collections.Generic;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Running;

namespace IReaper.CommonGui
{
    /// <summary>
    /// Tells the buttons and menu items which file actions the courses held in CoreData[DataType]
    /// allow, from the states of those courses' files. DataType is set before the flags are read.
    /// </summary>
    public static class ButtonStatuMonitor
    {
        private static CoreDataType dataType = CoreDataType.SelectedCourses;

        public static CoreDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public static bool CanDownload
        {
            get { return HasFile(DownloadEngine.CanDownload); }
        }

        public static bool CanOpen
        {
            get { return HasFile(CourseFileData.IsCourseFileFinished); }
        }

        public static bool CanRemove
        {
            get { return HasFile(CourseFileData.IsCourseFileExist); }
        }

        public static bool CanExport
        {
            get { return HasFile(CourseFileData.IsCourseFileFinished); }
        }

        /// <summary>
        /// Properties shows one course.
        /// </summary>
        public static bool CanProperty
        {
            get
            {
                CourseCollection courses = Core.CoreData[dataType] as CourseCollection;
                return courses != null && courses.Count == 1;
            }
        }

        private static bool HasFile(CourseFileTestFunctionDelegate test)
        {
            CourseCollection courses = Core.CoreData[dataType] as CourseCollection;
            List<CourseFileData> files = CourseFileDataManager.CreateFileList(courses, FileType.All, test);
            return files != null && files.Count > 0;
        }
    }
}
