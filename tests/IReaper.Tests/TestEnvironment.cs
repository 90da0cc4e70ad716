using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO.Compression;
using IReaper.CourseData;
using IReaper.Initializer;
using IReaper.Properties;
using Xunit;
using Timer = System.Windows.Forms.Timer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IReaper.Tests
{
    /// <summary>
    /// Points the program's data folder, settings and download root into a temporary folder, and
    /// loads the stand-in catalogue once, as the start does.
    /// </summary>
    static class TestEnvironment
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "ireaper-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        public static readonly string CatalogueFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.xml");
        public static readonly string ServerPrefix = "http://localhost:" + FreePort() + "/";
        static bool catalogueLoaded;
        static CatalogueServer.CatalogueServer server;

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Settings.Default.RootPath = NewFolder("downloads");
            ApplySettings();
            // The record file opens at the first use of its manager; later roots are reopened by hand.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(IReaper.FileData.CourseFileDataManager).TypeHandle);
        }

        /// <summary>
        /// Points the settings at the stand-in again (a dialog that saves and reloads the settings
        /// puts back what the store holds).
        /// </summary>
        public static void ApplySettings()
        {
            Settings.Default.PathBase = ServerPrefix;
            Settings.Default.Microsoft = ServerPrefix;
            Settings.Default.DownloadBaseUrl = ServerPrefix + "download";
            Settings.Default.ProxySelector = 0;
        }

        /// <summary>
        /// Runs an action that may show message boxes, answers each with its first button (Yes or
        /// OK), and returns their texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.GetType().Name != "MessageBoxForm" || !form.Visible) continue;
                    FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(field != null ? (string)field.GetValue(form) : form.Text);
                    form.Controls.OfType<Button>().OrderBy(b => b.Left).First().PerformClick();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return texts;
        }

        static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts the stand-in catalogue server once, on ServerPrefix, serving a copy of the
        /// catalogue (returned, so a test may change it) and the materials in MaterialsFolder.
        /// </summary>
        public static string StartServer()
        {
            string catalogue = Path.Combine(Root, "server", "catalogue.xml");
            if (server == null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(catalogue));
                File.Copy(CatalogueFile, catalogue, true);
                server = new CatalogueServer.CatalogueServer(ServerPrefix, catalogue, MaterialsFolder);
                server.Start();
            }
            return catalogue;
        }

        public static string MaterialsFolder
        {
            get { return Path.Combine(Root, "server", "materials"); }
        }

        public static string NewFolder(string name)
        {
            string path = Path.Combine(Root, name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Unpacks the stand-in's index.zip (the catalogue XML and its search index) into the data
        /// folder and parses it.
        /// </summary>
        public static void LoadCatalogue()
        {
            if (catalogueLoaded) return;
            Directory.CreateDirectory(AbstractInitTask.AppDataFolder);
            byte[] zip = CatalogueServer.IndexPackage.Build(CatalogueServer.Catalogue.Load(CatalogueFile));
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip)))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    entry.ExtractToFile(Path.Combine(AbstractInitTask.AppDataFolder, entry.Name), true);
                }
            }
            CourseXmlParser.LoadXml();
            catalogueLoaded = true;
        }

        /// <summary>
        /// Puts every file of the catalogue back to its created state, unnamed and unplaced, for
        /// tests that download or convert files other tests have touched.
        /// </summary>
        public static void ResetFiles()
        {
            LoadCatalogue();
            foreach (Course course in CourseDataManager.AllCourses)
            {
                foreach (IReaper.FileData.CourseFileData file in new[] { course.PPT, course.Video, course.Code, course.QA, course.MP3, course.MP4, course.WMV })
                {
                    if (file == null) continue;
                    IReaper.FileData.CourseFileData reset = file;
                    IReaper.FileData.CourseFileDataManager.InitFileData(ref reset);
                    reset.Storage.RootPath = "";
                }
            }
        }

        public static Course Course(string id)
        {
            LoadCatalogue();
            return CourseDataManager.AllCourses.KeydList[id];
        }
    }
}
