/*
 * Runs a per-file job over a list of course files on the worker thread. The download engine is
 * paused, BeforeEnterLoop runs, TaskUnitEntry is called once per file while progress is reported,
 * then AfterEnterLoop runs and the engine is resumed. Derived classes supply only these three
 * hooks. Data must be assigned before the worker starts, because OnDoWork reads its Count without
 * a null check.
 */
using System;
using System.Collections.Generic;
using IReaper.FileData;
using IReaper.Running;
using System.ComponentModel;

namespace IReaper.Statues
{
    public class CourseFileWorkBase : AsyncWork
    {
        private IList<CourseFileData> data;
        private System.ComponentModel.IContainer components = null;

        public CourseFileWorkBase()
        {
            InitializeComponent();
        }

        public CourseFileWorkBase(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            // The base call comes first so the status strip is captured before any progress is
            // reported.
            base.OnDoWork(e);
            DownloadEngine.PauseDownloadEngine(false);
            CourseFileData data = null;
            this.BeforeEnterLoop();
            // Looping over a copied array keeps the loop from following later changes to the Data
            // list.
            CourseFileData[] items = new CourseFileData[this.data.Count];
            this.data.CopyTo(items, 0);
            //这里执行循环
            for (int i = 0; i < items.Length; i++)
            {
                // Any exception from one item, including a null Owner or FileType, is discarded
                // and the loop moves on to the next file.
                try
                {
                    data = items[i];
                    if (data == null) continue;
                    // This is the truncated share of items already done. With 3 items the values
                    // are 0, 33 and 66, so the loop itself never reports 100.
                    int progress = i * 100 / this.data.Count;
                    ReportProgress(progress, data.Owner.Headline + ":" + data.FileType.ToString());
                    this.TaskUnitEntry(data);
                }
                catch { }
            }
            this.AfterEnterLoop();
            DownloadEngine.ResumeDownloadEngine();
        }

        /// <summary>
        /// 您可以让您的派生类重载这个虚函数，在执行循环操作之前，执行一段初始化代码。
        /// </summary>
        protected virtual void BeforeEnterLoop()
        {
        }
        /// <summary>
        /// 您可以让您的派生类重载这个虚函数，在执行循环操作之后，执行一段善后代码。
        /// </summary>
        protected virtual void AfterEnterLoop()
        {
        }
        /// <summary>
        /// 这是核心循环入口点，在这个函数中只有一个文件数据被传入，您可以专注复杂业务的编程，
        /// 而不需要处理循环和主线程通知的问题。
        /// 
        /// 每执行一个循环体，进度指示器会自动计算进度并且通知UI界面。
        /// </summary>
        /// <param name="data"></param>
        protected virtual void TaskUnitEntry(CourseFileData data)
        {
        }
        #region Properties
        public IList<CourseFileData> Data
        {
            get { return data; }
            set { data = value; }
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
