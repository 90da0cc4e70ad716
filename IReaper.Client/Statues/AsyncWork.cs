/*
 * Wraps BackgroundWorker so a background job can drive a status strip. RunWorkerAsync either hands
 * the worker to the shared strip instance or starts it directly. OnDoWork takes the strip from the
 * run argument, and the progress and completion events then write the message and percentage to
 * it. The strip is kept in a field for one run, so it must be captured in OnDoWork before any
 * handler reports progress.
 */
using System.ComponentModel;

namespace IReaper.Statues
{
    public class AsyncWork : BackgroundWorker
    {
        private static IiReaperStatusStrip emptyStatus = new EmptyStatusStrip();
        private IiReaperStatusStrip status = null;
        private string message;
        private System.ComponentModel.IContainer components = null;

        public AsyncWork()
        {
            InitializeComponent();
        }

        public AsyncWork(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// This hides the base method instead of overriding it, so a call through a
        /// BackgroundWorker-typed reference skips this routing. When there is no strip instance,
        /// the worker passes itself as the argument.
        /// </summary>
        public new void RunWorkerAsync()
        {
            if (iReaperStatusStrip.statuStripInstance != null)
            {
                iReaperStatusStrip.statuStripInstance.BeginAsyncWork(this);
            }
            else
            {
                RunWorkerAsync(this);
            }
        }
        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // Status is captured before the DoWork handlers run, so progress they report reaches
            // the strip.
            status = e.Argument as IiReaperStatusStrip;

            base.OnDoWork(e);
        }
        protected override void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // The as cast in OnDoWork leaves status null for any argument that is not an
            // IiReaperStatusStrip. In that case the strip updates are skipped here and on
            // completion.
            if (status != null)
            {
                status.TaskMessage = this.Message;
                status.Percentage = e.ProgressPercentage;
            }
            base.OnProgressChanged(e);
        }
        protected override void OnRunWorkerCompleted(RunWorkerCompletedEventArgs e)
        {
            // Completed handlers run first, and the strip is cleared only after they return.
            base.OnRunWorkerCompleted(e);

            if (status != null)
            {
                status.TaskMessage = string.Empty;
                status.Percentage = 0;
            }
        }
        #region Properties
        [Browsable(false)]
        protected string Message
        {
            get { return message; }
            set { message = value; }
        }
        [Browsable(false)]
        internal IiReaperStatusStrip Status
        {
            get { return status; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// ReportProgress throws InvalidOperationException unless WorkerReportsProgress is true,
        /// and derived loops rely on it.
        /// </summary>
        private void InitializeComponent()
        {
            this.WorkerReportsProgress = true;
        }
    }
}
