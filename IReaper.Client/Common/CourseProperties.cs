/*
 * Builds a dialog that lists a course as two-column rows. The course's fields come first, label
 * then value, followed by one row per material it offers with that material's type, run state and
 * progress. Every row is added in the constructor, so the form shows a snapshot and does not
 * change while a download runs.
 */
using System;
using System.Windows.Forms;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Properties;
using IReaper.Running;

namespace IReaper.Common
{
    /// <summary>
    /// Shows a course's fields and how each of its materials stands.
    /// </summary>
    public class CourseProperties : Form
    {
        private readonly ListView list = new ListView();
        private readonly Button close = new Button();

        public CourseProperties(Course course)
        {
            Text = course.Headline;
            ClientSize = new System.Drawing.Size(480, 400);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            // With headers hidden, the two columns (100 and 360 pixels) take up nearly all of the
            // 480-pixel-wide client area.
            list.HeaderStyle = ColumnHeaderStyle.None;
            list.Columns.Add("", 100);
            list.Columns.Add("", 360);
            close.Text = Resources.Close;
            close.Dock = DockStyle.Bottom;
            close.DialogResult = DialogResult.OK;
            // The one button both accepts and cancels, so Enter, Escape or a click all close the
            // form with DialogResult.OK.
            AcceptButton = close;
            CancelButton = close;
            // The filling list is added before the bottom button because WinForms docks the
            // last-added control first: the button takes its strip and the list fills what is
            // left.
            Controls.Add(list);
            Controls.Add(close);

            AddRow(Resources.CourseId, course.Id);
            AddRow(Resources.Headline, course.Headline);
            AddRow(Resources.Speaker, course.Speaker);
            AddRow(Resources.Level, course.Level);
            AddRow(Resources.Series, course.Series);
            AddRow(Resources.Technology, course.Technology);
            AddRow(Resources.Product, course.Products);
            AddRow(Resources.Time, course.Time);
            AddRow(Resources.Rate, course.Rate);
            AddRow(Resources.CourseUrl, course.CourseUrl);
            AddRow(Resources.Resume, course.Resume);
            AddRow(Resources.Description, course.Description);
            // The seven material slots are checked in this fixed order; a null slot means the
            // course doesn't offer that material, and it gets no row.
            foreach (CourseFileData file in new CourseFileData[] { course.PPT, course.Video, course.Code, course.QA, course.MP3, course.MP4, course.WMV })
            {
                if (file != null)
                {
                    AddRow(DownloadsPanel.TypeText(file.FileType),
                        DownloadsPanel.StateText(file.RunState) + " " + DownloadsPanel.ProgressText(file));
                }
            }
        }

        private void AddRow(string name, object value)
        {
            // Convert.ToString renders the DateTime and float fields with the current culture and
            // turns a null value into an empty string.
            list.Items.Add(new ListViewItem(new string[] { name, Convert.ToString(value) }));
        }
    }
}
