/*
 * Drives the course browsing controls end to end against the catalogue that TestEnvironment loads:
 * the outline tree, the course grid, the details viewer, the search box and the row menu. The
 * tests never wire these controls to each other. Each test sets entries of the shared
 * Core.CoreData dictionary or the tree's selection, then checks what the other controls show. The
 * refresh-tree-node command builds the view nodes that View reads, and Application.DoEvents lets
 * queued tree work run before any check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IReaper.Command;
using IReaper.Common;
using IReaper.CourseData;
using Xunit;

namespace IReaper.Tests
{
    public class BrowseTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the catalogue
        /// loaded and the views rebuilt.
        /// </summary>
        public BrowseTests()
        {
            TestEnvironment.LoadCatalogue();
            CommandManager.GetCommand(CommandFamily.Command_RefreshTreeNode).Execute(null, null);
            // Nodes on show in a tree get their children through its queue.
            Application.DoEvents();
        }

        /// <summary>
        /// Reads a view root from the dictionary stored under CourseOutlineViewAllData; an unknown
        /// key throws KeyNotFoundException.
        /// </summary>
        static TreeNode View(string key)
        {
            return ((Dictionary<string, TreeNode>)Core.CoreData[CoreDataType.CourseOutlineViewAllData])[key];
        }

        [Fact]
        public void AViewIsGroupedByEachAttribute()
        {
            TreeNode all = View("All");
            Assert.Equal("全部课程", all.Text);
            // Assert.Equal on sequences is order-sensitive, so this fixes both the seven category
            // names and their order.
            Assert.Equal(new[] { "Technology", "Series", "Product", "Speaker", "Level", "Rating", "Time" },
                all.Nodes.Cast<TreeNode>().Select(n => n.Name));
            Assert.Equal(new[] { ".NET Framework", "ASP.NET", "Cloud", "PowerShell", "数据库", "虚拟化" },
                all.Nodes["Technology"].Nodes.Cast<TreeNode>().Select(n => n.Text));
            WebcastCourseTreeNode<Course> database = (WebcastCourseTreeNode<Course>)all.Nodes["Technology"].Nodes["数据库"];
            // The ids are sorted first, so only which courses the node holds is checked, not their
            // order.
            Assert.Equal(new[] { "1005", "1009", "1012" }, database.Vector.Courses.Select(c => c.Id).OrderBy(id => id));
            // Gathers the courses of every speaker group of the New view; a course listed under
            // two speakers would appear twice and fail the match.
            Assert.Equal(new[] { "1010", "1011", "1012" },
                View("New").Nodes["Speaker"].Nodes.Cast<WebcastCourseTreeNode<Course>>().SelectMany(n => n.Vector.Courses).Select(c => c.Id).OrderBy(id => id));
        }

        /// <summary>
        /// Searches all nested children by name; indexing [0] throws IndexOutOfRangeException when
        /// nothing matches, and the cast throws if the control has another type.
        /// </summary>
        static T Find<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true)[0];
        }

        [Fact]
        public void SelectingANodeBindsTheGridAndARowFillsTheDetails()
        {
            using (CourseOutlinePanel outline = new CourseOutlinePanel())
            using (CoursesPanel courses = new CoursesPanel())
            using (CourseDetailViewer detail = new CourseDetailViewer())
            {
                TreeView tree = Find<TreeView>(outline, "treeView");
                DataGridView grid = Find<DataGridView>(courses, "allCourseDataGridView");
                // The panel is shown and the tree control created before the view is assigned, so
                // both exist when the shared entry changes.
                courses.Show();
                tree.CreateControl();
                Core.CoreData[CoreDataType.CourseOutlineView] = View("All");
                // Twelve rows means the whole catalogue, the count CourseDataTests expects for
                // AllCourses.
                Assert.Equal(12, grid.Rows.Count);
                tree.SelectedNode = View("All").Nodes["Speaker"].Nodes["李明"];
                Assert.Equal(new[] { "1005", "1009", "1012" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((Course)r.DataBoundItem).Id).OrderBy(id => id));
                // Clearing first leaves exactly one selected row, so the details label can only
                // reflect row 1.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Assert.Equal(((Course)grid.Rows[1].DataBoundItem).Id, Find<Label>(detail, "labelID").Text);

                // Rebuilt while on show: the tree's own thread adds each view's categories once.
                CommandManager.GetCommand(CommandFamily.Command_RefreshTreeNode).Execute(null, null);
                Application.DoEvents();
                // The rebuilt All view must still be the tree's first root, not a copy.
                Assert.Same(View("All"), tree.Nodes[0]);
                // Seven categories, not fourteen, shows the rebuild did not add them a second
                // time.
                Assert.Equal(7, View("All").Nodes.Count);
                Assert.Equal(7, View("Completed").Nodes.Count);
                Assert.Equal(12, grid.Rows.Count);
                // Core.CoreData outlives this test, so the view entry is cleared before the
                // controls are disposed.
                Core.CoreData[CoreDataType.CourseOutlineView] = null;
            }
        }

        [Fact]
        public void ACellChosenInACourseGridSelectsItsCourse()
        {
            using (Form form = new Form())
            using (CourseDataGridView grid = new CourseDataGridView())
            {
                form.Controls.Add(grid);
                form.Show();
                Core.CoreData[CoreDataType.Courses] = CourseDataManager.AllCourses;
                grid.CurrentCell = grid.Rows[2].Cells[1];
                // Moving the current cell to row 2 is expected to make SelectedCourses hold that
                // row's course and nothing else.
                Assert.Equal(new[] { grid.Rows[2].DataBoundItem }, (CourseCollection)Core.CoreData[CoreDataType.SelectedCourses]);
            }
        }

        [Fact]
        public void ASearchNarrowsTheGridAndClearingRestoresIt()
        {
            using (CoursesPanel panel = new CoursesPanel())
            {
                DataGridView grid = Find<DataGridView>(panel, "allCourseDataGridView");
                TextBox query = Find<TextBox>(panel, "txtBoxQuery");
                panel.Show();
                Core.CoreData[CoreDataType.Courses] = CourseDataManager.LatestCourses;
                query.Text = "数据库";
                Find<Button>(panel, "btnSearch").PerformClick();
                // Over AllCourses this query also finds 1012, but 1012 is a new course and
                // LatestCourses holds no new course, so three rows remain out of nine.
                Assert.Equal(new[] { "1002", "1005", "1009" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((Course)r.DataBoundItem).Id).OrderBy(id => id));
                // No search click follows; emptying the text box alone is expected to bring back
                // all nine latest courses.
                query.Clear();
                Assert.Equal(9, grid.Rows.Count);
            }
        }

        [Fact]
        public void ARightClickOnARowOpensItsCourseMenuAndProperties()
        {
            using (CoursesPanel panel = new CoursesPanel())
            {
                DataGridView grid = Find<DataGridView>(panel, "allCourseDataGridView");
                panel.Show();
                Core.CoreData[CoreDataType.Courses] = CourseDataManager.AllCourses;
                Rectangle row = grid.GetRowDisplayRectangle(2, false);
                // Packs the point into lParam with y in the high 16 bits and x in the low 16, 40
                // pixels into the row and halfway down it. For a row at Top 50, Height 22, Left 0:
                // y = 61, x = 40, lParam = 61 << 16 | 40 = 3997736.
                IntPtr at = (IntPtr)(((row.Top + row.Height / 2) << 16) | (row.Left + 40));
                // WndProc is protected, so reflection calls it on the grid directly and no real
                // mouse input is needed.
                MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x204, (IntPtr)2, at) });
                wndProc.Invoke(grid, new object[] { Message.Create(grid.Handle, 0x205, IntPtr.Zero, at) });
                CourseDataGridViewContextMenu menu = (CourseDataGridViewContextMenu)grid.ContextMenuStrip;
                Assert.True(menu.Visible);
                Course course = (Course)grid.Rows[2].DataBoundItem;
                Assert.Same(course, menu.ContextCourse);

                string shown = null;
                // A Windows Forms timer ticks only while a message loop runs. If the click shows
                // no form within a loop of its own, no tick comes before Stop, shown stays null
                // and the check fails.
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    // ToArray copies the open forms first, because Close changes
                    // Application.OpenForms during the loop.
                    foreach (CourseProperties properties in Application.OpenForms.OfType<CourseProperties>().ToArray())
                    {
                        shown = properties.Text;
                        properties.Close();
                    }
                };
                timer.Start();
                menu.Items["toolStripMenuItemProperty"].PerformClick();
                timer.Stop();
                Assert.Equal(course.Headline, shown);
            }
        }

        [Fact]
        public void AnUnparsableQueryRaisesTheParseError()
        {
            // An unbalanced parenthesis makes the query unparsable, and Search is expected to let
            // Lucene's ParseException through.
            Assert.Throws<Lucene.Net.QueryParsers.Classic.ParseException>(() => CourseDataManager.Search("(数据库", CourseDataManager.AllCourses));
        }
    }
}
