/*
 * Gives a course file one folder, named by its course's headline. Manager also uses this for
 * Manual and leaves it out when nesting combined policies.
 */
using IReaper.FileData;

namespace IReaper.PathManager
{
    class PlainPathManager:IManager
    {

        public string GetRelativePath(CourseFileData cData)
        {

            // title\code.xx;

            // if cData doesn't exist, return null
            if (cData == null) return null;

            // concat path
            string path = cData.Owner.Headline;
            return path;
        }

        public PathPolicyType Policy
        {
            get { return PathPolicyType.Plain; }
        }
    }
}
