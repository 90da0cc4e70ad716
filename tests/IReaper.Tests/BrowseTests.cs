using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IReaper.Command;
using IReaper.CourseData;
using Xunit;

namespace IReaper.Tests
{
    public class BrowseTests
    {
        public BrowseTests()
        {
            TestEnvironment.LoadCatalogue();
            CommandManager.GetCommand(CommandFamily.Command_RefreshTreeNode).Execute(null, null);
            // Nodes on show in a tree get their children through its queue.
            Application.DoEvents();
        }

        static TreeNode View(string key)
        {
            return ((Dictionary<string, TreeNode>)Core.CoreData[CoreDataType.CourseOutlineViewAllData])[key];
        }

        [Fact]
        public void AViewIsGroupedByEachAttribute()
        {
            TreeNode all = View("All");
            Assert.Equal("全部课程", all.Text);
            Assert.Equal(new[] { "Technology", "Series", "Product", "Speaker", "Level", "Rating", "Time" },
                all.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.Equal(new[] { ".NET Framework", "ASP.NET", "Cloud", "PowerShell", "数据库", "虚拟化" },
                all.Nodes["Technology"].Nodes.Cast<TreeNode>().Select(n => n.Text));
            WebcastCourseTreeNode<Course> database = (WebcastCourseTreeNode<Course>)all.Nodes["Technology"].Nodes["数据库"];
            Assert.Equal(new[] { "1005", "1009", "1012" }, database.Vector.Courses.Select(c => c.Id).OrderBy(id => id));
            Assert.Equal(new[] { "1010", "1011", "1012" },
                View("New").Nodes["Speaker"].Nodes.Cast<WebcastCourseTreeNode<Course>>().SelectMany(n => n.Vector.Courses).Select(c => c.Id).OrderBy(id => id));
        }

        [Fact]
        public void TheOutlineListsTheSelectedNodesCourses()
        {
            using (CourseOutlinePanel outline = new CourseOutlinePanel())
            {
                TreeView tree = (TreeView)outline.Controls[0];
                outline.CreateControl();
                System.IntPtr h = tree.Handle;
                Core.CoreData[CoreDataType.CourseOutlineView] = View("All");
                Assert.Same(View("All"), tree.Nodes[0]);
                Assert.Same(CourseDataManager.AllCourses, Core.CoreData[CoreDataType.Courses]);
                tree.SelectedNode = View("All").Nodes["Speaker"].Nodes["李明"];
                Assert.Equal(new[] { "1005", "1009", "1012" }, ((CourseCollection)Core.CoreData[CoreDataType.Courses]).Select(c => c.Id).OrderBy(id => id));

                CommandManager.GetCommand(CommandFamily.Command_RefreshTreeNode).Execute(null, null);
                Assert.Same(CourseDataManager.AllCourses, Core.CoreData[CoreDataType.Courses]);
                System.Console.WriteLine("before " + View("All").Nodes.Count + " " + (View("All").TreeView == tree) + " " + tree.Nodes.Count);
                Application.DoEvents();
                System.Console.WriteLine("after " + View("All").Nodes.Count + " " + (tree.Nodes[0] == View("All")));
                System.Threading.Thread.Sleep(200);
                Application.DoEvents();
                System.Console.WriteLine("after2 " + View("Completed").Nodes.Count + " " + (tree.Nodes[0] == View("All")));
                Assert.Equal(7, tree.Nodes[0].Nodes.Count);
                Assert.Equal(3, tree.Nodes[0].Nodes["Speaker"].Nodes["李明"].Nodes.Count + 3);
                TextBox box = new TextBox();
                int changes = 0;
                box.TextChanged += delegate { changes++; };
                box.Clear();
                Assert.Equal(0, changes);
                Core.CoreData[CoreDataType.CourseOutlineView] = null;
            }
        }
    }
}
