/*
 * Builds a legacy ".data" file with BinaryFormatter from the Recovery assembly's old types and
 * runs IReaper.exe on that folder as a separate process. It then loads and dispatches the
 * converted ".record" file the same way the app does at start. OldCourse gives each old course a
 * video in the given states and a code file that never started.
 */
extern alias Recovery;

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Properties;
using Xunit;
using Legacy = Recovery::IReaper;

namespace IReaper.Tests
{
    public class RecoveryTests
    {
        static Legacy.Course OldCourse(string id, Legacy.RunningStatue state, Legacy.LifetimePosition lifetime, long read)
        {
            Legacy.Course old = new Legacy.Course { id = id, headline = id };
            // The video sits under the "Webcasts" subfolder with a total size of 5000; the read
            // size tells a finished download from a partial one.
            old.video = new Legacy.CourseFileData { course = old, taskRoot = "Webcasts", fileName = id + ".wmv", filetype = Legacy.TaskType.Video, remotepath = TestEnvironment.Course(id).Video.RemotePath, readSize = read, totalSize = 5000, runningState = state, lifetime = lifetime };
            old.code = new Legacy.CourseFileData { course = old, filetype = Legacy.TaskType.Code };
            return old;
        }

        [Fact]
        public unsafe void LegacyRecordIsConvertedIntoTheRecordFile()
        {
            Course done = TestEnvironment.Course("1003"), running = TestEnvironment.Course("1008");
            string folder = TestEnvironment.NewFolder("recovery");
            // Files are reset only after the folder is made, so no earlier records carry over.
            TestEnvironment.ResetFiles();
            Directory.CreateDirectory(Path.Combine(folder, "Webcasts"));
            // Only the finished course's video exists on disk.
            File.WriteAllText(Path.Combine(folder, "Webcasts", "1003.wmv"), "video");
            Legacy.CoursesCollection courses = new Legacy.CoursesCollection();
            courses.Add(OldCourse("1003", Legacy.RunningStatue.Finished, Legacy.LifetimePosition.DownloadProcessed, 5000));
            courses.Add(OldCourse("1008", Legacy.RunningStatue.Running, Legacy.LifetimePosition.Downloading, 1000));
            using (FileStream stream = File.Create(Path.Combine(folder, ".data")))
            {
                new BinaryFormatter().Serialize(stream, courses);
            }

            // Started as RestoreOldRecordTask starts it: a process of its own, with an event name and the folder.
            using (Process recovery = Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IReaper.exe"), Guid.NewGuid() + " \"" + folder + "\""))
            {
                // A process still running after 60 seconds is killed so it doesn't outlive the
                // test, and the test then fails.
                bool exited = recovery.WaitForExit(60000);
                if (!exited) recovery.Kill();
                Assert.True(exited);
            }
            // After conversion ".data" is no longer present and ".data.back" is.
            Assert.False(File.Exists(Path.Combine(folder, ".data")));
            Assert.True(File.Exists(Path.Combine(folder, ".data.back")));
            // The code files never started, so only the two videos get a record.
            Assert.Equal(2L * sizeof(CourseFileDataStorage), new FileInfo(Path.Combine(folder, ".record")).Length);

            Settings.Default.RootPath = folder;
            CourseFileDataManager.OpenRecordFile();
            CourseFileDataManager.LoadAllData();
            // The converted records keep the old "Webcasts" path for the finished video and the
            // 1000 bytes read for the running one.
            CourseFileDataManager.DispathStorage();
            Assert.Contains(done, CourseDataManager.CompletedCourses);
            Assert.Equal(Path.Combine(folder, "Webcasts", "1003.wmv"), done.Video.FilePath);
            Assert.Contains(running.Video, (CourseFileDataCollection)Core.CoreData[CoreDataType.DownloadFiles]);
            Assert.Equal(1000L, running.Video.Storage.Read);
        }
    }
}
