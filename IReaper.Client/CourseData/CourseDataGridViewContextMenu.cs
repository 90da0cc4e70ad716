/*
 * Builds a right-click menu for one course and keeps its items in step with the shared command
 * state. Each time the menu opens, the Opening handler sets ButtonStatuMonitor to course data and
 * copies its Download, Open, Remove, Export and Property flags onto the matching items. Open Web
 * Site and Properties act on the course held in ContextCourse and return without acting while it
 * is null. The reminder handlers either run a command looked up from CommandManager or toggle and
 * save a user setting.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IReaper.Browser;
using IReaper.Command;
using IReaper.Common;
using IReaper.CommonGui;
using IReaper.Properties;

namespace IReaper.CourseData
{
    /// <summary>
    /// Right-click menu for one course. Open, Download, Remove and Export share a single file-type
    /// dropdown, and each carries a Tag naming its action.
    /// </summary>
    public class CourseDataGridViewContextMenu : ContextMenuStrip
    {
        // custom control
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpen;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDownload;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpenWeb;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private CourseToolStripMenuItemFileType courseToolStripMenuItemFileType;
        private ToolStripMenuItem toolStripMenuItemRemove;
        private ToolStripSeparator toolStripSeparator3;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemProperty;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExport;
        private System.Windows.Forms.FolderBrowserDialog exportDesinationFolderBrowser;
        private Course context;

        /// <summary>
        /// The shared file-type dropdown was created inside components, so it is disposed here with
        /// them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null until InitializeComponent creates it, so this check skips
            // disposal if construction stopped before that point.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Item text, images and layout come from the resource file through ApplyResources, so
        /// changing labels means editing resources rather than this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CourseDataGridViewContextMenu));

            this.toolStripMenuItemOpenWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDesinationFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.courseToolStripMenuItemFileType = new IReaper.CourseData.CourseToolStripMenuItemFileType(this.components);
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // toolStripMenuItemOpenWeb
            // 
            this.toolStripMenuItemOpenWeb.Name = "toolStripMenuItemOpenWeb";
            resources.ApplyResources(this.toolStripMenuItemOpenWeb, "toolStripMenuItemOpenWeb");
            this.toolStripMenuItemOpenWeb.Click += new System.EventHandler(this.OpenWebSite);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemProperty
            // 
            resources.ApplyResources(this.toolStripMenuItemProperty, "toolStripMenuItemProperty");
            this.toolStripMenuItemProperty.Name = "toolStripMenuItemProperty";
            this.toolStripMenuItemProperty.Click += new System.EventHandler(this.OpenProperty);
            // 
            // toolStripMenuItemExport
            // 
            this.toolStripMenuItemExport.DropDown = this.courseToolStripMenuItemFileType;
            resources.ApplyResources(this.toolStripMenuItemExport, "toolStripMenuItemExport");
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Tag = "Export";
            // 
            // toolStripMenuItemOpen
            // 
            this.toolStripMenuItemOpen.DropDown = this.courseToolStripMenuItemFileType;
            this.toolStripMenuItemOpen.Image = global::IReaper.Properties.Resources.Open;
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            resources.ApplyResources(this.toolStripMenuItemOpen, "toolStripMenuItemOpen");
            this.toolStripMenuItemOpen.Tag = "Open";
            // 
            // courseToolStripMenuItemFileType
            // 
            this.courseToolStripMenuItemFileType.DataType = IReaper.CoreDataType.SelectedCourses;
            this.courseToolStripMenuItemFileType.Name = "courseToolStripMenuItemFileType";
            this.courseToolStripMenuItemFileType.OwnerItem = this.toolStripMenuItemExport;
            resources.ApplyResources(this.courseToolStripMenuItemFileType, "courseToolStripMenuItemFileType");
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.DropDown = this.courseToolStripMenuItemFileType;
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            resources.ApplyResources(this.toolStripMenuItemRemove, "toolStripMenuItemRemove");
            this.toolStripMenuItemRemove.Tag = "Remove";
            // 
            // toolStripMenuItemDownload
            // 
            this.toolStripMenuItemDownload.DropDown = this.courseToolStripMenuItemFileType;
            this.toolStripMenuItemDownload.Name = "toolStripMenuItemDownload";
            resources.ApplyResources(this.toolStripMenuItemDownload, "toolStripMenuItemDownload");
            this.toolStripMenuItemDownload.Tag = "Download";
            // 
            // $this
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
                                    {
                                        this.toolStripMenuItemOpen,
                                        this.toolStripMenuItemDownload,
                                        this.toolStripMenuItemRemove,
                                        this.toolStripMenuItemExport,
                                        this.toolStripSeparator2,
                                        this.toolStripMenuItemOpenWeb,
                                        this.toolStripSeparator3,
                                        this.toolStripMenuItemProperty
                                    });
            resources.ApplyResources(this, "$this");
            this.Opening += new System.ComponentModel.CancelEventHandler(UpdateMenuItemStatue);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Must be set before the menu opens, or Open Web Site and Properties do nothing.
        /// </summary>
        public Course ContextCourse
        {
            get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// Owns the shared file-type dropdown, which is created with this container instead of
        /// being added to Items.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CourseDataGridViewContextMenu()
        {
            this.InitializeComponent();
        }

        public CourseDataGridViewContextMenu(IContainer container)
        {
            // Registering with the container lets the container's disposal also dispose this menu.
            container.Add(this);
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on every Opening rather than once, so the enabled states reflect whatever the
        /// monitor reports at the moment the menu is shown.
        /// </summary>
        private void UpdateMenuItemStatue(object sender, CancelEventArgs e)
        {
            // DataType is set first, so every Can* flag read below is evaluated for course data.
            ButtonStatuMonitor.DataType = CoreDataType.SelectedCourses;
            toolStripMenuItemDownload.Enabled = ButtonStatuMonitor.CanDownload;
            toolStripMenuItemOpen.Enabled = ButtonStatuMonitor.CanOpen;
            toolStripMenuItemRemove.Enabled = ButtonStatuMonitor.CanRemove;
            toolStripMenuItemExport.Enabled = ButtonStatuMonitor.CanExport;

            // Open Web Site is never toggled here and stays enabled.
            toolStripMenuItemProperty.Enabled = ButtonStatuMonitor.CanProperty;
        }

        private void OpenWebSite(object sender, System.EventArgs e)
        {
            if (context == null)
                return;
            // The course's CourseUrl is passed unchecked to BrowserManager.
            BrowserManager.OpenWebsite(context.CourseUrl);
        }

        private void InvokeReminder(object sender, System.EventArgs e)
        {
            // The command is fetched by family on each click rather than cached.
            CommandBase cb = CommandManager.GetCommand(CommandFamily.Command_RevertRemind);
            // The menu is passed as the sender, and the command receives no event data.
            cb.Execute(this, null);
        }

        private void UpdateReminder(object sender, System.EventArgs e)
        {
            bool userSetting = Settings.Default.RemindAllNewCourse;
            // Flips the stored preference and saves it at once.
            Settings.Default.RemindAllNewCourse = !userSetting;
            Settings.Default.Save();
        }

        private void OpenProperty(object sender, System.EventArgs e)
        {
            if (context == null)
                return;
            CourseProperties cp = new CourseProperties(context);
            // The dialog is modal, so this handler does not return until it is closed.
            cp.ShowDialog();
        }
    }
}
