using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace IReaper
{
    /// <summary>
    /// The keys of the program's shared data.
    /// </summary>
    public enum CoreDataType
    {
        DockPanel,
        ActivePluginChanged,
        HasNewVersion,
        CoursesOverlayCreated,
        DataOriented,
        LoadLocalCourseData,
        DownloadFiles,
        CourseOutlineView,
        CourseOutlineViewAllData,
        Courses,
        FilteredCourses,
        SelectedCourses,
        ActiveItem,
        FeedSelected
    }

    /// <summary>
    /// Holds the program's shared data, through which the panels, toolbars and tasks meet.
    /// </summary>
    public class Core
    {
        private static readonly CoreDataStore coreData = new CoreDataStore();

        public static CoreDataStore CoreData
        {
            get { return coreData; }
        }
    }

    /// <summary>
    /// A store keyed by CoreDataType. Every set raises PropertyChanged with the key's name, even when
    /// the value is the same one.
    /// </summary>
    public class CoreDataStore : INotifyPropertyChanged
    {
        private readonly Dictionary<CoreDataType, object> values = new Dictionary<CoreDataType, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public CoreDataStore()
        {
            values[CoreDataType.HasNewVersion] = false;
            values[CoreDataType.CoursesOverlayCreated] = false;
            Dictionary<string, TreeNode> views = new Dictionary<string, TreeNode>();
            views["Last"] = views["New"] = views["All"] = views["Completed"] = null;
            values[CoreDataType.CourseOutlineViewAllData] = views;
        }

        public object this[CoreDataType key]
        {
            get
            {
                object value;
                lock (values)
                {
                    values.TryGetValue(key, out value);
                }
                return value;
            }
            set
            {
                lock (values)
                {
                    values[key] = value;
                }
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(key.ToString()));
                }
            }
        }
    }
}
