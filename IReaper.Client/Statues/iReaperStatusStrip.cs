/*
 * Shows a task name, an info line, a progress bar and a new-version label, and runs AsyncWork
 * items one at a time. BeginAsyncWork starts a work item when idle and queues it otherwise.
 * EndAsyncWork, on completion, either starts the next queued item or hides the task name. The
 * queue doubles as the lock for the busy flag. Text setters marshal onto the strip's thread with
 * BeginInvoke, and the newest instance is kept in a static field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
using IReaper.Initializer;
using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using IReaper.Statues;

namespace IReaper.Statues
{
    public class iReaperStatusStrip : StatusStrip, IiReaperStatusStrip
    {
		#region Designer code

        protected ToolStripStatusLabel toolStripPrimaryInfo;
        /// <summary>
        /// A spring label that takes the spare width, pushing the progress bar, info and version
        /// labels to the right end.
        /// </summary>
        private ToolStripStatusLabel toolStripPlaceHolder;
        protected ToolStripStatusLabel toolStripTaskName;
        private ToolStripStatusLabel toolStripStatusLabelVersionLabel;
        private ToolStripProgressBar toolStripProgressBar;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripPrimaryInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripPlaceHolder = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripTaskName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelVersionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.SuspendLayout();
            // 
            // toolStripPrimaryInfo
            // 
            this.toolStripPrimaryInfo.Name = "toolStripPrimaryInfo";
            this.toolStripPrimaryInfo.Size = new System.Drawing.Size(0, 17);
            this.toolStripPrimaryInfo.Visible = false;
            // 
            // toolStripPlaceHolder
            // 
            this.toolStripPlaceHolder.Name = "toolStripPlaceHolder";
            this.toolStripPlaceHolder.Size = new System.Drawing.Size(83, 17);
            this.toolStripPlaceHolder.Spring = true;
            // 
            // toolStripTaskName
            // 
            this.toolStripTaskName.Name = "toolStripTaskName";
            this.toolStripTaskName.Size = new System.Drawing.Size(0, 17);
            this.toolStripTaskName.Visible = false;
            // 
            // toolStripStatusLabelVersionLabel
            // 
            this.toolStripStatusLabelVersionLabel.Name = "toolStripStatusLabelVersionLabel";
            this.toolStripStatusLabelVersionLabel.Size = new System.Drawing.Size(0, 17);
            this.toolStripStatusLabelVersionLabel.Click += new System.EventHandler(this.OpeniReaperWebsite);
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar.Visible = false;
            // 
            // iReaperStatusStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripTaskName,
            this.toolStripPlaceHolder,
            this.toolStripProgressBar,
            this.toolStripPrimaryInfo,
            this.toolStripStatusLabelVersionLabel});
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Reassigned by every constructed strip, so it refers to the most recent one.
        /// </summary>
        internal static IiReaperStatusStrip statuStripInstance;
        private bool hasNewVersion = false;
        /// <summary>
        /// Written under the queue lock by BeginAsyncWork and EndAsyncWork. It is volatile so the
        /// IsBusy getter can read it without the lock.
        /// </summary>
        private volatile bool isBusy;
        private Queue<AsyncWork> timeConsumingTaskQueue = new Queue<AsyncWork>();

        public iReaperStatusStrip()
        {
            InitializeComponent();
            statuStripInstance = this;
            LoadVersionInfo();
           
        }

        public iReaperStatusStrip(System.ComponentModel.IContainer container)
            :this()
        {
            container.Add(this);
        }

        
        /// <summary>
        /// The check-and-set happens inside the lock, so two callers cannot both start work. A
        /// queued item gets its completion handler only later, when it is dequeued and passed back
        /// here. The strip itself is passed to RunWorkerAsync as the argument.
        /// </summary>
        public void BeginAsyncWork(AsyncWork Work)
        {
            lock (timeConsumingTaskQueue)
            {
                if (isBusy)
                {
                    timeConsumingTaskQueue.Enqueue(Work);
                    return;
                }
                isBusy = true;
            }
            Work.RunWorkerCompleted += new RunWorkerCompletedEventHandler(EndAsyncWork);
            Work.RunWorkerAsync(this);            
        }

        private void EndAsyncWork(object sender, RunWorkerCompletedEventArgs e)
        {
            AsyncWork Work;
            lock (timeConsumingTaskQueue)
            {
                // Cleared before dequeuing so the nested BeginAsyncWork call starts the next item
                // instead of queuing it again. Monitor locks are reentrant, so that call can take
                // the same lock on this thread.
                isBusy = false;
                if (timeConsumingTaskQueue.Count > 0)
                {
                    Work = timeConsumingTaskQueue.Dequeue();
                    BeginAsyncWork(Work);
                }
                else
                {
                    try
                    {
                        //这么做是非常的不完美，原因是该方法根本就不
                        //应该在主线程之外的线程来调用。但是咱们这个
                        //扩展库是完全自己开发的，Invoke这一块暂时也
                        //就不去细想了。为了不让工作线程继续挂在这里
                        //发生异常，就先加上一个try...catch。
                        if (!this.IsDisposed)
                        {
                            // Hiding the task label is queued onto the strip's thread, and only
                            // when the queue is empty.
                            this.BeginInvoke((ThreadStart)delegate()
                            {
                                toolStripTaskName.Visible = false;
                            });
                        }
                    }
                    catch { }
                }
            }
            
        }

        [Browsable(false)]
        public string TaskMessage
        {
            set { SetMessage(toolStripTaskName, value);}
        }

        [Browsable(false)]
        public string InfomationMessage
        {
            set { SetMessage(toolStripPrimaryInfo, value); }
        }

        /// <summary>
        /// Ignores a null item or message and an item not yet placed on a strip. Otherwise the
        /// change is queued onto the owner's thread with BeginInvoke, and the item is made visible.
        /// </summary>
        private static void SetMessage(ToolStripItem item, object Message)
        {

            if (item == null || Message == null)
            {
                return;
            }
            Control owner = item.Owner;
            if (owner == null)
            {
                return;
            }
            if (item is ToolStripProgressBar)
            {
                owner.BeginInvoke((ThreadStart)delegate() { ((ToolStripProgressBar)item).Value = (int)Message;
                item.Visible = true; }
                );
            }
            else
            {
                try
                {
                    //这么做是非常的不完美，原因是该方法根本就不
                    //应该在主线程之外的线程来调用。但是咱们这个
                    //扩展库是完全自己开发的，Invoke这一块暂时也
                    //就不去细想了。为了不让工作线程继续挂在这里
                    //发生异常，就先加上一个try...catch。
                    owner.BeginInvoke((ThreadStart)delegate() { item.Text = Message.ToString();
                    item.Visible = true; }
                    );
                }
                catch { }
            }
        }

        /// <summary>
        /// Reads the same flag that BeginAsyncWork and EndAsyncWork keep.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value;}
        }
        
        private void LoadVersionInfo()
        {
                        

            // The version label stays empty, with zero width, unless CoreData reports a new
            // version.
            hasNewVersion = (bool)Core.CoreData[CoreDataType.HasNewVersion];
            if (hasNewVersion)
            {
                toolStripStatusLabelVersionLabel.Text = IReaper.Properties.Resources.HasNewVersion;
            }
                      
            
        }

        /// <summary>
        /// Runs when the version label is clicked and opens the product site through
        /// BrowserManager.
        /// </summary>
        private void OpeniReaperWebsite(object sender, EventArgs e)
        {
            IReaper.Browser.BrowserManager.OpenWebsite("http://www.product-site.example");
        }

        public int Percentage

        {
            set
            {
                try
                {
                    // Zero or any value of 100 and above hides the bar, while 1 to 99 shows it.
                    // Visible is set before Value, so a value such as 150, which the bar's default
                    // maximum of 100 rejects, still leaves the bar hidden, and the throw is
                    // swallowed.
                    if ((value >= 100)||(value == 0))
                    {
                        this.toolStripProgressBar.Visible = false;
                        this.toolStripProgressBar.Value = value;
                    }
                    else
                    {
                        this.toolStripProgressBar.Visible = true;
                        this.toolStripProgressBar.Value = value;
                    }
                }
                catch { }
            }
            
        }
    }
}
