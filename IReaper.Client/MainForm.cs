/*
 * Builds the whole window in its constructor and publishes the dock panel, and later each change
 * of its active panel, through Core.CoreData. The five panels are created once. Because they hide
 * instead of closing, the View menu always shows the same instances again. OnLoad places them in
 * the dock panel. Reminders raised by RemindManager are shown on the UI thread, and the handler is
 * detached when the form closes.
 */
using System;
using System.Windows.Forms;
using IReaper.CommonGui;
using IReaper.Configurations;
using IReaper.CourseData;
using IReaper.Properties;
using IReaper.Remind;
using IReaper.RSS;
using IReaper.Running;
using IReaper.Statues;
using WeifenLuo.WinFormsUI.Docking;

namespace IReaper
{
    /// <summary>
    /// The main window: the dock panel that every panel follows, the course and file toolbars, the
    /// status strip, and a menu that reaches each panel and the preferences.
    /// </summary>
    public class MainForm : Form
    {
        private readonly DockPanel dockPanel = new DockPanel();
        private readonly MenuStrip menu = new MenuStrip();
        private readonly iReaperDockContent[] panels;

        public MainForm()
        {
            Text = "iReaper";
            ClientSize = new System.Drawing.Size(1000, 700);
            dockPanel.Dock = DockStyle.Fill;
            dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
            dockPanel.Theme = new DockTheme.PlainTheme();
            // Each time another panel becomes active, it is stored under ActivePluginChanged,
            // where readers of CoreData can find it.
            dockPanel.ActiveContentChanged += delegate
            {
                Core.CoreData[CoreDataType.ActivePluginChanged] = dockPanel.ActiveContent;
            };
            Core.CoreData[CoreDataType.DockPanel] = dockPanel;

            panels = new iReaperDockContent[]
            {
                new CoursesPanel(), new CourseOutlinePanel(), new CourseDetailViewer(),
                new DownloadsPanel(), new RSSItemTreePanel()
            };
            ToolStripMenuItem view = new ToolStripMenuItem("视图(&V)");
            foreach (iReaperDockContent panel in panels)
            {
                // Each delegate captures its own copy, so each menu item shows the panel it names.
                iReaperDockContent shown = panel;
                // A closed panel is hidden, not disposed, so showing it again from the menu keeps
                // its state.
                shown.HideOnClose = true;
                view.DropDownItems.Add(shown.Text, null, delegate { shown.Show(dockPanel); });
            }
            ToolStripMenuItem file = new ToolStripMenuItem("文件(&F)");
            file.DropDownItems.Add("退出(&X)", null, delegate { Close(); });
            ToolStripMenuItem tools = new ToolStripMenuItem("工具(&T)");
            tools.DropDownItems.Add("首选项(&O)…", null, delegate { new Perferences().ShowDialog(this); });
            menu.Items.AddRange(new ToolStripItem[] { file, view, tools });

            // The fill panel is added first because WinForms docks controls from the end of the
            // collection back. The strips take their edges first, and the dock panel fills what is
            // left.
            Controls.Add(dockPanel);
            Controls.Add(new FileOperationToolStrip());
            Controls.Add(new CourseViewToolStrip());
            Controls.Add(menu);
            Controls.Add(new iReaperStatusStrip());
            MainMenuStrip = menu;
            RemindManager.Reminded += new CourseProcessEventHandler(ShowReminder);
        }

        private void ShowReminder(Course course)
        {
            // BeginInvoke shows the box on the UI thread and doesn't make the raiser of Reminded
            // wait for it.
            BeginInvoke((MethodInvoker)delegate
            {
                MessageBox.Show(this, string.Format(StringResources.CourseRemind, course.Headline, course.Time), Text);
            });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A new delegate for the same method and target equals the one added in the
            // constructor, so this detaches it.
            RemindManager.Reminded -= new CourseProcessEventHandler(ShowReminder);
            base.OnFormClosed(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The indices follow the constructor's array: courses as the document, outline and RSS
            // on the left, downloads at the bottom, details auto-hidden below. Activate leaves the
            // courses panel active.
            panels[0].Show(dockPanel, DockState.Document);
            panels[1].Show(dockPanel, DockState.DockLeft);
            panels[4].Show(dockPanel, DockState.DockLeft);
            panels[3].Show(dockPanel, DockState.DockBottom);
            panels[2].Show(dockPanel, DockState.DockBottomAutoHide);
            panels[0].Activate();
        }
    }
}
