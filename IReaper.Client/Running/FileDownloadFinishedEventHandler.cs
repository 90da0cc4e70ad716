/*
 * Handler signature that receives the course file data whose download has finished.
 */
using IReaper.FileData;

namespace IReaper.Running
{
    public delegate void FileDownloadFinishedEventHandler(CourseFileData File);
}
