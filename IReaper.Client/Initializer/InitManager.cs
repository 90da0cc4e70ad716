/*
 * Once the window has loaded, it runs each init task in array order on a BackgroundWorker and then
 * closes itself. Closing ends its Application.Run, so Program goes on to the main window. Each
 * task gets this form as its InitManager, and the next task starts only when the one before has
 * returned. Messages go to the label without waiting. Errors are shown modally before the work
 * goes on.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace IReaper.Initializer
{
    /// <summary>
    /// The start's window: runs the init tasks, in the order their reads and writes need, off the UI
    /// thread, shows each task's message and any error, and closes when they are done.
    /// </summary>
    public class InitManager : Form, IAsyncTaskContainer
    {
        private readonly Label labelMessage = new Label();
        private readonly BackgroundWorker worker = new BackgroundWorker();
        private readonly AbstractInitTask[] tasks = new AbstractInitTask[]
        {
            new CheckUniqueUserIDTask(),
            new CheckInfoXMLTask(),
            new LoadRawCourseDataTask(),
            new RestoreOldRecordTask(),
            new LoadPersistencyCourseDataTask(),
            new InitilizeDownloadEngineTask()
        };

        public InitManager()
        {
            labelMessage.Dock = DockStyle.Fill;
            labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(labelMessage);
            ClientSize = new System.Drawing.Size(360, 80);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "iReaper";
            // DoWork runs off the UI thread. RunWorkerCompleted runs on the UI thread and also
            // fires when a task throws, so the window closes either way.
            worker.DoWork += delegate { RunTasks(); };
            worker.RunWorkerCompleted += delegate { Close(); };
        }

        public AbstractInitTask[] Tasks
        {
            get { return tasks; }
        }

        public void RunTasks()
        {
            foreach (AbstractInitTask task in tasks)
            {
                // Set before Invoke, so JobContent can report through SetMessage and SetException.
                task.InitManager = this;
                task.Invoke();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Started in OnLoad, after the handle exists; SetMessage and SetException drop
            // anything sent while IsHandleCreated is false.
            worker.RunWorkerAsync();
        }

        public void SetMessage(string Message)
        {
            if (IsHandleCreated)
            {
                // BeginInvoke sets the label on the UI thread without holding up the worker.
                BeginInvoke((ThreadStart)delegate { labelMessage.Text = Message; });
            }
        }

        public void SetException(Exception e)
        {
            if (IsHandleCreated)
            {
                // Invoke waits until the box is dismissed, so the next task starts only after the
                // user has seen the error.
                Invoke((ThreadStart)delegate { MessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
        }
    }
}
