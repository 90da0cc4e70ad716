using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IReaper.Browser;
using IReaper.Command;
using IReaper.FileData;
using IReaper.FileUtils;
using IReaper.PathManager;
using IReaper.Properties;
using IReaper.Running;
using IReaper.Statues;

namespace IReaper.CourseData
{
    /// <summary>
    /// The file-type dropdown that Open, Download, Remove and Export share: one item a material type
    /// and one for all. A click acts on the courses held in CoreData[DataType], as the Tag of the
    /// item that opened the dropdown (its OwnerItem) says.
    /// </summary>
    public class CourseToolStripMenuItemFileType : ToolStripDropDownMenu
    {
        private CoreDataType dataType = CoreDataType.SelectedCourses;
        private bool opening;

        public CourseToolStripMenuItemFileType()
        {
            AddItems();
        }

        public CourseToolStripMenuItemFileType(IContainer container)
        {
            container.Add(this);
            AddItems();
        }

        public CoreDataType DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        private void AddItems()
        {
            AddItem(FileType.All, null);
            AddItem(FileType.PPT, Resources.PPT_Small);
            AddItem(FileType.Video, Resources.Video_Small);
            AddItem(FileType.Code, Resources.Code_Small);
            AddItem(FileType.QA, Resources.qa);
            AddItem(FileType.MP3, Resources.mp3);
            AddItem(FileType.MP4, Resources.mp4);
            AddItem(FileType.Zune, Resources.Zune);
        }

        private void AddItem(FileType type, Image image)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Resources.ResourceManager.GetString("FileType_" + type), image);
            item.Tag = type;
            item.Click += new EventHandler(FileTypeClick);
            Items.Add(item);
        }

        /// <summary>
        /// Mono leaves OwnerItem at the item that took the dropdown last; of the items sharing it,
        /// the one opening it is the one under the pointer.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            ToolStripDropDownItem opener = SharingItemUnderPointer();
            if (opener != null)
            {
                OwnerItem = opener;
            }
            base.OnOpening(e);
        }

        /// <summary>
        /// On a menu, Mono shows an item's dropdown and then, selecting the item, hides the dropdowns
        /// of the other items: this one, as they share it. A close asked while it opens is refused,
        /// and one asked as the pointer moves to another item sharing it opens it again there.
        /// </summary>
        protected override void OnOpened(EventArgs e)
        {
            opening = true;
            BeginInvoke((MethodInvoker)delegate { opening = false; });
            base.OnOpened(e);
        }

        protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
        {
            e.Cancel |= opening;
            base.OnClosing(e);
        }

        protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
        {
            base.OnClosed(e);
            ToolStripDropDownItem opener = SharingItemUnderPointer();
            if (e.CloseReason == ToolStripDropDownCloseReason.Keyboard && opener != null && opener != OwnerItem)
            {
                BeginInvoke((MethodInvoker)delegate { opener.ShowDropDown(); });
            }
        }

        private ToolStripDropDownItem SharingItemUnderPointer()
        {
            ToolStrip owner = OwnerItem == null ? null : OwnerItem.Owner;
            if (owner == null)
                return null;
            ToolStripDropDownItem item = owner.GetItemAt(owner.PointToClient(Control.MousePosition)) as ToolStripDropDownItem;
            return item != null && item.DropDown == this && item.Enabled ? item : null;
        }

        private void FileTypeClick(object sender, EventArgs e)
        {
            CourseCollection courses = Core.CoreData[dataType] as CourseCollection;
            if (courses == null || OwnerItem == null)
                return;
            FileType type = (FileType)((ToolStripItem)sender).Tag;
            switch (OwnerItem.Tag as string)
            {
                case "Download":
                    DownloadFileWork work = new DownloadFileWork();
                    work.Data = CourseFileDataManager.CreateFileList(courses, type, DownloadEngine.CanDownload);
                    work.RunWorkerAsync();
                    break;
                case "Open":
                    foreach (CourseFileData file in CourseFileDataManager.CreateFileList(courses, type, CourseFileData.IsCourseFileFinished))
                    {
                        BrowserManager.OpenWithDesktop(file.FilePath);
                    }
                    break;
                case "Remove":
                    foreach (CourseFileData file in CourseFileDataManager.CreateFileList(courses, type, CourseFileData.IsCourseFileExist))
                    {
                        CourseFileDataManager.RemoveFileData(file);
                    }
                    break;
                case "Export":
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        CommandManager.GetCommand(CommandFamily.Command_FileTransfer).Execute(this,
                            CourseFileDataManager.CreateFileList(courses, type, CourseFileData.IsCourseFileFinished).ToArray(),
                            OperationType.Copy, true, dialog.SelectedPath, (PathPolicyType)Settings.Default.PathPolicy);
                    }
                    break;
            }
        }
    }
}
