/*
 * Contract that maps course file data to a relative path and exposes its path policy.
 */
using IReaper.FileData;

namespace IReaper.PathManager
{
    interface IManager
    {
        string GetRelativePath(CourseFileData cData);
        PathPolicyType Policy { get; }
    }
}
