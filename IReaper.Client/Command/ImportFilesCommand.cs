using System.ComponentModel;
using System.Windows.Forms;
using IReaper.FileData;
using IReaper.FileUtils;
using IReaper.Statues;

namespace IReaper.Command
{
    /// <summary>
    /// Asks for the .export list of an exported folder and imports its files into the download
    /// folder, as a job on the status strip.
    /// </summary>
    class ImportFilesCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_ImportFiles; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "iReaper (*.export)|*.export";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                new ImportFileWork(dialog.FileName).RunWorkerAsync();
            }
        }

        /// <summary>
        /// Imports from one .export list, telling the strip each file it takes.
        /// </summary>
        public class ImportFileWork : AsyncWork
        {
            private readonly string exportList;

            public ImportFileWork(string ExportList)
            {
                exportList = ExportList;
            }

            protected override void OnDoWork(DoWorkEventArgs e)
            {
                base.OnDoWork(e);
                FileTransferManager.ImportCourseFileDataFromExportedFolder(exportList, true, delegate(object s, ProgressChangedEventArgs args)
                {
                    CourseFileData file = (CourseFileData)args.UserState;
                    Message = file.Owner.Headline + ":" + file.FileType;
                    ReportProgress(args.ProgressPercentage, file);
                });
            }
        }
    }
}
