using System.IO;
using IReaper.CourseData;
using IReaper.PathManager;

namespace IReaper.FileData
{
    /// <summary>
    /// One material of a course. Its record (Storage) holds what is kept between runs; a change of
    /// its state is written to the record and told to every listener of StatueChanged.
    /// </summary>
    public class CourseFileData
    {
        public static event FileDataStatueChangedEventHandler StatueChanged;

        /// <summary>
        /// The record of this file, passed by reference to CourseFileDataManager.
        /// </summary>
        public CourseFileDataStorage Storage;

        private Course owner;
        private string message;

        public CourseFileData(Course course)
        {
            owner = course;
            Storage.Index = -1;
            Storage.ID = course.Id;
        }

        public Course Owner
        {
            get { return owner; }
        }

        public FileType FileType
        {
            get { return Storage.Type; }
            set { Storage.Type = value; }
        }

        public string RemotePath
        {
            get { return Storage.RemotePath; }
            set { Storage.RemotePath = value; }
        }

        /// <summary>
        /// Naming the file also fixes its folder in the record, so the file stays where it was put
        /// when the path policy changes later.
        /// </summary>
        public string FileName
        {
            get { return Storage.FileName; }
            set
            {
                if (string.IsNullOrEmpty(Storage.RootPath))
                {
                    Storage.RootPath = Manager.GetRelativePath(this);
                }
                Storage.FileName = value;
            }
        }

        /// <summary>
        /// The file's folder: the record's folder under the download root, else the path policy's.
        /// </summary>
        public string RootPath
        {
            get
            {
                string relative = Storage.RootPath;
                if (string.IsNullOrEmpty(relative))
                {
                    relative = Manager.GetRelativePath(this);
                }
                return Path.Combine(Properties.Settings.Default.RootPath, relative);
            }
        }

        public string FilePath
        {
            get { return Path.Combine(RootPath, FileName); }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public RunningStatue RunState
        {
            get { return Storage.RunState; }
            set
            {
                Storage.RunState = value;
                OnStatueChanged();
            }
        }

        public LifetimePosition LifetimeStatue
        {
            get { return Storage.LifetimeStatue; }
            set
            {
                Storage.LifetimeStatue = value;
                OnStatueChanged();
            }
        }

        /// <summary>
        /// The paths follow the record; this writes a record whose folder or name was changed
        /// directly.
        /// </summary>
        public void ReloadPathFromStorage()
        {
            CourseFileDataManager.UpdateCourseFileDataStorage(Storage);
        }

        private void OnStatueChanged()
        {
            CourseFileDataManager.UpdateCourseFileDataStorage(Storage);
            FileDataStatueChangedEventHandler handler = StatueChanged;
            if (handler != null)
            {
                handler(this);
            }
        }

        public static bool IsCourseFileFinished(CourseFileData File)
        {
            return File != null && File.LifetimeStatue == LifetimePosition.DownloadProcessed;
        }

        /// <summary>
        /// A file exists once its task has been started at least once.
        /// </summary>
        public static bool IsCourseFileExist(CourseFileData File)
        {
            return File != null && File.RunState != RunningStatue.Created;
        }

        public override string ToString()
        {
            return FileType.ToString();
        }
    }
}
