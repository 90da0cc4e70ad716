using System;
using System.IO;
using System.Runtime.InteropServices;

namespace IReaper.FileData
{
    /// <summary>
    /// The fixed-size record of one course file, read and written byte for byte in the record file.
    /// Its key is the course ID and the file type, so a record keeps its key while it changes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CourseFileDataStorage
    {
        const int IDLength = 16;
        const int PathLength = 260;

        /// <summary>
        /// Byte offset of the record's slot in the record file, -1 when it has none.
        /// </summary>
        public Int64 Index;
        public Int64 Length;
        public Int64 Read;
        public RunningStatue RunState;
        public LifetimePosition LifetimeStatue;
        public FileType Type;
        fixed char id[IDLength];
        fixed char rootPath[PathLength];
        fixed char fileName[PathLength];
        fixed char remotePath[PathLength];

        public string ID
        {
            get { fixed (char* p = id) return GetString(p, IDLength); }
            set { fixed (char* p = id) SetString(p, IDLength, value); }
        }

        /// <summary>
        /// The file's folder, relative to the download root.
        /// </summary>
        public string RootPath
        {
            get { fixed (char* p = rootPath) return GetString(p, PathLength); }
            set { fixed (char* p = rootPath) SetString(p, PathLength, value); }
        }

        public string FileName
        {
            get { fixed (char* p = fileName) return GetString(p, PathLength); }
            set { fixed (char* p = fileName) SetString(p, PathLength, value); }
        }

        public string RemotePath
        {
            get { fixed (char* p = remotePath) return GetString(p, PathLength); }
            set { fixed (char* p = remotePath) SetString(p, PathLength, value); }
        }

        /// <summary>
        /// The file's path, relative to the download root.
        /// </summary>
        public string FilePath
        {
            get { return Path.Combine(RootPath, FileName); }
        }

        /// <summary>
        /// Writes the record into its slot, if it has one.
        /// </summary>
        public void Flush()
        {
            if (Index >= 0)
            {
                CourseFileDataManager.WriteCourseFileDataStorage(this);
            }
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode() ^ ((int)Type << 24);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CourseFileDataStorage))
            {
                return false;
            }
            CourseFileDataStorage other = (CourseFileDataStorage)obj;
            return other.ID == ID && other.Type == Type;
        }

        static string GetString(char* p, int capacity)
        {
            int length = 0;
            while (length < capacity && p[length] != '\0')
            {
                length++;
            }
            return new string(p, 0, length);
        }

        static void SetString(char* p, int capacity, string value)
        {
            if (value == null)
            {
                value = "";
            }
            if (value.Length >= capacity)
            {
                throw new PathTooLongException(value);
            }
            for (int i = 0; i < capacity; i++)
            {
                p[i] = i < value.Length ? value[i] : '\0';
            }
        }
    }
}
