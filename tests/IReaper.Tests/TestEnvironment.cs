using System;
using System.IO;
using System.IO.Compression;
using IReaper.CourseData;
using IReaper.Initializer;
using IReaper.Properties;
using Xunit;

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
        static bool catalogueLoaded;

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Settings.Default.RootPath = NewFolder("downloads");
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

        public static Course Course(string id)
        {
            LoadCatalogue();
            return CourseDataManager.AllCourses.KeydList[id];
        }
    }
}
