/*
 * Copies or moves a set of course files under a root path on a worker thread. It reports each file
 * to the status strip as the transfer goes, and writes a record file after a copy. Whether the
 * transfer succeeds or throws, it ends by resuming the download engine. Use the five-argument
 * constructor. It chains to the parameterless one, which calls InitializeComponent before the
 * settings are stored.
 */
using System;
using System.ComponentModel;
using IReaper.PathManager;
using IReaper.FileData;
using IReaper.FileUtils;
using System.Windows.Forms;
using IReaper.Statues;
using System.IO;

namespace IReaper.Statues
{
    public class TransferFileWork : AsyncWork
    {
        CourseFileData[] files;
        OperationType operation;
        bool overwrite;
        string rootPath;
        PathPolicyType policy;
        FileTransferDelegate onTransfered;
        /// <summary>
        /// Counts transfer callbacks and is the numerator of the progress percentage.
        /// </summary>
        int processedFileNumber;
        string taskMessageRoot;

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
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        public TransferFileWork(CourseFileData[] files, OperationType operation, bool overwrite, 
            string rootPath, PathPolicyType policy) : this()
        {
            this.files = files;
            this.operation = operation;
            this.overwrite = overwrite;
            this.rootPath = rootPath;
            this.policy = policy;
            // Passed to FileTransferManager, which calls it once per transferred file.
            onTransfered = OnFileTransfered;
            processedFileNumber = 0;
            // Any operation other than Copy uses the move message.
            if (operation == OperationType.Copy)
            {
                taskMessageRoot = IReaper.Properties.Resources.FileTransferMessageRootCopy;
            }
            else
            {
                taskMessageRoot = IReaper.Properties.Resources.FileTransferMessageRootMove;
            }
        }


        private System.ComponentModel.IContainer components = null;

        public TransferFileWork() 
        {
            InitializeComponent();
        }

        public TransferFileWork(System.ComponentModel.IContainer container) 
        {
            container.Add(this);
            InitializeComponent();
        }

        protected override void OnDoWork(System.ComponentModel.DoWorkEventArgs e)
        {
            base.OnDoWork(e);
            try
            {
                
                FileTransferManager.TransferCourseFileData(files, policy, overwrite, rootPath, operation, onTransfered);
                if (operation == OperationType.Copy)
                {
                    // Only copies write the ".export" record file into the root path.
                    CourseFileDataManager.GenerateRecordFile(files, Path.Combine(rootPath, ".export"));
                }
            }
            catch (Exception exc)
            {
                // Any failure in the transfer or the record writing ends up in this message box
                // instead of escaping the worker.
                MessageBox.Show(exc.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs after both success and failure, so the engine is resumed either way.
                IReaper.Running.DownloadEngine.ResumeDownloadEngine();
            }
            
            
        }

        private void OnFileTransfered(CourseFileData File, string srcPath, string desPath)
        {
            Status.TaskMessage = taskMessageRoot + srcPath;
            processedFileNumber++;
            // Integer division. With 3 files the steps are 33, 66 and 100, and 100 hides the bar.
            Status.Percentage = processedFileNumber * 100 / files.Length;
        }
    }
}
