using System;
using System.Collections;
using System.Windows.Forms;
using IReaper.FileData;
using IReaper.Properties;

namespace IReaper.Running
{
    /// <summary>
    /// Dock panel of the files in CoreData[DownloadFiles]: course, type, state, progress and
    /// message. The engine changes that list and the files' progress on its own threads, so the
    /// grid reads them (virtual mode) on a timer of the window's thread.
    /// </summary>
    public class DownloadsPanel : iReaperDockContent
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly Timer timer = new Timer();

        public DownloadsPanel()
        {
            Text = Resources.Downloads;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string column in new string[] { "Course", "Type", "State", "Progress", "Message" })
            {
                grid.Columns.Add(column, Resources.ResourceManager.GetString("Column_" + column));
            }
            grid.CellValueNeeded += new DataGridViewCellValueEventHandler(CellValueNeeded);
            Controls.Add(grid);
            timer.Interval = 500;
            timer.Tick += new EventHandler(UpdateGrid);
            timer.Start();
        }

        private static IList Files
        {
            get { return (IList)Core.CoreData[CoreDataType.DownloadFiles]; }
        }

        private void UpdateGrid(object sender, EventArgs e)
        {
            grid.RowCount = Files.Count;
            grid.Invalidate();
        }

        private void CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            CourseFileData file;
            IList files = Files;
            lock (files)
            {
                if (e.RowIndex >= files.Count)
                    return;
                file = (CourseFileData)files[e.RowIndex];
            }
            switch (e.ColumnIndex)
            {
                case 0:
                    e.Value = file.Owner.Headline;
                    break;
                case 1:
                    e.Value = TypeText(file.FileType);
                    break;
                case 2:
                    e.Value = StateText(file.RunState);
                    break;
                case 3:
                    e.Value = ProgressText(file);
                    break;
                case 4:
                    e.Value = file.Message;
                    break;
            }
        }

        public static string TypeText(FileType type)
        {
            return Resources.ResourceManager.GetString("FileType_" + type);
        }

        public static string StateText(RunningStatue state)
        {
            return Resources.ResourceManager.GetString("RunningStatue_" + state);
        }

        /// <summary>
        /// Read of Length as a percentage; empty while the length is not known.
        /// </summary>
        public static string ProgressText(CourseFileData file)
        {
            if (file.Storage.Length <= 0)
                return "";
            return (file.Storage.Read * 100 / file.Storage.Length) + "%";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
