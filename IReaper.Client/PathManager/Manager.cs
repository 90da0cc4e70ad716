using System.IO;
using IReaper.FileData;
using IReaper.Properties;

namespace IReaper.PathManager
{
    /// <summary>
    /// Places a course file under the download root by a path policy. A policy of one bit is its
    /// manager's path; combined bits nest each manager's folder in bit order, then the course's
    /// folder; Manual sets no bit and places the file as Plain does.
    /// </summary>
    public static class Manager
    {
        static readonly IManager[] managers = new IManager[]
        {
            new PlainPathManager(), new ManualPathManager(), new SeriesPathManager(),
            new TechnologyPathManager(), new MonthPathManager()
        };

        public static string GetRelativePath(CourseFileData cData)
        {
            return GetRelativePath(cData, (PathPolicyType)Settings.Default.PathPolicy);
        }

        public static string GetRelativePath(CourseFileData cData, PathPolicyType policy)
        {
            if (cData == null) return null;
            if (policy == PathPolicyType.Manual) policy = PathPolicyType.Plain;
            string path = "";
            foreach (IManager manager in managers)
            {
                if (manager.Policy == policy)
                {
                    return manager.GetRelativePath(cData);
                }
                if (manager.Policy != PathPolicyType.Plain && (policy & manager.Policy) == manager.Policy)
                {
                    path = Path.Combine(path, Path.GetDirectoryName(manager.GetRelativePath(cData)));
                }
            }
            return Path.Combine(path, cData.Owner.Headline);
        }
    }
}
