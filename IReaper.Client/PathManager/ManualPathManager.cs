/*
 * Builds a course file's relative folder from its owning course as speaker then headline, for
 * example Speaker\Headline; null input yields null, and the policy reports Speaker.
 */
using IReaper.FileData;

namespace IReaper.PathManager
{
    class ManualPathManager:IManager
    {

        public string GetRelativePath(CourseFileData cData)
        {

            // speaker\title\code.xx;

            // if cData doesn't exist, return null
            if (cData == null) return null;

            // concat path
            string path = System.IO.Path.Combine(cData.Owner.Speaker, cData.Owner.Headline);
            return path;
        }

        public PathPolicyType Policy
        {
            get { return PathPolicyType.Speaker; }
        }
    }
}
