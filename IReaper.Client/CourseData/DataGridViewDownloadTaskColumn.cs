using System.Windows.Forms;

namespace IReaper.CourseData
{
    /// <summary>
    /// The grid's column of material icons: its cells are DataGridViewDownloadTaskCell.
    /// </summary>
    public class DataGridViewDownloadTaskColumn : DataGridViewImageColumn
    {
        public DataGridViewDownloadTaskColumn()
        {
            this.CellTemplate = new DataGridViewDownloadTaskCell();
        }
    }
}
