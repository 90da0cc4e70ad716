using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using IReaper.Initializer;
using IReaper.Statues;
using IReaper.Properties;
using IReaper.FileData;
using IReaper.CourseData;
using IReaper.PathManager;

namespace IReaper.Statues
{
    /// <summary>
    /// Background job that checks the catalogue info and reloads the course data when it reports a
    /// change.
    /// </summary>
    public class SynchorizeDataWork : AsyncWork
    {
        private System.ComponentModel.IContainer components = null;

        public SynchorizeDataWork()
        {
            InitializeComponent();
        }

        public SynchorizeDataWork(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            
            // Lets the task write its messages and progress to this job's status strip.
            IStatusStripIInitBridege bridge = new IStatusStripIInitBridege();
            
            bridge.IReaperStatusStrip = Status;

            CheckInfoXMLTask task = new CheckInfoXMLTask();
            task.InitManager = bridge;
            
            task.Invoke();
            // Only the exact result "Modified" triggers a reload. A null or any other result
            // leaves the data as it is. The XML is parsed before storage is dispatched.
            if (task.ResultObject != null
                && task.ResultObject.ToString() == "Modified")
            {
                // The grid is unbound on its own thread before the parser changes the lists it may
                // show; the views rebuilt below bind it again.
                TreeNode shown = Core.CoreData[CoreDataType.CourseOutlineView] as TreeNode;
                if (shown != null && shown.TreeView != null && shown.TreeView.InvokeRequired)
                {
                    shown.TreeView.Invoke(new ThreadStart(delegate { Core.CoreData[CoreDataType.Courses] = null; }));
                }
                CourseXmlParser.LoadXml();
                CourseFileDataManager.DispathStorage();
                // As at the start, the views are rebuilt from the new catalogue.
                Command.CommandManager.GetCommand(Command.CommandFamily.Command_RefreshTreeNode).Execute(this, null);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
