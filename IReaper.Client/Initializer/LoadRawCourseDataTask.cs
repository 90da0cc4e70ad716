/*
 * Loads the local course cache from XML at startup, runs the tree refresh command on it, and
 * records in the shared core data whether this worked.
 */
using IReaper.Command;
using IReaper.CourseData;
using IReaper.Properties;

namespace IReaper.Initializer
{
    /// <summary>
    /// Load raw course data from xml file.
    /// </summary>
    public class LoadRawCourseDataTask : AbstractInitTask
    {
        protected override void JobContent()
        {
            try
            {
                InitManager.SetMessage(Resources.LoadingLocalCache);
                CourseXmlParser.LoadXml();
                CommandBase refreshTreeNode = CommandManager.GetCommand(CommandFamily.Command_RefreshTreeNode);
                // Runs only after the XML has loaded, so the tree is rebuilt from the new data.
                refreshTreeNode.Execute(null, null);
                Core.CoreData[CoreDataType.LoadLocalCourseData] = true;
            }
            catch
            {
                // Any exception is swallowed and reported only through this flag.
                Core.CoreData[CoreDataType.LoadLocalCourseData] = false;
            }
        }
    }
}
