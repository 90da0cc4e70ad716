/*
 * Puts a course file under its course's series, then its headline. With no series, the null
 * becomes empty and Path.Combine returns the headline alone.
 */
using IReaper.FileData;

namespace IReaper.PathManager
{
    class SeriesPathManager:IManager
    {

        public string GetRelativePath(CourseFileData cData)
        {

            // series\title\code.xx;

            // if cData doesn't exist, return null
            if (cData == null) return null;

            // concat path
            string path = System.IO.Path.Combine(cData.Owner.Series ?? "", cData.Owner.Headline);
            return path;
        }

        public PathPolicyType Policy
        {
            get { return PathPolicyType.Series; }
        }
    }
}
