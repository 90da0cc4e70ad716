/*
 * Exercises copying, moving and importing of downloaded course files, and the relative folder each
 * path policy gives a file. Every test gets its own download root, with the record file opened and
 * loaded there. DownloadedFiles writes two small files for course 1006, gives each a storage
 * record and marks both finished. Transfer runs a TransferFileWork in the background and blocks
 * until it completes. Settings.Default and CourseFileDataManager are static, so the order
 * UseNewRoot, DownloadedFiles, Transfer matters, and Dispose resets the course's two file data so
 * that later tests find them without records.
 */
using System.IO;
using System.Threading;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.FileUtils;
using IReaper.PathManager;
using IReaper.Properties;
using IReaper.Statues;
using Xunit;

namespace IReaper.Tests
{
    public class FileTransferTests : System.IDisposable
    {
        /// <summary>
        /// Course 1006, whose QA and WMV files every transfer test writes and moves.
        /// </summary>
        readonly Course course;

        public FileTransferTests()
        {
            course = TestEnvironment.Course("1006");
            // xUnit builds a new instance for each test, so each test starts in a folder of its
            // own.
            UseNewRoot("transfer");
        }

        public void Dispose()
        {
            // InitFileData takes its argument by ref, so the course's two file data are first
            // taken into locals.
            CourseFileData qa = course.QA, wmv = course.WMV;
            CourseFileDataManager.InitFileData(ref qa);
            CourseFileDataManager.InitFileData(ref wmv);
        }

        static void UseNewRoot(string name)
        {
            Settings.Default.RootPath = TestEnvironment.NewFolder(name);
            // The record file is opened only after RootPath changes, so it is the ".record" under
            // the new folder that gets loaded.
            CourseFileDataManager.OpenRecordFile();
            CourseFileDataManager.LoadAllData();
        }

        CourseFileData[] DownloadedFiles()
        {
            CourseFileData[] files = { course.QA, course.WMV };
            for (int i = 0; i < files.Length; i++)
            {
                // Resetting first drops any record an earlier test left for the same file.
                CourseFileDataManager.InitFileData(ref files[i]);
                files[i].Storage.RootPath = "";
                // The name is the course id joined to the file type's name, which is the name the
                // export assertion looks for.
                files[i].FileName = "1006_" + files[i].FileType;
                Directory.CreateDirectory(files[i].RootPath);
                // Each file holds its own type's name, so later asserts can tell which file ended
                // up where.
                File.WriteAllText(files[i].FilePath, files[i].FileType.ToString());
                // The storage is applied only after the file exists on disk; the finished states
                // are set on the record afterwards.
                CourseFileDataManager.ApplyNewStorage(ref files[i].Storage);
                files[i].LifetimeStatue = LifetimePosition.DownloadProcessed;
                files[i].RunState = RunningStatue.Finished;
            }
            return files;
        }

        static void Transfer(CourseFileData[] files, OperationType operation, string folder, PathPolicyType policy, bool overwrite = true)
        {
            ManualResetEvent done = new ManualResetEvent(false);
            TransferFileWork work = new TransferFileWork(files, operation, overwrite, folder, policy);
            // The completion handler is the only signal; if the work never completes, WaitOne
            // times out after 30 seconds and the assert fails.
            work.RunWorkerCompleted += delegate { done.Set(); };
            work.RunWorkerAsync(new EmptyStatusStrip());
            Assert.True(done.WaitOne(30000));
        }

        [Fact]
        public void ExportedFilesImportIntoAnEmptyRoot()
        {
            CourseFileData[] files = DownloadedFiles();
            string export = TestEnvironment.NewFolder("export");
            // Copies into a separate export folder under the configured policy; the file is
            // expected under a folder named for the course headline.
            Transfer(files, OperationType.Copy, export, (PathPolicyType)Settings.Default.PathPolicy);
            Assert.True(File.Exists(Path.Combine(export, course.Headline, "1006_Zune")));

            // Switches to an empty root and clears both file data, so the import is the only thing
            // that can bring records back.
            UseNewRoot("import");
            foreach (CourseFileData file in files)
            {
                CourseFileData reset = file;
                CourseFileDataManager.InitFileData(ref reset);
            }
            FileTransferManager.ImportCourseFileDataFromExportedFolder(Path.Combine(export, ".export"), true, null);

            CourseFileDataManager.LoadAllData();
            // The import is expected to create exactly one record per exported file, each one
            // finished and processed.
            Assert.Equal(2, CourseFileDataManager.AllStorage.Count);
            foreach (CourseFileData file in files)
            {
                Assert.Equal(RunningStatue.Finished, file.RunState);
                Assert.Equal(file.FileType.ToString(), File.ReadAllText(file.FilePath));
                Assert.Contains(CourseFileDataManager.AllStorage, s => s.Type == file.FileType && s.LifetimeStatue == LifetimePosition.DownloadProcessed);
            }
        }

