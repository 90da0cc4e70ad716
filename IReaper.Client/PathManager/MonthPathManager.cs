/*
 * Gives a course file the folder of its course's month (Time as yyyy-MM) with the headline under
 * it. In a combined policy, Manager keeps only the month folder.
 */
using IReaper.FileData;

namespace IReaper.PathManager
{
    class MonthPathManager:IManager
    {

        public string GetRelativePath(CourseFileData cData)
        {

            // yyyy-MM\title\code.xx;

            // if cData doesn't exist, return null
            if (cData == null) return null;

            // concat path
            string path = System.IO.Path.Combine(cData.Owner.Time.ToString("yyyy-MM"), cData.Owner.Headline);
            return path;
        }

        public PathPolicyType Policy
        {
            get { return PathPolicyType.Month; }
        }
    }
}
