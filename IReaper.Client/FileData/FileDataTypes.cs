using System;

namespace IReaper.FileData
{
    /// <summary>
    /// The kind of a course material. PPT, Code and Video keep the values of the legacy record, which
    /// the recovery program casts across.
    /// </summary>
    public enum FileType : byte
    {
        PPT = 0,
        Code = 1,
        Video = 2,
        QA,
        MP3,
        MP4,
        Zune,
        All
    }

    /// <summary>
    /// Which files a list takes: finished ones, begun but unfinished ones, or both.
    /// </summary>
    [Flags]
    public enum FileStatue
    {
        Completed = 0x1,
        InCompleted = 0x2,
        Downloaded = Completed | InCompleted
    }

    /// <summary>
    /// Running state of a file's task, with the byte values of the legacy record.
    /// </summary>
    public enum RunningStatue : byte
    {
        Created = 0,
        RunRequest = 1,
        RunQueued = 2,
        Running = 3,
        StopRequest = 4,
        Stopped = 5,
        Error = 6,
        Finished = 7
    }

    /// <summary>
    /// Where a file's task stands in its life, with the byte values of the legacy record. Online is a
    /// material that is on the server and not yet taken: the task has just been created.
    /// </summary>
    public enum LifetimePosition : byte
    {
        TaskCreated = 0,
        Online = TaskCreated,
        DownloadCreated = 1,
        LocalFileCreated = 2,
        Downloading = 3,
        DownloadFinished = 4,
        ExtensionChange = 5,
        UnCompressing = 6,
        DownloadProcessed = 7
    }

    public delegate void FileDataStatueChangedEventHandler(CourseFileData Data);

    public delegate void FileTransferDelegate(CourseFileData File, string srcPath, string desPath);

    public delegate bool CourseFileTestFunctionDelegate(CourseFileData File);
}