        [Fact]
        public void OrganizingMovesFilesByPolicyAndRemovesEmptyFolders()
        {
            CourseFileData[] files = DownloadedFiles();
            // Kept so the test can check that the folder emptied by the move is deleted.
            string oldFolder = files[0].RootPath;
            // Moving within the same root under the Speaker policy puts each file in root,
            // speaker, headline.
            Transfer(files, OperationType.Move, Settings.Default.RootPath, PathPolicyType.Speaker);

            Assert.False(Directory.Exists(oldFolder));
            foreach (CourseFileData file in files)
            {
                Assert.Equal(Path.Combine(Settings.Default.RootPath, course.Speaker, course.Headline, file.FileName), file.FilePath);
                Assert.True(File.Exists(file.FilePath));
            }
            CourseFileDataManager.LoadAllData();
            // Stored RootPath values are relative to the download root, not absolute.
            Assert.All(CourseFileDataManager.AllStorage, s => Assert.Equal(Path.Combine(course.Speaker, course.Headline), s.RootPath));
        }

        [Fact]
        public void OrganizingKeepsFilesInPlaceAndWithoutOverwriteAFileAtTheTarget()
        {
            CourseFileData[] files = DownloadedFiles();
            // The first move uses the configured policy, and the files' contents are unchanged
            // after it.
            Transfer(files, OperationType.Move, Settings.Default.RootPath, (PathPolicyType)Settings.Default.PathPolicy);
            Assert.All(files, f => Assert.Equal(f.FileType.ToString(), File.ReadAllText(f.FilePath)));

            // A different file is put at the exact place the Speaker policy would move the first
            // file to.
            string target = Path.Combine(Settings.Default.RootPath, course.Speaker, course.Headline, files[0].FileName);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.WriteAllText(target, "kept");
            // With overwrite off, the file already at the target keeps its text, and the source
            // file keeps its own content where it is.
            Transfer(files, OperationType.Move, Settings.Default.RootPath, PathPolicyType.Speaker, false);
            Assert.Equal("kept", File.ReadAllText(target));
            Assert.Equal(files[0].FileType.ToString(), File.ReadAllText(files[0].FilePath));
        }

        [Fact]
        public void EachPolicyPlacesTheCourseAndBitsCombine()
        {
            // Plain and Manual give only the headline, and each single policy adds one folder
            // before it. Speaker combined with Month nests speaker then month, and Classify nests
            // series then technology.
            CourseFileData file = TestEnvironment.Course("1001").PPT;
            string headline = file.Owner.Headline;
            Assert.Equal(headline, Manager.GetRelativePath(file, PathPolicyType.Plain));
            Assert.Equal(headline, Manager.GetRelativePath(file, PathPolicyType.Manual));
            Assert.Equal(Path.Combine("张文", headline), Manager.GetRelativePath(file, PathPolicyType.Speaker));
            Assert.Equal(Path.Combine("Visual Studio 2008 系列", headline), Manager.GetRelativePath(file, PathPolicyType.Series));
            Assert.Equal(Path.Combine(".NET Framework", headline), Manager.GetRelativePath(file, PathPolicyType.Technology));
            Assert.Equal(Path.Combine("2008-03", headline), Manager.GetRelativePath(file, PathPolicyType.Month));
            Assert.Equal(Path.Combine("张文", "2008-03", headline), Manager.GetRelativePath(file, PathPolicyType.Speaker | PathPolicyType.Month));
            Assert.Equal(Path.Combine("Visual Studio 2008 系列", ".NET Framework", headline), Manager.GetRelativePath(file, PathPolicyType.Classify));
        }
    }
}
