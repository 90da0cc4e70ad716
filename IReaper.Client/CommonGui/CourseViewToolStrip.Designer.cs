using System;

namespace IReaper.CommonGui
{
    public class CourseViewToolStrip : System.Windows.Forms.ToolStrip
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            Core.CoreData.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(CoreComponent_PropertyChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CourseViewToolStrip));
            this.toolStripSBOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.courseToolStripMenuItemFileType = new IReaper.CourseData.CourseToolStripMenuItemFileType(this.components);
            this.toolStripSBExport = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSBRemove = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSBDownload = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripCBCourseFilter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripBRemind = new System.Windows.Forms.ToolStripButton();
            this.toolStripBSynchorize = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            // 
            // toolStripSBOpen
            // 
            this.toolStripSBOpen.DropDown = this.courseToolStripMenuItemFileType;
            resources.ApplyResources(this.toolStripSBOpen, "toolStripSBOpen");
            this.toolStripSBOpen.Image = global::IReaper.Properties.Resources.Open;
            this.toolStripSBOpen.Name = "toolStripSBOpen";
            this.toolStripSBOpen.Tag = "Open";
            // 
            // courseToolStripMenuItemFileType
            // 
            this.courseToolStripMenuItemFileType.DataType = IReaper.CoreDataType.SelectedCourses;
            this.courseToolStripMenuItemFileType.Name = "courseToolStripMenuItemFileType";
            this.courseToolStripMenuItemFileType.OwnerItem = this.toolStripSBDownload;
            resources.ApplyResources(this.courseToolStripMenuItemFileType, "courseToolStripMenuItemFileType");
            this.courseToolStripMenuItemFileType.Tag = "Remove";
            // 
            // toolStripSBExport
            // 
            this.toolStripSBExport.DropDown = this.courseToolStripMenuItemFileType;
            resources.ApplyResources(this.toolStripSBExport, "toolStripSBExport");
            this.toolStripSBExport.Name = "toolStripSBExport";
            this.toolStripSBExport.Tag = "Export";
            // 
            // toolStripSBRemove
            // 
            this.toolStripSBRemove.DropDown = this.courseToolStripMenuItemFileType;
            resources.ApplyResources(this.toolStripSBRemove, "toolStripSBRemove");
            this.toolStripSBRemove.Image = global::IReaper.Properties.Resources.Remove;
            this.toolStripSBRemove.Name = "toolStripSBRemove";
            this.toolStripSBRemove.Tag = "Remove";
            // 
            // toolStripSBDownload
            // 
            this.toolStripSBDownload.DropDown = this.courseToolStripMenuItemFileType;
            resources.ApplyResources(this.toolStripSBDownload, "toolStripSBDownload");
            this.toolStripSBDownload.Name = "toolStripSBDownload";
            this.toolStripSBDownload.Tag = "Download";
            // 
            // toolStripCBCourseFilter
            // 
            this.toolStripCBCourseFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripCBCourseFilter.Items.AddRange(new object[] {
            resources.GetString("toolStripCBCourseFilter.Items"),
            resources.GetString("toolStripCBCourseFilter.Items1"),
            resources.GetString("toolStripCBCourseFilter.Items2"),
            resources.GetString("toolStripCBCourseFilter.Items3")});
            this.toolStripCBCourseFilter.Name = "toolStripCBCourseFilter";
            resources.ApplyResources(this.toolStripCBCourseFilter, "toolStripCBCourseFilter");
            this.toolStripCBCourseFilter.SelectedIndexChanged += new System.EventHandler(this.UpdateViewTreeView);
            // 
            // toolStripBRemind
            // 
            this.toolStripBRemind.Name = "toolStripBRemind";
            resources.ApplyResources(this.toolStripBRemind, "toolStripBRemind");
            this.toolStripBRemind.Click += new System.EventHandler(this.RevertRemind);
            // 
            // toolStripBSynchorize
            // 
            resources.ApplyResources(this.toolStripBSynchorize, "toolStripBSynchorize");
            this.toolStripBSynchorize.Name = "toolStripBSynchorize";
            this.toolStripBSynchorize.Click += new System.EventHandler(this.SynData);
            // 
            // CourseViewToolStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSBExport,
            this.toolStripSBDownload,
            this.toolStripSBRemove,
            this.toolStripSBOpen,
            this.toolStripCBCourseFilter,
            this.toolStripBRemind,
            this.toolStripBSynchorize});
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.ToolStripSplitButton toolStripSBOpen;
        protected System.Windows.Forms.ToolStripSplitButton toolStripSBRemove;
        protected System.Windows.Forms.ToolStripSplitButton toolStripSBDownload;
        private System.Windows.Forms.ToolStripButton toolStripBRemind;
        private System.Windows.Forms.ToolStripComboBox toolStripCBCourseFilter;
        private IReaper.CourseData.CourseToolStripMenuItemFileType courseToolStripMenuItemFileType;
        private System.Windows.Forms.ToolStripButton toolStripBSynchorize;
        private System.Windows.Forms.ToolStripSplitButton toolStripSBExport;

        public CourseViewToolStrip()
        {   
            InitializeComponent();
            Core.CoreData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CoreComponent_PropertyChanged);
        }
        public CourseViewToolStrip(System.ComponentModel.IContainer container)
        {
            container.Add(this);            
            InitializeComponent();
            Core.CoreData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CoreComponent_PropertyChanged);
        }
        void CoreComponent_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CoreDataType.SelectedCourses.ToString())
            {
                this.UpdateButtonStatue();
            }
        }
        void UpdateButtonStatue()
        {
            ButtonStatuMonitor.DataType=CoreDataType.SelectedCourses;
                       
           
            this.toolStripSBDownload.Enabled = ButtonStatuMonitor.CanDownload;
            this.toolStripSBOpen.Enabled = ButtonStatuMonitor.CanOpen;            
            this.toolStripSBRemove.Enabled = ButtonStatuMonitor.CanRemove;
            this.toolStripSBExport.Enabled = ButtonStatuMonitor.CanExport;
        }
        void UpdateViewTreeView(object sender, EventArgs e)
        {
            int index = toolStripCBCourseFilter.SelectedIndex;
            string rootKey = null;
            switch (index)
            {
                case 0:
                    rootKey = "Last";
                    break;
                case 1:
                    rootKey = "New";
                    break;
                case 2:
                    rootKey = "All";
                    break;
                case 3:
                    rootKey = "Completed";
                    break;
                default:
                    return;
            }

            IReaper.Core.CoreData[CoreDataType.CourseOutlineView] =
                ((System.Collections.Generic.Dictionary<string, System.Windows.Forms.TreeNode>)IReaper.Core.CoreData[CoreDataType.CourseOutlineViewAllData])[rootKey];
        }
        protected override void OnCreateControl()
        {
            if (this.toolStripCBCourseFilter.Items.Count > 0)
            {
                this.toolStripCBCourseFilter.SelectedIndex = 0;
            }
            base.OnCreateControl();
        }
        private void SynData(object sender, EventArgs e)
        {
            Command.CommandBase cmd = Command.CommandManager.GetCommand(Command.CommandFamily.Command_SynchorizeCourseData);
            cmd.Execute(null, null);
        }
        private void RevertRemind(object sender, EventArgs e)
        {
            Command.CommandBase cmd = Command.CommandManager.GetCommand(Command.CommandFamily.Command_RevertRemind);
            cmd.Execute(null, null);
        }
    }
}
