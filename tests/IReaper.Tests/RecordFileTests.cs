/*
 * Checks the ".record" file, which stores fixed-size CourseFileDataStorage records one after
 * another. A record's Index is its byte offset in the file, and -1 means it has no slot. The tests
 * show that freed slots are reused, that LoadAllData compacts holes and duplicates, and that
 * loading corrects states before DispathStorage hands records to courses and download lists. Every
 * test starts on a fresh root with the record file opened.
 */
using System.IO;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Properties;
using Xunit;

namespace IReaper.Tests
{
    public class RecordFileTests
    {
        /// <summary>
        /// Byte size of one record; sizeof on this struct needs an unsafe context.
        /// </summary>
        static readonly unsafe int Size = sizeof(CourseFileDataStorage);

        public RecordFileTests()
        {
            TestEnvironment.LoadCatalogue();
            Settings.Default.RootPath = TestEnvironment.NewFolder("records");
            CourseFileDataManager.OpenRecordFile();
            CourseFileDataManager.LoadAllData();
        }

        static long RecordLength()
        {
            return new FileInfo(Path.Combine(Settings.Default.RootPath, ".record")).Length;
        }

        [Fact]
        public void RemovedSlotIsReusedAndVacuumCompactsTheFile()
        {
            Course course = TestEnvironment.Course("1004");
            CourseFileData ppt = course.PPT, code = course.Code, mp3 = course.MP3, mp4 = course.MP4;
            CourseFileDataManager.ApplyNewStorage(ref ppt.Storage);
            CourseFileDataManager.ApplyNewStorage(ref code.Storage);
            CourseFileDataManager.ApplyNewStorage(ref mp3.Storage);
            // Three appended records sit at offsets 0, Size and 2 * Size.
            Assert.Equal(2L * Size, mp3.Storage.Index);

            // Resetting ppt frees slot 0, and the next new record takes that slot instead of
            // growing the file, so the length stays at three records.
            CourseFileDataManager.InitFileData(ref ppt);
            Assert.Equal(-1L, ppt.Storage.Index);
            CourseFileDataManager.ApplyNewStorage(ref mp4.Storage);
            Assert.Equal(0L, mp4.Storage.Index);
            Assert.Equal(3L * Size, RecordLength());

            CourseFileDataManager.InitFileData(ref code);
            // Freeing code leaves a hole at Size; loading fills it with mp3 from 2 * Size and cuts
            // the file to two records.
            CourseFileDataManager.LoadAllData();
            Assert.Equal(2L * Size, RecordLength());
            Assert.Equal(2, CourseFileDataManager.AllStorage.Count);
            Assert.Contains(CourseFileDataManager.AllStorage, s => s.Type == FileType.MP3 && s.Index == Size);
        }

        [Fact]
        public void ASlotHoldingADuplicateRecordTakesARecordFromAboveTheBoundary()
        {
            Course course = TestEnvironment.Course("1004");
            CourseFileData ppt = course.PPT, code = course.Code, mp3 = course.MP3;
            CourseFileDataManager.ApplyNewStorage(ref ppt.Storage);
            CourseFileDataManager.ApplyNewStorage(ref code.Storage);
            CourseFileDataManager.ApplyNewStorage(ref mp3.Storage);
            // A copy of ppt's record is written over code's slot, so the file holds ppt twice.
            CourseFileDataStorage duplicate = ppt.Storage;
            duplicate.Index = Size;
            CourseFileDataManager.WriteCourseFileDataStorage(duplicate);

            CourseFileDataManager.LoadAllData();
            // The first load drops the duplicate and moves mp3 down into its slot; a second load
            // leaves two records with mp3 at Size.
            CourseFileDataManager.LoadAllData();
            Assert.Equal(2L * Size, RecordLength());
            Assert.Contains(CourseFileDataManager.AllStorage, s => s.Type == FileType.MP3 && s.Index == Size);
        }

        [Fact]
        public void LoadedRecordsAreCheckedAndDispatched()
        {
            Course course = TestEnvironment.Course("1001");
            CourseFileData ppt = course.PPT, video = course.Video, code = course.Code;
            // ppt has a file on disk and is processed but stopped, so loading expects it to come
            // back as Finished.
            ppt.FileName = "1001_slides.ppt";
            Directory.CreateDirectory(ppt.RootPath);
            File.WriteAllText(ppt.FilePath, "slides");
            CourseFileDataManager.ApplyNewStorage(ref ppt.Storage);
            ppt.RunState = RunningStatue.Stopped;
            ppt.LifetimeStatue = LifetimePosition.DownloadProcessed;

            CourseFileDataManager.ApplyNewStorage(ref video.Storage);
            // A video stopped halfway with 1000 bytes read and marked Running; loading turns it to
            // Stopped.
            video.Storage.Read = 1000;
            video.LifetimeStatue = LifetimePosition.Downloading;
            video.RunState = RunningStatue.Running;

            // code is marked processed but no file was written for it, so loading removes its
            // record.
            code.FileName = "1001_code.zip";
            CourseFileDataManager.ApplyNewStorage(ref code.Storage);
            code.LifetimeStatue = LifetimePosition.DownloadProcessed;

            CourseFileDataManager.LoadAllData();
            Assert.Contains(CourseFileDataManager.AllStorage, s => s.Type == FileType.PPT && s.RunState == RunningStatue.Finished);
            Assert.Contains(CourseFileDataManager.AllStorage, s => s.Type == FileType.Video && s.RunState == RunningStatue.Stopped);

            // Dispatching places the finished course among the completed ones and the video in the
            // download list, keeps its read count and rebuilds ppt's full path.
            CourseFileDataManager.DispathStorage();
            Assert.Contains(course, CourseDataManager.CompletedCourses);
            Assert.Contains(video, (CourseFileDataCollection)Core.CoreData[CoreDataType.DownloadFiles]);
            Assert.Equal(1000L, video.Storage.Read);
            Assert.Equal(Path.Combine(Settings.Default.RootPath, course.Headline, "1001_slides.ppt"), ppt.FilePath);
            Assert.DoesNotContain(CourseFileDataManager.AllStorage, s => s.Type == FileType.Code);
        }
    }
}
