/*
 * Shows whichever course list CoreData publishes under Courses or FilteredCourses in a read-only,
 * full-row-select grid. Each selection change is pushed back into CoreData as SelectedCourses.
 * Before the XML parser adds courses, the grid unbinds itself. A right-click chooses a menu bound
 * to the Course under the pointer. A left-drag that leaves the area recorded at mouse-down starts
 * a drag of the selected rows. The constructors subscribe to two static events, and Dispose
 * removes them.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using IReaper.FileData;
using IReaper.FileUtils;
using System.Threading;
using IReaper.BaseControl;
using IReaper.Browser;

namespace IReaper.CourseData
{
    public class CourseDataGridView : RightClickableDataGridView
    {
        /// <summary>
        /// Reused buffer for the current selection. It is cleared and refilled on every selection
        /// change, so SelectedCourses always receives this same instance. Its Type is copied from
        /// whichever list is bound.
        /// </summary>
        private CourseCollection collection;
        private System.Windows.Forms.BindingSource courseBindingSource;
        private System.ComponentModel.IContainer components = null;
        private CourseDataGridViewContextMenu courseDataGridViewContextMenu;
        /// <summary>
        /// Drag arming area. Mouse-down sets it to DisplayRectangle when rows are selected, and
        /// Empty means no drag is armed. Mouse-up resets it to Empty.
        /// </summary>
        private Rectangle rec = Rectangle.Empty;

        public CourseDataGridView()
        {
            InitializeComponent();
            // Starts as LocalCourse until a bound list supplies its own Type.
            collection = new CourseCollection(CourseCollectionType.LocalCourse);

            // CoreData and the parser expose static events, so these delegates keep this grid
            // reachable until Dispose removes them.
            Core.CoreData.PropertyChanged += new PropertyChangedEventHandler(CoreData_PropertyChanged);

            CourseXmlParser.OnBeforeCourseAdded += new EventHandler(BeforeCourseAdded);
        }

        public CourseDataGridView(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            collection = new CourseCollection(CourseCollectionType.LocalCourse);
            Core.CoreData.PropertyChanged += new PropertyChangedEventHandler(CoreData_PropertyChanged);
            CourseXmlParser.OnBeforeCourseAdded += new EventHandler(BeforeCourseAdded);
        }
       
        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            // Runs after the base call, so SelectedRows already reflects the new selection.
            Core.CoreData[CoreDataType.SelectedCourses]
                = GetSelectedCourses();

        }

        protected override void OnCellContextMenuStripNeeded(DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            base.OnCellContextMenuStripNeeded(e);
            // A header or off-row hit gives a negative index, and e.ContextMenuStrip is then left
            // as it was.
            if (e.RowIndex < 0)
            {
                return;
            }
            
            DataGridViewRow row = Rows[e.RowIndex];
            // Becomes null when the row is not bound to a Course, and the menu then has no course.
            courseDataGridViewContextMenu.ContextCourse = row.DataBoundItem as Course;
            
            e.ContextMenuStrip = courseDataGridViewContextMenu;
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Data errors are neither thrown nor shown in a dialog. The base call still raises the
            // DataError event for any handler.
            e.ThrowException = false;
            displayErrorDialogIfNoHandler = false;

            base.OnDataError(displayErrorDialogIfNoHandler, e);
        }

        private void BeforeCourseAdded(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The event can arrive off the UI thread. Invoke waits for the grid's thread, so
                // the grid is unbound before the parser goes on.
                this.Invoke((ThreadStart)(delegate()
                {
                    BeforeCourseAdded(sender, e);
                }));
            }
            else
            {
                this.DataSource = null;
            }
        }

        /// <summary>
        /// Clears and refills the shared collection from the selected rows, skipping rows with no
        /// Course behind them. An empty selection gives an empty collection, not null.
        /// </summary>
        private CourseCollection GetSelectedCourses()
        {
            DataGridViewSelectedRowCollection rows = this.SelectedRows;

            collection.Clear();
           
            foreach (DataGridViewRow row in rows)
            {
                Course c = row.DataBoundItem as Course;
               
                if (c == null)
                    continue;
               
                collection.Add(c);
            }

            return collection;
        }

        private void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names are matched against the enum member names as strings.
            if (e.PropertyName == CoreDataType.Courses.ToString())
            {
                CourseCollection courses = Core.CoreData[CoreDataType.Courses]
                    as CourseCollection;
                if (courses != null)
                {
                    // When the value is null, Type is left unchanged and the grid is unbound.
                    this.collection.Type = courses.Type;
                }
                this.DataSource = courses;

                //激活CouseForm
                DockContent owner = this.FindForm() as DockContent;
                if (owner != null)
                {
                    owner.Activate();
                }
            }
                        
            else if (e.PropertyName == CoreDataType.FilteredCourses.ToString())
            {
                CourseCollection courses = Core.CoreData[CoreDataType.FilteredCourses]
                    as CourseCollection;
                if(courses != null)
                {
                    this.collection.Type = courses.Type;
                }
                this.DataSource = courses;
                
                //激活CouseForm
                DockContent owner = this.FindForm() as DockContent;
                if (owner != null)
                {
                    owner.Activate();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                // A drag starts only once the pointer leaves the rectangle recorded at mouse-down.
                // Because that rectangle is the whole grid, with a display area of 0,0,400,300 a
                // move to x=410 starts the drag.
                if (rec != Rectangle.Empty && !rec.Contains(e.X, e.Y))
                {
                    DoDragDrop(
                        this.SelectedRows,
                        DragDropEffects.Copy | DragDropEffects.Move);
                }
                else
                {
                    return;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Mono never asks for a cell's menu, so the menu picked for the cell under a right
            // click becomes the grid's own, which opens on release (Windows opens the cell's once).
            if (e.Button == MouseButtons.Right)
            {
                // A click outside any cell gives -1 indices. The handler then returns early,
                // leaving args.ContextMenuStrip unset, so the grid ends up with no menu for that
                // click.
                HitTestInfo hit = HitTest(e.X, e.Y);
                DataGridViewCellContextMenuStripNeededEventArgs args = new DataGridViewCellContextMenuStripNeededEventArgs(hit.ColumnIndex, hit.RowIndex);
                OnCellContextMenuStripNeeded(args);
                ContextMenuStrip = args.ContextMenuStrip;
            }
            // Checked after the base call, so a click that selects a row arms the drag at once.
            if (SelectedRows.Count == 0)
            {
                rec = Rectangle.Empty;
            }
            else
            {
                rec = DisplayRectangle;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Disarms the drag so later moves without a fresh mouse-down do nothing.
            rec = Rectangle.Empty;
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CourseDataGridView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.courseBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.courseDataGridViewContextMenu = new IReaper.CourseData.CourseDataGridViewContextMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.courseBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // courseBindingSource
            // 
            this.courseBindingSource.DataSource = typeof(IReaper.CourseData.Course);
            // 
            // courseDataGridViewContextMenu
            // 
            this.courseDataGridViewContextMenu.ContextCourse = null;
            this.courseDataGridViewContextMenu.Name = "courseDataGridViewContextMenu";
            resources.ApplyResources(this.courseDataGridViewContextMenu, "courseDataGridViewContextMenu");
            // 
            // CourseDataGridView
            // 
            this.BackgroundColor = System.Drawing.Color.White;
            this.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.Info;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DataSource = this.courseBindingSource;
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.ReadOnly = true;
            this.RowTemplate.Height = 18;
            this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            ((System.ComponentModel.ISupportInitialize)(this.courseBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Removing a new delegate with the same target and method detaches the one added in
            // the constructor.
            Core.CoreData.PropertyChanged -= new PropertyChangedEventHandler(CoreData_PropertyChanged);
            CourseXmlParser.OnBeforeCourseAdded -= new EventHandler(BeforeCourseAdded);
            // No longer told when CoreData unbinds it, the grid lets go of the list it shows.
            if (disposing)
            {
                this.DataSource = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
