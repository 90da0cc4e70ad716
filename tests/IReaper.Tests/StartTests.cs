using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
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
            File.Delete(CheckInfoXMLTask.IndexPath);
            Settings.Default.RootPath = TestEnvironment.NewFolder("start");
            CourseFileDataManager.OpenRecordFile();

            InitManager first = new InitManager();
            first.RunTasks();
            Assert.Equal("Modified", first.Tasks.OfType<CheckInfoXMLTask>().Single().ResultObject);
            Assert.True((bool)Core.CoreData[CoreDataType.LoadLocalCourseData]);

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
            string catalogue = TestEnvironment.StartServer();
            new CheckInfoXMLTask { InitManager = new IStatusStripIInitBridege() }.Invoke();
            File.WriteAllText(catalogue, File.ReadAllText(catalogue).Replace("空间数据库数据。", "空间数据库数据（更新）。"));
            File.SetLastWriteTimeUtc(catalogue, DateTime.UtcNow.AddMinutes(1));

            bool refreshed = false;
            PropertyChangedEventHandler views = delegate(object sender, PropertyChangedEventArgs e) { refreshed |= e.PropertyName == "CourseOutlineView"; };
            Core.CoreData.PropertyChanged += views;
            ManualResetEvent done = new ManualResetEvent(false);
            SynchorizeDataWork work = new SynchorizeDataWork();
            work.RunWorkerCompleted += delegate { done.Set(); };
            work.RunWorkerAsync(new EmptyStatusStrip());
            // The outline's tree, if a test made one on this thread, is rebuilt through its queue.
            for (int i = 0; i < 600 && !done.WaitOne(50); i++)
            {
                Application.DoEvents();
            }
            Core.CoreData.PropertyChanged -= views;
            Assert.Contains("（更新）", TestEnvironment.Course("1009").Description);
            Assert.True(refreshed);
        }

        [Fact]
        public void StartUpCheckCreatesTheFolderAndSavesTheProxy()
        {
            string folder = Path.Combine(TestEnvironment.NewFolder("first-start"), "downloads");
            StartUpCriticalCheck check = new StartUpCriticalCheck();
            check.Show();
            Fill(check, "textBoxPath", folder);
            ((RadioButton)check.Controls.Find("radioBtnHttp", true)[0]).Checked = true;
            Fill(check, "textBoxAddress", "localhost");
            Fill(check, "textBoxPort", "3128");
            Fill(check, "textBoxUserName", "user");
            Fill(check, "textBoxPassword", "secret");
            TestEnvironment.AnswerMessageBoxes(() => ((Button)check.Controls.Find("applyBtn", true)[0]).PerformClick());
            try
            {
                Assert.True(Directory.Exists(folder));
                Assert.Equal(folder, Settings.Default.RootPath);
                Assert.Equal(2, Settings.Default.ProxySelector);
                Assert.Equal("http://localhost:3128/", Settings.Default.ProxyURI);
                Assert.Equal("user:secret", Settings.Default.ProxyCredentials);

                check = new StartUpCriticalCheck();
                check.Show();
                Fill(check, "textBoxPort", "port");
                var texts = TestEnvironment.AnswerMessageBoxes(() => ((Button)check.Controls.Find("applyBtn", true)[0]).PerformClick());
                Assert.Equal(2, texts.Count);
                Assert.Equal(Resources.Updated, texts[1]);
                Assert.Equal("http://localhost:3128/", Settings.Default.ProxyURI);
            }
            finally
            {
                TestEnvironment.ApplySettings();
            }
        }

        static void Fill(Form form, string name, string text)
        {
            form.Controls.Find(name, true)[0].Text = text;
        }
    }
}
