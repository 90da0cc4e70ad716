using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using IReaper.CourseData;

namespace IReaper.Command
{
    /// <summary>
    /// Rebuilds the four views of the outline (latest, new, all, completed) from the loaded
    /// catalogue and shows the chosen one again (the latest when none is shown yet).
    /// </summary>
    public class RefreshTreeNodeCommand : CommandBase
    {
        public override CommandFamily Family
        {
            get { return CommandFamily.Command_RefreshTreeNode; }
        }

        public override void CommandBody(object sender, params object[] paras)
        {
            TreeNode shown = Core.CoreData[CoreDataType.CourseOutlineView] as TreeNode;
            TreeView tree = shown == null ? null : shown.TreeView;
            // The view on show is reused; its nodes belong to the tree's thread.
            if (tree != null && tree.InvokeRequired)
            {
                tree.Invoke(new ThreadStart(delegate { CommandBody(sender, paras); }));
                return;
            }
            Dictionary<string, TreeNode> views = (Dictionary<string, TreeNode>)Core.CoreData[CoreDataType.CourseOutlineViewAllData];
            views["Last"] = WebcastRootNodeBuilder.GetLatestDataNode();
            views["New"] = WebcastRootNodeBuilder.GetNewDataNode();
            views["All"] = WebcastRootNodeBuilder.GetAllDataNode();
            views["Completed"] = WebcastRootNodeBuilder.GetCompletedDataNode();
            Core.CoreData[CoreDataType.CourseOutlineView] = views[shown == null ? "Last" : shown.Name];
        }
    }
}
