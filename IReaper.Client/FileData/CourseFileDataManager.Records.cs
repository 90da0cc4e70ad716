using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace IReaper.FileData
{
    public partial class CourseFileDataManager
    {
        /// <summary>
        /// Writes the record byte for byte into its slot at Index.
        /// </summary>
        public static unsafe void WriteCourseFileDataStorage(CourseFileDataStorage storage)
        {
            CheckAndOpen();
            lock (recordFile)
            {
                *updateBuf = storage;
                Marshal.Copy((IntPtr)updateBuf, writeBuffer, 0, sizeof(CourseFileDataStorage));
                recordFile.Position = storage.Index;
                recordFile.Write(writeBuffer, 0, sizeof(CourseFileDataStorage));
                recordFile.Flush();
            }
        }

        /// <summary>
        /// Writes the records of the given files, one after another, into a list at path (the
        /// .export list of an exported folder).
        /// </summary>
        public static unsafe void GenerateRecordFile(CourseFileData[] files, string path)
        {
            byte[] buffer = new byte[sizeof(CourseFileDataStorage)];
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                foreach (CourseFileData file in files)
                {
                    CourseFileDataStorage storage = file.Storage;
                    fixed (byte* p = buffer)
                    {
                        *(CourseFileDataStorage*)p = storage;
                    }
                    stream.Write(buffer, 0, buffer.Length);
                }
            }
        }

        /// <summary>
        /// Reads back the records of a list that GenerateRecordFile wrote.
        /// </summary>
        public static unsafe CourseFileDataStorage[] LoadExportList(string path)
        {
            List<CourseFileDataStorage> list = new List<CourseFileDataStorage>();
            byte[] buffer = new byte[sizeof(CourseFileDataStorage)];
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                while (stream.Read(buffer, 0, buffer.Length) == buffer.Length)
                {
                    fixed (byte* p = buffer)
                    {
                        list.Add(*(CourseFileDataStorage*)p);
                    }
                }
            }
            return list.ToArray();
        }
    }
}
