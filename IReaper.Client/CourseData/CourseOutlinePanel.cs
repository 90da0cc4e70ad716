/*
 * Shows the outline view held in CoreData[CourseOutlineView] and rebuilds the tree, on the UI
 * thread, whenever that key is set. Selecting any node walks up to the nearest course node and
 * publishes its vector's courses to CoreData[Courses]. The panel subscribes to the shared store
 * when created and unsubscribes in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace IReaper.CourseData
{
    /// <summary>
    /// Dock panel with the tree of the view the toolbar's filter chose (CoreData[CourseOutlineView]).
    /// Selecting a node lists its courses in the grid (CoreData[Courses]); a category node lists
    /// those of its view.
    /// </summary>
    public class CourseOutlinePanel : iReaperDockContent
    {
        private TreeView treeView;
        private ImageList imageList;
        private System.ComponentModel.IContainer components = null;

        public CourseOutlinePanel()
        {
            InitializeComponent();
            Core.CoreData.PropertyChanged += new PropertyChangedEventHandler(CoreData_PropertyChanged);
            ShowOutline();
        }

        private void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The store raises PropertyChanged for every key it sets, so all other keys are
            // ignored here.
            if (e.PropertyName == CoreDataType.CourseOutlineView.ToString())
            {
                // The tree is rebuilt off the UI thread after a load.
                if (this.InvokeRequired)
                {
                    // BeginInvoke queues the rebuild without blocking the thread that set the
                    // value.
                    this.BeginInvoke(new ThreadStart(ShowOutline));
                }
                else ShowOutline();
            }
        }

        private void ShowOutline()
        {
            TreeNode root = Core.CoreData[CoreDataType.CourseOutlineView] as TreeNode;
            // Clearing first means a null view leaves an empty tree rather than the previous one.
            treeView.Nodes.Clear();
            if (root == null) return;
            treeView.Nodes.Add(root);
            root.Expand();
            // Selected anew, so the view's courses are listed again even when it is the same node.
            treeView.SelectedNode = null;
            treeView.SelectedNode = root;
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // Non-course nodes such as categories are climbed past; a node with no course ancestor
            // changes nothing.
            while (node != null && !(node is WebcastCourseTreeNode<Course>))
            {
                node = node.Parent;
            }
            if (node != null)
            {
                Core.CoreData[CoreDataType.Courses] = ((WebcastCourseTreeNode<Course>)node).Vector.Courses;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The store is static, so without this it would keep the panel reachable and keep
            // calling into it after disposal.
            Core.CoreData.PropertyChanged -= new PropertyChangedEventHandler(CoreData_PropertyChanged);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every image key ("Webcast" and one per CourseAttributeTypeEnum name) gets the same blank
        /// 16×16 bitmap, so nodes that name those keys draw blank; HideOnClose keeps the panel so
        /// it can be shown again.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeView = new TreeView();
            this.imageList = new ImageList(this.components);
            this.SuspendLayout();
            // 
            // imageList
            // 
            Bitmap blank = new Bitmap(16, 16);
            this.imageList.Images.Add("Webcast", blank);
            foreach (string name in Enum.GetNames(typeof(CourseAttributeTypeEnum)))
            {
                this.imageList.Images.Add(name, blank);
            }
            // 
            // treeView
            // 
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageList;
            this.treeView.Name = "treeView";
            this.treeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // CourseOutlinePanel
            // 
            this.ClientSize = new Size(220, 480);
            this.Controls.Add(this.treeView);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight;
            this.HideOnClose = true;
            this.Name = "CourseOutlinePanel";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
            this.Text = "课程目录";
            this.ResumeLayout(false);
        }
    }
}
