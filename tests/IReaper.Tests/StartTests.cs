/*
 * Covers program start and synchronization. Init tasks fetch the catalogue from the test server
 * only when it changed, and a sync reloads an edited catalogue while the course grid and outline
 * stay consistent. It also checks progress reports reaching their status strip, the grid being
 * unbound before an off-thread parse, and the first-start dialog. Core.CoreData, Settings.Default
 * and CourseDataManager are static, so the tests put the catalogue and settings back when they
 * finish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IReaper.Command;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Initializer;
using IReaper.Properties;
using IReaper.Statues;
using Xunit;

namespace IReaper.Tests
{
    public class StartTests
    {
        public StartTests()
        {
            TestEnvironment.LoadCatalogue();
        }

        [Fact]
        public void InitTasksDownloadTheCatalogueOnceAndLoadItEachTime()
        {
            TestEnvironment.StartServer();
            // Deleting the local catalogue copy forces the first run to download it.
            File.Delete(CheckInfoXMLTask.IndexPath);
            Settings.Default.RootPath = TestEnvironment.NewFolder("start");
            CourseFileDataManager.OpenRecordFile();

            InitManager first = new InitManager();
            first.RunTasks();
            // The first run reports "Modified" and the second "NotModified"; both set
            // LoadLocalCourseData.
            Assert.Equal("Modified", first.Tasks.OfType<CheckInfoXMLTask>().Single().ResultObject);
            Assert.True((bool)Core.CoreData[CoreDataType.LoadLocalCourseData]);

            // Cleared between runs so the second assert shows that the second run sets it again.
            Core.CoreData[CoreDataType.LoadLocalCourseData] = false;
            InitManager second = new InitManager();
            second.RunTasks();
            Assert.Equal("NotModified", second.Tasks.OfType<CheckInfoXMLTask>().Single().ResultObject);
            Assert.True((bool)Core.CoreData[CoreDataType.LoadLocalCourseData]);
            Assert.Equal(12, CourseDataManager.AllCourses.Count);
        }

        [Fact]
        public void SynchronizingReloadsAChangedCatalogue()
        {
            // StartServer returns the path of the catalogue it serves.
            string catalogue = TestEnvironment.StartServer();
            // Fetches the unchanged catalogue once, so the edited one counts as a change.
            new CheckInfoXMLTask { InitManager = new IStatusStripIInitBridege() }.Invoke();
            string original = File.ReadAllText(catalogue);
            // Changes one course's description and adds course 1013 with slides, which gives it a
            // PPT file.
            File.WriteAllText(catalogue, original.Replace("空间数据库数据。", "空间数据库数据（更新）。").Replace("</Courses>", "<R><newsID>1013</newsID><headline>分析机</headline><description>分析机的笔记。</description><url>courses/1013.html</url>"
                + "<a attCatID=\"speaker\" attValue=\"Ada Lovelace\" /><a attCatID=\"date\" attValue=\"2009-02-10T10:00:00\" />"
                + "<a attCatID=\"slides\" attValue=\"1\" /></R></Courses>"));
            // A write time a minute ahead makes the edited catalogue newer than the copy already
            // fetched.
            File.SetLastWriteTimeUtc(catalogue, DateTime.UtcNow.AddMinutes(1));
            Settings.Default.RootPath = TestEnvironment.NewFolder("sync");
            CourseFileDataManager.OpenRecordFile();
            CourseFileDataManager.LoadAllData();
            TestEnvironment.ResetFiles();
            // Downloads stopped before the start, one of a course the sync brings, and one finished since.
            CourseFileData stopped = TestEnvironment.Course("1009").Code, finished = TestEnvironment.Course("1008").Video;
            CourseFileDataManager.ApplyNewStorage(ref stopped.Storage);
            stopped.RunState = RunningStatue.Stopped;
            // A stopped record for course 1013, which exists only in the edited catalogue; Index
            // -1 means it has no slot yet.
            CourseFileDataStorage arriving = new CourseFileDataStorage { Index = -1, ID = "1013", Type = FileType.PPT, RunState = RunningStatue.Stopped };
            CourseFileDataManager.ApplyNewStorage(ref arriving);
            CourseFileDataManager.LoadAllData();
            // Records are dispatched before the sync, so the test can see whether the sync adds
            // stopped downloads twice.
            CourseFileDataManager.DispathStorage();
            // This video is finished after dispatching, so the sync must keep it processed and
            // keep its record.
            finished.FileName = "1008.wmv";
            Directory.CreateDirectory(finished.RootPath);
            File.WriteAllText(finished.FilePath, "video");
            CourseFileDataManager.ApplyNewStorage(ref finished.Storage);
            finished.LifetimeStatue = LifetimePosition.DownloadProcessed;
            CommandManager.GetCommand(CommandFamily.Command_RefreshTreeNode).Execute(null, null);
            CourseProcessEventHandler parsed = null;
            using (CourseOutlinePanel outline = new CourseOutlinePanel())
            using (CoursesPanel panel = new CoursesPanel())
            try
            {
                DataGridView grid = (DataGridView)panel.Controls.Find("allCourseDataGridView", true)[0];
                panel.Show();
                outline.Controls.Find("treeView", true)[0].CreateControl();
                // Selects the "Last" node of the outline as the current view.
                Core.CoreData[CoreDataType.CourseOutlineView] = ((Dictionary<string, TreeNode>)Core.CoreData[CoreDataType.CourseOutlineViewAllData])["Last"];
                // The lists the grid shows change off its thread only while it is unbound.
                object boundWhileParsing = grid.DataSource;
                // Captures the grid's DataSource each time a course is added during the sync.
                parsed = delegate { boundWhileParsing = grid.DataSource; };
                CourseXmlParser.OnCourseAdded += parsed;
                ManualResetEvent done = new ManualResetEvent(false);
                SynchorizeDataWork work = new SynchorizeDataWork();
                work.RunWorkerCompleted += delegate { done.Set(); };
                work.RunWorkerAsync(new EmptyStatusStrip());
                // The grid and the outline are filled again through their queue.
                for (int i = 0; i < 600 && !done.WaitOne(50); i++)
                {
                    Application.DoEvents();
                }
                Application.DoEvents();
                Assert.Contains("（更新）", TestEnvironment.Course("1009").Description);
                Assert.Null(boundWhileParsing);
                Assert.Contains(TestEnvironment.Course("1013"), (CourseCollection)grid.DataSource);
                CourseFileDataCollection downloads = (CourseFileDataCollection)Core.CoreData[CoreDataType.DownloadFiles];
                // The stopped download must appear only once after the sync.
                Assert.Single(downloads, f => f == stopped);
                // The new course's PPT joins the downloads, taken from the record written before
                // its course existed.
                Assert.Contains(TestEnvironment.Course("1013").PPT, downloads);
                Assert.Equal(LifetimePosition.DownloadProcessed, finished.LifetimeStatue);
                CourseFileDataManager.LoadAllData();
                Assert.Contains(CourseFileDataManager.AllStorage, s => s.ID == "1008" && s.LifetimeStatue == LifetimePosition.DownloadProcessed);
            }
            finally
            {
                // Unhooked first, so the restore below doesn't run the capture handler.
                CourseXmlParser.OnCourseAdded -= parsed;
                // Other tests count the catalogue's twelve courses.
                Core.CoreData[CoreDataType.CourseOutlineView] = null;
                Core.CoreData[CoreDataType.Courses] = null;
                // The original catalogue is written back with a later write time and loaded again,
                // and course 1013 is removed from the course lists if it is still there.
                File.WriteAllText(catalogue, original);
                File.SetLastWriteTimeUtc(catalogue, DateTime.UtcNow.AddMinutes(2));
                new CheckInfoXMLTask { InitManager = new IStatusStripIInitBridege() }.Invoke();
                Course added;
                if (CourseDataManager.AllCourses.KeydList.TryGetValue("1013", out added))
                {
                    CourseDataManager.AllCourses.Remove(added);
                    CourseDataManager.LatestCourses.Remove(added);
                }
            }
        }

        /// <summary>
        /// A status strip that records every percentage set through the interface.
        /// </summary>
        class RecordingStrip : EmptyStatusStrip, IiReaperStatusStrip
        {
            public readonly List<int> Percentages = new List<int>();
            int IiReaperStatusStrip.Percentage { set { lock (Percentages) Percentages.Add(value); } }
        }

        [Fact]
        public void ProgressAJobReportsReachesItsStrip()
        {
            RecordingStrip strip = new RecordingStrip();
            // Reads the list under the same lock as the setter, because the setter is called from
            // a thread other than the test's.
            Func<bool> shown = () => { lock (strip.Percentages) return strip.Percentages.Contains(40); };
            AsyncWork work = new AsyncWork();
            // The job waits for its progress to be shown while it still runs.
            work.DoWork += delegate { work.ReportProgress(40); SpinWait.SpinUntil(shown, 5000); };
            work.RunWorkerAsync(strip);
            // Pumps messages for up to 300 × 20 ms, 6 seconds, because the progress reaches the
            // strip through the message loop.
            for (int i = 0; i < 300 && !shown(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(shown());
        }

        [Fact]
        public void TheCourseGridIsUnboundBeforeAParseOffItsThread()
        {
            using (CoursesPanel panel = new CoursesPanel())
            {
                DataGridView grid = (DataGridView)panel.Controls.Find("allCourseDataGridView", true)[0];
                panel.Show();
                // Binding the course list first means the grid has a DataSource that the parse
                // must remove.
                Core.CoreData[CoreDataType.Courses] = CourseDataManager.AllCourses;
                object boundBeforeParsing = grid.DataSource;
                EventHandler before = delegate { boundBeforeParsing = grid.DataSource; };
                CourseXmlParser.OnBeforeCourseAdded += before;
                try
                {
                    // Parses on a worker thread while the test thread keeps pumping messages, so
                    // work posted to the UI can run.
                    Thread parse = new Thread(CourseXmlParser.LoadXml);
                    parse.Start();
                    while (!parse.Join(50))
                    {
                        Application.DoEvents();
                    }
                }
                finally
                {
                    CourseXmlParser.OnBeforeCourseAdded -= before;
                }
                Assert.Null(boundBeforeParsing);
            }
        }

        [Fact]
        public void StartUpCheckCreatesTheFolderAndSavesTheProxy()
        {
            string folder = Path.Combine(TestEnvironment.NewFolder("first-start"), "downloads");
            // The first-start dialog must create a missing download folder and save the path and
            // proxy together.
            StartUpCriticalCheck check = new StartUpCriticalCheck();
            check.Show();
            Fill(check, "textBoxPath", folder);
            ((RadioButton)check.Controls.Find("radioBtnHttp", true)[0]).Checked = true;
            Fill(check, "textBoxAddress", "localhost");
            Fill(check, "textBoxPort", "3128");
            Fill(check, "textBoxUserName", "user");
            Fill(check, "textBoxPassword", "secret");
            // AnswerMessageBoxes closes each message box the click opens and returns the texts
            // they showed.
            TestEnvironment.AnswerMessageBoxes(() => ((Button)check.Controls.Find("applyBtn", true)[0]).PerformClick());
            try
            {
                Assert.True(Directory.Exists(folder));
                Assert.Equal(folder, Settings.Default.RootPath);
                // The stored proxy choice, the URI built from host and port, and the credentials
                // joined by a colon.
                Assert.Equal(2, Settings.Default.ProxySelector);
                Assert.Equal("http://localhost:3128/", Settings.Default.ProxyURI);
                Assert.Equal("user:secret", Settings.Default.ProxyCredentials);

                check = new StartUpCriticalCheck();
                check.Show();
                // A second dialog with a port that doesn't parse must show one error, save nothing
                // and stay open.
                Fill(check, "textBoxPort", "port");
                var texts = TestEnvironment.AnswerMessageBoxes(() => ((Button)check.Controls.Find("applyBtn", true)[0]).PerformClick());
                // The parse error alone is shown; nothing is saved and the dialog stays open.
                Assert.DoesNotContain(Resources.Updated, Assert.Single(texts));
                Assert.True(check.Visible);
                check.Close();
                Assert.Equal("http://localhost:3128/", Settings.Default.ProxyURI);
            }
            finally
            {
                // Restores the test settings even when an assert fails.
                TestEnvironment.ApplySettings();
            }
        }

        /// <summary>
        /// Sets the text of the first control with that name, searching nested controls.
        /// </summary>
        static void Fill(Form form, string name, string text)
        {
            form.Controls.Find(name, true)[0].Text = text;
        }
    }
}
