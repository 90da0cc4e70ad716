using System.Collections.Generic;

namespace IReaper.CommonGui
{
    public class FileOperationToolStrip : System.Windows.Forms.ToolStrip
    {
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileOperationToolStrip));
            this.organizeFolderToolStrip = new System.Windows.Forms.ToolStripButton();
            this.exportDesinationFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.importFilesToolStrip = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            // 
            // organizeFolderToolStrip
            // 
            resources.ApplyResources(this.organizeFolderToolStrip, "organizeFolderToolStrip");
            this.organizeFolderToolStrip.Name = "organizeFolderToolStrip";
            this.organizeFolderToolStrip.Click += new System.EventHandler(this.OrganizeCourseFiles);
            // 
            // importFilesToolStrip
            // 
            resources.ApplyResources(this.importFilesToolStrip, "importFilesToolStrip");
            this.importFilesToolStrip.Name = "importFilesToolStrip";
            this.importFilesToolStrip.Click += new System.EventHandler(this.ImportFiles);
            // 
            // FileOperationToolStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.organizeFolderToolStrip,
            this.importFilesToolStrip});
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton organizeFolderToolStrip;
        private System.Windows.Forms.FolderBrowserDialog exportDesinationFolderBrowser;
        private System.Windows.Forms.ToolStripButton importFilesToolStrip;

        private System.ComponentModel.IContainer components = null;

       
        public FileOperationToolStrip()
        {
            InitializeComponent();         
        }
        public FileOperationToolStrip(System.ComponentModel.IContainer container)
        {
            container.Add(this);         
            InitializeComponent();
        }
        private void OrganizeCourseFiles(object sender, System.EventArgs e)
        {           
            List<FileData.CourseFileData> vct = FileData.CourseFileDataManager.CreateFileList(CourseData.CourseDataManager.AllCourses, FileData.FileStatue.Downloaded);
            FileData.CourseFileData[] files=new FileData.CourseFileData[vct.Count];
            vct.CopyTo(files, 0);
            Command.CommandBase cb = Command.CommandManager.GetCommand(Command.CommandFamily.Command_FileTransfer);
            cb.ExecuteAsync(this, new object[]{ files,FileUtils.OperationType.Move, true 
                , Properties.Settings.Default.RootPath
                , (PathManager.PathPolicyType)Properties.Settings.Default.PathPolicy});                       
        }
        private void ImportFiles(object sender, System.EventArgs e)
        {
            Command.CommandBase cb = Command.CommandManager.GetCommand(Command.CommandFamily.Command_ImportFiles);
            cb.ExecuteAsync(this, new object[0]);
        }


    }
}
