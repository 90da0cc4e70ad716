/*
 * Lets the user filter the shared course list with a typed query. Search reads the full Courses
 * collection from Core.CoreData, runs CourseDataManager.Search on it and stores the result under
 * FilteredCourses. A query parse error goes to a message box instead. When the query text becomes
 * empty, Search is disabled and Courses is written back to itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace IReaper.CourseData
{
    public partial class CoursesPanel : iReaperDockContent
    {
        public CoursesPanel()
        {
            InitializeComponent();
            Core.CoreData.PropertyChanged += new PropertyChangedEventHandler(CoreData_PropertyChanged);
        }

        void CoreData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new full list makes any typed query stale, so it is cleared.
            if (e.PropertyName ==  CoreDataType.Courses.ToString())
            {
                txtBoxQuery.Clear();
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The cast assumes Courses holds a CourseCollection; otherwise it throws before the
            // try block.
            CourseCollection allCourse = (CourseCollection)Core.CoreData[CoreDataType.Courses];
            string queryString = txtBoxQuery.Text;
            try
            {
                CourseCollection targetCourse = CourseDataManager.Search(queryString, allCourse);
                // Results reach other code only through this CoreData entry; the panel does not
                // display them.
                Core.CoreData[CoreDataType.FilteredCourses] = targetCourse;
            }
            catch (Lucene.Net.QueryParsers.Classic.ParseException pe)
            {
                // Only Lucene parse errors are caught here; other exceptions from Search
                // propagate.
                MessageBox.Show(pe.Message, "Query string error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnQueryStringEdit(object sender, EventArgs e)
        {
            btnSearch.Enabled = txtBoxQuery.Text.Length > 0;


            if (txtBoxQuery.Text.Length == 0)
            {
                // Reassigning the same list changes no data. Any effect comes from the CoreData
                // setter, such as the AllCourses change that CoreData_PropertyChanged answers.
                Core.CoreData[CoreDataType.Courses] = Core.CoreData[CoreDataType.Courses];
            }
        }

        void btnReset_Click(object sender, EventArgs e)
        {
            txtBoxQuery.Clear();
        }
    }
}
