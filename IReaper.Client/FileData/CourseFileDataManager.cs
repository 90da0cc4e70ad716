/*
 * Keeps download records for course files as fixed-size binary slots in a ".record" file in the
 * download root. It also holds two in-memory lists: the loaded records and their hash keys.
 * ApplyNewStorage gives a record a slot, either reused from the recycle queue or appended, and
 * RemoveStorage frees the slot and overwrites it on disk. At start-up LoadAllData reads every
 * slot, queues empty and duplicate ones, compacts the file and normalises states left by an
 * interrupted run. DispathStorage then hands each record to its course file, sorting it into
 * completed courses, the running download list or removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using IReaper.CourseData;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using IReaper.Properties;

namespace IReaper.FileData
{
    public partial class CourseFileDataManager
    {
        /// <summary>
        /// The open record file; offsets and length are counted in whole record sizes. It is also
        /// the lock for slot allocation and compaction.
        /// </summary>
        static FileStream recordFile = null;
        /// <summary>
        /// Records in memory, each with Index set to its byte offset in the record file; kept
        /// parallel to keyList.
        /// </summary>
        static readonly List<CourseFileDataStorage> allstorage;
        /// <summary>
        /// Hash keys of the records in allstorage, used as a membership test: a record counts as
        /// stored only while its GetHashCode is here.
        /// </summary>
        static readonly List<int> keyList;
        // Keys of the records LoadAllData read that no course file holds yet.
        static readonly List<int> undispatchedKeys;
        static unsafe CourseFileDataStorage* updateBuf;
        static RunningCourseFileDataCollection uncompleted = null;
        /// <summary>
        /// Byte offsets of free slots in the order they were freed; ApplyNewStorage takes the
        /// oldest first.
        /// </summary>
        static Queue<Int64> storageRecycleQueue;
        /// <summary>
        /// Each buffer holds exactly one record.
        /// </summary>
        static byte[] writeBuffer, readBuffer;
        /// <summary>
        /// Written over each freed slot by RemoveStorage, with only its Index changed for each use.
        /// </summary>
        static CourseFileDataStorage emptyStorage;

        static unsafe CourseFileDataManager()
        {
            allstorage = new List<CourseFileDataStorage>();
            keyList = new List<int>();
            undispatchedKeys = new List<int>();

            updateBuf = (CourseFileDataStorage*)Marshal.AllocHGlobal(sizeof(CourseFileDataStorage));

            // Registered in Core.CoreData, where DispathStorage later fetches it to queue running
            // downloads; true keeps it subscribed to state changes.
            uncompleted = new RunningCourseFileDataCollection(true);
            Core.CoreData[CoreDataType.DownloadFiles] = uncompleted;

            storageRecycleQueue = new Queue<Int64>();

            writeBuffer = new Byte[sizeof(CourseFileDataStorage)];
            readBuffer = new Byte[sizeof(CourseFileDataStorage)];

            emptyStorage = new CourseFileDataStorage();

            // The record file is opened as soon as the class is first used.
            CheckAndOpen();
        }

        static void CheckAndOpen()
        {
            // A stream closed by CloseRecordFile keeps its reference, so the closed handle is
            // checked as well as null.
            if (recordFile == null || recordFile.SafeFileHandle.IsClosed)
            {
                OpenRecordFile();
            }
        }

        public static unsafe void OpenRecordFile()
        {
            OpenRecordFile(IReaper.Properties.Settings.Default.RootPath);
        }

        /// <summary>
        /// Opens the record file of the given download folder, for a root that is not stored yet.
        /// </summary>
        public static unsafe void OpenRecordFile(string folder)
        {
            String path = System.IO.Path.Combine(folder, ".record");
            FileStream tmpStream = null;
            try
            {
                // A buffer of one record plus write-through sends each record write to disk;
                // FileShare.Read still lets other readers open the file.
                tmpStream = new System.IO.FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read, sizeof(CourseFileDataStorage), FileOptions.WriteThrough | FileOptions.RandomAccess);
            }
            catch
            {
                if (tmpStream != null)
                    tmpStream.Close();
                throw;
            }

            // The old file is closed only after the new one opened, so a failed open leaves the
            // current record file in use.
            CloseRecordFile();
            recordFile = tmpStream;
        }

        public static void CloseRecordFile()
        {
            if (recordFile != null)
                recordFile.Close();
        }

        public static unsafe void ApplyNewStorage(ref CourseFileDataStorage storage)
        {
            if (keyList.Contains(storage.GetHashCode())) //如果记录中已存在"有效存储"，则无需额外操作
                return;
            Int64 index;
            // Locking on recordFile serialises slot allocation with Vacuum and with other callers.
            lock (recordFile)
            {
                index = -1;
                lock (storageRecycleQueue)
                {
                    if (storageRecycleQueue.Count > 0)
                    {
                        index = storageRecycleQueue.Dequeue();
                    }
                }
                // Example: with record size S, an empty queue and a file of 3S bytes, the record
                // gets index 3S and the file grows to 4S.
                if (index < 0)
                {
                    index = recordFile.Length;
                    recordFile.SetLength(index + sizeof(CourseFileDataStorage));
                }
                // storage is passed by ref, so the caller's copy gets its slot index before it is
                // listed and flushed.
                storage.Index = index;
                allstorage.Add(storage);
                keyList.Add(storage.GetHashCode());
                storage.Flush();
            }
        }

        static void RemoveStorage(ref CourseFileDataStorage storage)
        {
            if (!keyList.Contains(storage.GetHashCode())) //如果记录不存在，则无需额外操作
                return;
            Int64 index = storage.Index;
            lock (storageRecycleQueue)
            {
                // The freed slot goes back to the queue for the next ApplyNewStorage or for
                // Vacuum.
                storageRecycleQueue.Enqueue(index);
            }
            // Keys and list entries are removed before the fields are cleared, so the hash and
            // equality lookups match the entry as it was stored.
            keyList.Remove(storage.GetHashCode());
            allstorage.Remove(storage);
            // The caller's record is reset in place to a new, unsaved task.
            storage.Index = -1;
            storage.LifetimeStatue = LifetimePosition.TaskCreated;
            storage.RunState = RunningStatue.Created;
            storage.Read = 0;
            storage.Length = 0;
            storage.FileName = "";
            // The blank record goes to the freed offset, so the slot no longer holds the removed
            // record's data.
            emptyStorage.Index = index;
            WriteCourseFileDataStorage(emptyStorage);
        }

        /// <summary>
        /// Returns null for null courses; otherwise each course's seven files are tested in the
        /// order PPT, QA, Video, Code, WMV, MP3, MP4.
        /// </summary>
        public static List<CourseFileData> CreateFileList(CourseCollection courses, FileStatue statue)
        {
            if (courses == null)
                return null;
            List<CourseFileData> files = new List<CourseFileData>();
            foreach (Course course in courses)
            {
                if (IsCourseFileDataMatchFileStatue(course.PPT, statue)) files.Add(course.PPT);
                if (IsCourseFileDataMatchFileStatue(course.QA, statue)) files.Add(course.QA);
                if (IsCourseFileDataMatchFileStatue(course.Video, statue)) files.Add(course.Video);
                if (IsCourseFileDataMatchFileStatue(course.Code, statue)) files.Add(course.Code);
                if (IsCourseFileDataMatchFileStatue(course.WMV, statue)) files.Add(course.WMV);
                if (IsCourseFileDataMatchFileStatue(course.MP3, statue)) files.Add(course.MP3);
                if (IsCourseFileDataMatchFileStatue(course.MP4, statue)) files.Add(course.MP4);
            }
            return files;
        }

        static Boolean IsCourseFileDataMatchFileStatue(CourseFileData File, FileStatue statue)
        {
            // statue is a flag set. Completed takes finished files, InCompleted takes files that
            // exist but are not finished, both together take either kind, and neither matches
            // nothing.
            bool inCompleted = (statue & FileStatue.InCompleted) == FileStatue.InCompleted;
            if ((statue & FileStatue.Completed) == FileStatue.Completed &&
                CourseFileData.IsCourseFileFinished(File))
                return true;
            else if (inCompleted &&
                CourseFileData.IsCourseFileExist(File) &&
                !CourseFileData.IsCourseFileFinished(File))
                return true;
            else
                return false;
        }

        /// <summary>
        /// FileType.All tests every file kind of a course, and any other type tests one kind, with
        /// Zune mapped to the WMV file. Missing files are skipped before testFunc runs, and an
        /// unlisted type adds nothing.
        /// </summary>
        public static List<CourseFileData> CreateFileList(CourseCollection courses, FileType type, CourseFileTestFunctionDelegate testFunc)
        {
            if (courses == null)
                return null;
            List<CourseFileData> files = new List<CourseFileData>();
            Course course = null;
            for (Int32 i = 0; i < courses.Count; i++)
            {
                course = courses[i];
                switch (type)
                {
                    case FileType.All:
                        if (course.PPT != null && testFunc(course.PPT)) files.Add(course.PPT);
                        if (course.Video != null && testFunc(course.Video)) files.Add(course.Video);
                        if (course.Code != null && testFunc(course.Code)) files.Add(course.Code);
                        if (course.QA != null && testFunc(course.QA)) files.Add(course.QA);
                        if (course.MP3 != null && testFunc(course.MP3)) files.Add(course.MP3);
                        if (course.MP4 != null && testFunc(course.MP4)) files.Add(course.MP4);
                        if (course.WMV != null && testFunc(course.WMV)) files.Add(course.WMV);
                        break;
                    case FileType.Code:
                        if (course.Code != null && testFunc(course.Code)) files.Add(course.Code);
                        break;
                    case FileType.PPT:
                        if (course.PPT != null && testFunc(course.PPT)) files.Add(course.PPT);
                        break;
                    case FileType.Video:
                        if (course.Video != null && testFunc(course.Video)) files.Add(course.Video);
                        break;
                    case FileType.QA:
                        if (course.QA != null && testFunc(course.QA)) files.Add(course.QA);
                        break;
                    case FileType.MP3:
                        if (course.MP3 != null && testFunc(course.MP3)) files.Add(course.MP3);
                        break;
                    case FileType.MP4:
                        if (course.MP4 != null && testFunc(course.MP4)) files.Add(course.MP4);
                        break;
                    case FileType.Zune:
                        if (course.WMV != null && testFunc(course.WMV)) files.Add(course.WMV);
                        break;
                }
            }
            return files;
        }

        public static void RemoveFileData(CourseFileData Data)
        {
            if (Data == null)
                return;
            try
            {
                // Delete and reset share one try: if the delete throws an IOException, it is
                // swallowed and the record stays as it was.
                if (File.Exists(Data.FilePath))
                {
                    File.Delete(Data.FilePath);
                }
                InitFileData(ref Data);
            }
            catch (IOException)
            {
            }
            finally
            {
                // Runs even after a failed delete, so the owning course's root is always checked.
                CourseDataManager.CheckAndRemoveCourseRoot(Data.Owner);
            }
        }

        public static void InitFileData(ref CourseFileData Data)
        {
            Data.Message = "";
            // Frees the file's record slot and blanks it on disk before the states are reset.
            RemoveStorage(ref Data.Storage);
            Data.LifetimeStatue = LifetimePosition.TaskCreated;
            Data.RunState = RunningStatue.Created;
        }

        public static void UpdateCourseFileDataStorage(CourseFileDataStorage storage)
        {
            // Only records registered through ApplyNewStorage or LoadAllData are written, so a
            // removed record is not written back into its freed slot.
            if (!keyList.Contains(storage.GetHashCode())) //如果记录不存在，则无需额外操作
                return;
            WriteCourseFileDataStorage(storage);
        }

        /// <summary>
        /// Rebuilds the in-memory index from the record file: slots with an empty ID or a duplicate
        /// hash go to the recycle queue, then the file is compacted and interrupted states are
        /// normalised.
        /// </summary>
        public static unsafe void LoadAllData()
        {
            if (recordFile == null || recordFile.SafeFileHandle.IsClosed)
            {
                OpenRecordFile();
            }

            // Everything in memory is rebuilt from the file, so the lists start empty.
            allstorage.Clear();
            keyList.Clear();
            // Free slots of a record file read before are no slots of this one.
            lock (storageRecycleQueue)
            {
                storageRecycleQueue.Clear();
            }
            recordFile.Position = 0;
            CourseFileDataStorage storage;
            Int32 byteRead = 0;

            // Reads one record at a time; a short trailing chunk is skipped, and the next read
            // returns 0 and ends the loop.
            while ((byteRead = recordFile.Read(readBuffer, 0, sizeof(CourseFileDataStorage))) > 0)
            {
                if (byteRead == sizeof(CourseFileDataStorage))
                {
                    fixed (byte* p = &readBuffer[0])
                    {
                        // The raw bytes are reinterpreted directly as the struct, so the file
                        // layout is the struct's memory layout.
                        storage = *(CourseFileDataStorage*)p;
                    }
                    // Position is already past the record just read, so its start is one record
                    // size back; the third record read gives 3S - S = 2S.
                    storage.Index = recordFile.Position - sizeof(CourseFileDataStorage);
                    if (storage.ID.Length == 0 || keyList.Contains(storage.GetHashCode())) //如果无效存储或重复记录, 加入队列
                    {
                        lock (storageRecycleQueue)
                        {
                            storageRecycleQueue.Enqueue(storage.Index);
                        }
                    }
                    else //如果不存在上记录，则添加
                    {
                        allstorage.Add(storage);
                        keyList.Add(storage.GetHashCode());
                    }
                }
                else if (byteRead == 0)
                {
                    //读取完毕
                    break;
                }
            }
            // Compaction uses the recycle queue just filled, and it runs before states are
            // checked.
            Vacuum();
            for (Int32 i = 0; i < allstorage.Count; i++)
            {
                var item = allstorage[i];
                // The list indexer returns a copy of the struct, so the checked copy must be
                // written back.
                LoadStorageChecker(&item);
                allstorage[i] = item;
            }
            undispatchedKeys.Clear();
            // Every record starts undispatched; DispathStorage removes each key once it hands the
            // record to its file.
            undispatchedKeys.AddRange(keyList);
        }

        static unsafe void LoadStorageChecker(CourseFileDataStorage* storage)
        {
            // A record left in any state other than Created, Error or Finished becomes Stopped,
            // since nothing is downloading yet.
            if (storage->RunState != RunningStatue.Created &&
                storage->RunState != RunningStatue.Error &&
                storage->RunState != RunningStatue.Finished)
            {
                storage->RunState = RunningStatue.Stopped;
            }
            // A processed download counts as Finished whatever its run state.
            if (storage->LifetimeStatue == LifetimePosition.DownloadProcessed)
                storage->RunState = RunningStatue.Finished;
        }

        /// <summary>
        /// Packs all live records into the first Count slots. Offset is the size they need; each
        /// record at or beyond it moves into a queued free slot below it, and the file is then cut
        /// to that size. Example: records at 0, 2S and 4S with slot S free give offset 3S; the
        /// record at 4S moves to S and the file shrinks to 3S.
        /// </summary>
        static unsafe void Vacuum()
        {
            lock (recordFile)
            {
                Int64 offset = sizeof(CourseFileDataStorage) * allstorage.Count;
                for (Int32 i = allstorage.Count - 1; i >= 0; i--)
                {
                    CourseFileDataStorage storage = allstorage[i];
                    if (storage.Index < offset)
                        continue;
                    // Queued slots at or above offset are dropped on the way, since they lie in
                    // the part that is cut off.
                    Int64 newIndex = GetNextNestedSpace(offset);
                    if (newIndex < 0)
                    {
                        recordFile.SetLength(offset);
                        return;
                    }
                    storage.Index = newIndex;
                    WriteCourseFileDataStorage(storage);
                    allstorage[i] = storage;
                }
                // The file now has exactly one slot per live record, so the queue is emptied with
                // the cut.
                storageRecycleQueue.Clear();
                recordFile.SetLength(offset);
            }
        }

        /// <summary>
        /// Returns the first queued slot below size and drops any at or above it; returns -1 once
        /// the queue runs out.
        /// </summary>
        static Int64 GetNextNestedSpace(Int64 size)
        {
            Int64 space;
            lock (storageRecycleQueue)
            {
                while (storageRecycleQueue.Count > 0)
                {
                    space = storageRecycleQueue.Dequeue();
                    if (space < size) //if the space is nested
                        return space;
                }
            }
            return -1;
        }

        /// <summary>
        /// Matches each loaded record to a course by ID and to that course's file by Type, then
        /// sorts it. A processed download whose file still exists under the root marks the course
        /// completed. A record in any run state other than Created or Finished puts its file on the
        /// download list. All other matched records are removed. Records with an unknown course
        /// stay loaded but are not dispatched.
        /// </summary>
        public static void DispathStorage()
        {
            Dictionary<String, Course> courses = CourseDataManager.AllCourses.KeydList;

            // The running collection registered by the static constructor.
            CourseFileDataCollection col = (Core.CoreData[CoreDataType.DownloadFiles] as CourseFileDataCollection);

            for (int i = 0; i < allstorage.Count; i++)
            {
                var storage = allstorage[i];
                if (courses.ContainsKey(storage.ID))
                {
                    var course = courses[storage.ID];
                    CourseFileData file = null;
                    if (course != null)
                    {
                        switch (storage.Type)
                        {
                            case FileType.Code:
                                file = course.Code;
                                break;
                            case FileType.PPT:
                                file = course.PPT;
                                break;
                            case FileType.Video:
                                file = course.Video;
                                break;
                            case FileType.QA:
                                file = course.QA;
                                break;
                            case FileType.MP3:
                                file = course.MP3;
                                break;
                            case FileType.MP4:
                                file = course.MP4;
                                break;
                            case FileType.Zune:
                                file = course.WMV;
                                break;
                        }
                        // Each loaded record goes to its file once; from then on the file's own
                        // copy is the current one.
                        if (file == null || !undispatchedKeys.Remove(storage.GetHashCode()))
                            continue;

                        if (storage.LifetimeStatue == LifetimePosition.DownloadProcessed)
                        {
                            if (System.IO.File.Exists(Path.Combine(Settings.Default.RootPath, storage.FilePath)))
                            {
                                CourseDataManager.CompletedCourses.Add(course);
                            }
                            else
                            { //文件可能被用户删除，或者记录编辑时存在问题
                                // RemoveStorage takes the record out of allstorage, so i steps
                                // back to visit the record that moved into its place; removing at
                                // i = 2 continues at 2 again.
                                RemoveStorage(ref storage);
                                i--;
                            }
                        }
                        else if (storage.RunState != RunningStatue.Created && storage.RunState != RunningStatue.Finished)
                        {
                            col.Add(file);
                        }
                        else
                        {
                            RemoveStorage(ref storage);
                            i--;
                        }
                        // The file gets the record even after removal, in which case it receives
                        // the reset copy with Index -1.
                        file.Storage = storage;
                    }
                }
            }
            // DataOriented is set only if the course overlay flag is already true; the cast
            // expects that entry to hold a Boolean.
            Boolean isCourseLoaded = (Boolean)Core.CoreData[CoreDataType.CoursesOverlayCreated];
            if (isCourseLoaded)
            {
                Core.CoreData[CoreDataType.DataOriented] = true;
            }
        }

        public static List<CourseFileDataStorage> AllStorage
        {
            get
            {
                // Returns the live list, not a copy, so callers share later changes.
                return allstorage;
            }
        }

    }
}
