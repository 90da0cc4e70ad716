/*
 * Runs real downloads through the download engine against the local server that TestEnvironment
 * starts, then checks the files on disk, the storage records reloaded from the record file and the
 * shared course and download lists. Click drives the same file-type dropdown the UI uses, WaitFor
 * polls until files finish or fail, and Watching taps the static state-change event for the length
 * of one action. Settings are set in the constructor before the record file is opened and loaded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Properties;
using IReaper.Running;
using Xunit;

namespace IReaper.Tests
{
    public class DownloadTests
    {
        /// <summary>
        /// Runs before each test. MaxThread 1 makes downloads run one at a time, which the overlap
        /// and ordering checks rely on. Retry 2 with RetryInterval 0 keeps the failing download
        /// quick.
        /// </summary>
        public DownloadTests()
        {
            TestEnvironment.LoadCatalogue();
            TestEnvironment.StartServer();
            Settings.Default.RootPath = TestEnvironment.NewFolder("downloads");
            Settings.Default.MaxThread = 1;
            Settings.Default.Retry = 2;
            Settings.Default.RetryInterval = 0;
            CourseFileDataManager.OpenRecordFile();
            CourseFileDataManager.LoadAllData();
            TestEnvironment.ResetFiles();
        }

        static CourseFileDataCollection DownloadFiles
        {
            get { return (CourseFileDataCollection)Core.CoreData[CoreDataType.DownloadFiles]; }
        }

        /// <summary>
        /// Clicks a file type in the shared dropdown as opened by an item tagged action, with the
        /// courses selected.
        /// </summary>
        static void Click(string action, FileType type, params Course[] courses)
        {
            // The selection must be in Core.CoreData before the click, since Click passes the
            // courses in no other way.
            CourseCollection selected = new CourseCollection(CourseCollectionType.Common);
            Array.ForEach(courses, selected.Add);
            Core.CoreData[CoreDataType.SelectedCourses] = selected;
            CourseToolStripMenuItemFileType dropDown = new CourseToolStripMenuItemFileType();
            // The item is not kept; assigning DropDown makes it the dropdown's OwnerItem, so
            // action travels as that owner's Tag.
            new ToolStripMenuItem { Tag = action, DropDown = dropDown };
            // First throws InvalidOperationException when no entry is tagged with the type.
            dropDown.Items.Cast<ToolStripItem>().First(item => (FileType)item.Tag == type).PerformClick();
        }

        static void WaitFor(params CourseFileData[] files)
        {
            // Error counts as done, so a failing download ends the wait; SpinUntil gives false
            // after 20 seconds, which fails the assert.
            Assert.True(SpinWait.SpinUntil(() => files.All(f => f.RunState == RunningStatue.Finished || f.RunState == RunningStatue.Error), 20000));
        }

        /// <summary>
        /// Runs action while handler hears every state change; with one thread, a download clicked
        /// last starts only once the earlier ones have left the engine.
        /// </summary>
        static void Watching(FileDataStatueChangedEventHandler handler, Action action)
        {
            CourseFileData.StatueChanged += handler;
            try
            {
                action();
            }
            finally
            {
                // The event is static, so removing the handler in finally keeps it from running in
                // later tests even when action throws.
                CourseFileData.StatueChanged -= handler;
            }
        }

        static byte[] Material(string name)
        {
            return File.ReadAllBytes(Path.Combine(TestEnvironment.MaterialsFolder, name));
        }

        [Fact]
        public void DownloadFetchesTheFilesOneAtATimeIntoRecordsAndCompletedCourses()
        {
            CourseFileData linq = TestEnvironment.Course("1002").QA, sql = TestEnvironment.Course("1005").QA;
            bool overlap = false;
            // Checked at every state change; with one thread both files should never be Running at
            // once.
            Watching(f => overlap |= linq.RunState == RunningStatue.Running && sql.RunState == RunningStatue.Running, () =>
            {
                Click("Download", FileType.QA, linq.Owner, sql.Owner);
                WaitFor(linq, sql);
            });
            Assert.False(overlap);
            // Reloads the records from the record file, so the checks below read what was saved,
            // not state held in memory.
            CourseFileDataManager.LoadAllData();
            foreach (CourseFileData file in new[] { linq, sql })
            {
                Assert.Equal(RunningStatue.Finished, file.RunState);
                // The name is the course id plus the type suffix, e.g. "1002_qa.txt".
                Assert.Equal(file.Owner.Id + "_qa.txt", file.FileName);
                Assert.Equal(Material("qa.txt"), File.ReadAllBytes(file.FilePath));
                // A finished record has Read equal to Length, and both equal the file's own
                // storage length.
                Assert.Contains(CourseFileDataManager.AllStorage, s => s.ID == file.Owner.Id && s.FileName == file.FileName
                    && s.LifetimeStatue == LifetimePosition.DownloadProcessed && s.Read == s.Length && s.Length == file.Storage.Length);
                Assert.Contains(file.Owner, CourseDataManager.CompletedCourses);
            }
        }

        [Fact]
        public void StoppedDownloadGoesOnFromReadAfterRestart()
        {
            CourseFileData video = TestEnvironment.Course("1003").Video, next = TestEnvironment.Course("1009").QA;
            // Stopped as it starts downloading, the download ends after its first block.
            Watching(f =>
            {
                if (f == video && f.RunState == RunningStatue.Running && f.LifetimeStatue == LifetimePosition.Downloading)
                    f.RunState = RunningStatue.Stopped;
            }, () =>
            {
                Click("Download", FileType.Video, video.Owner);
                Assert.True(SpinWait.SpinUntil(() => video.RunState == RunningStatue.Stopped, 20000), video.RunState + " " + video.LifetimeStatue + " " + video.Message);
                Click("Download", FileType.QA, next.Owner);
                // Waiting for the later file means the engine has moved past the stopped video
                // before its record is read.
                WaitFor(next);
            });
            CourseFileDataManager.LoadAllData();
            // Single throws unless exactly one record belongs to course 1003.
            long read = CourseFileDataManager.AllStorage.Single(s => s.ID == "1003").Read;
            // Read must lie strictly between zero and the full size: some bytes were taken, not
            // all.
            Assert.InRange(read, 1L, Material("video.wmv").Length - 1);
            // Marks the bytes already taken: a download that goes on from Read leaves them.
            using (FileStream part = new FileStream(video.FilePath, FileMode.Open))
            {
                part.Write(new byte[read], 0, (int)read);
            }

            // Dispatching the stored records puts the video back into the download list, still
            // Stopped.
            CourseFileDataManager.DispathStorage();
            Assert.Contains(video, DownloadFiles);
            Assert.Equal(RunningStatue.Stopped, video.RunState);
            Click("Download", FileType.Video, video.Owner);
            WaitFor(video);
            byte[] expected = Material("video.wmv");
            // If read is 4096, the expected file starts with 4096 zero bytes; had the download
            // restarted at zero, those bytes would be real data and the match would fail.
            Array.Clear(expected, 0, (int)read);
            Assert.Equal(expected, File.ReadAllBytes(video.FilePath));
        }

        [Fact]
        public void MissingMaterialEndsInErrorAfterTheRetries()
        {
            // Built by hand for a video the server does not have, and handed straight to the
            // engine rather than through the menu.
            CourseFileData video = new CourseFileData(TestEnvironment.Course("1007"))
            {
                FileType = FileType.Video,
                RemotePath = Settings.Default.DownloadBaseUrl + "?id=1007&type=video"
            };
            DownloadEngine.AddCourseFileData(video);
            DownloadEngine.EndAddCourseFileData();
            WaitFor(video);

            Assert.Equal(RunningStatue.Error, video.RunState);
            // After the retries the message is expected to carry the server's 404 status.
            Assert.Contains("404", video.Message);
            Assert.Contains(video, DownloadFiles);
            CourseFileDataManager.LoadAllData();
            // Single holds because the constructor's reset leaves this the only record.
            Assert.Equal(RunningStatue.Error, CourseFileDataManager.AllStorage.Single().RunState);
        }

        [Fact]
        public void CodeArchiveIsUnpackedBesideIt()
        {
            CourseFileData code = TestEnvironment.Course("1009").Code;
            Settings.Default.AutoUnzip = true;
            Click("Download", FileType.Code, code.Owner);
            WaitFor(code);

            Assert.Equal("1009_code.zip", code.FileName);
            // The archive's entries, subfolders included, are expected under the file's RootPath.
            Assert.True(File.Exists(Path.Combine(code.RootPath, "readme.txt")));
            Assert.True(File.Exists(Path.Combine(code.RootPath, "src", "Program.cs")));
        }

        [Fact]
        public void RemoveDeletesTheFileAndFreesTheRecord()
        {
            CourseFileData mp3 = TestEnvironment.Course("1008").MP3;
            Click("Download", FileType.MP3, mp3.Owner);
            WaitFor(mp3);
            string path = mp3.FilePath;
            Assert.True(File.Exists(path));

            // Remove goes through the same dropdown as Download; only the action tag differs.
            Click("Remove", FileType.MP3, mp3.Owner);
            Assert.False(File.Exists(path));
            Assert.Equal(RunningStatue.Created, mp3.RunState);
            Assert.DoesNotContain(mp3.Owner, CourseDataManager.CompletedCourses);
            CourseFileDataManager.LoadAllData();
            // Removing the only download also removes its record from the file.
            Assert.Empty(CourseFileDataManager.AllStorage);
        }

        [Fact]
        public void FileRemovedWhileRunningStops()
        {
            CourseFileData wmv = TestEnvironment.Course("1005").WMV, next = TestEnvironment.Course("1007").PPT;
            Watching(f =>
            {
                // Removes the file from inside the state-change event while the engine is still
                // running it.
                if (f == wmv && f.RunState == RunningStatue.Running && f.LifetimeStatue == LifetimePosition.LocalFileCreated)
                    CourseFileDataManager.RemoveFileData(f);
            }, () =>
            {
                Click("Download", FileType.Zune, wmv.Owner);
                // Waits until the download has a local path before queuing the next one behind it.
                Assert.True(SpinWait.SpinUntil(() => wmv.Storage.RootPath.Length > 0, 20000));
                Click("Download", FileType.PPT, next.Owner);
                WaitFor(next);
            });
            // A file removed mid-run is expected to return to Created and TaskCreated, leave no
            // files in its folder and drop out of the download list.
            Assert.Equal(RunningStatue.Created, wmv.RunState);
            Assert.Equal(LifetimePosition.TaskCreated, wmv.LifetimeStatue);
            Assert.False(Directory.Exists(wmv.RootPath) && Directory.GetFiles(wmv.RootPath).Length > 0);
            Assert.DoesNotContain(wmv, DownloadFiles);
        }
    }
}
