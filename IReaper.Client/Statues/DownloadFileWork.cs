/*
 * Queues each selected course file with the download engine, one per step of the base loop, then
 * calls EndAddCourseFileData once the whole list is queued. That call runs from AfterEnterLoop, so
 * it comes before the base class's ResumeDownloadEngine.
 */
using IReaper.Running;

namespace IReaper.Statues
{
    public class DownloadFileWork : CourseFileWorkBase
    {
        private System.ComponentModel.IContainer components = null;

        public DownloadFileWork()
        {
            InitializeComponent();
        }

        public DownloadFileWork(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }
        protected override void AfterEnterLoop()
        {
            DownloadEngine.EndAddCourseFileData();
        }
        protected override void TaskUnitEntry(FileData.CourseFileData data)
        {
            // A file whose add throws is skipped by the base loop without stopping the rest.
            DownloadEngine.AddCourseFileData(data);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
