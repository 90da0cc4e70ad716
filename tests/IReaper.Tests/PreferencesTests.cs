/*
 * Drives the Perferences dialog through its named controls and checks what OK or Cancel leaves in
 * Settings.Default, in the saved settings, in WebRequest.DefaultWebProxy and in the record file of
 * a new download folder. The constructor fixes known starting values (a 45 second connect timeout
 * and no proxy) and saves them before building the dialog. Dispose puts back the root path and the
 * proxy choice and unhooks CheckRootPath, so no state leaks into other test classes.
 */
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using IReaper.CommonGui;
using IReaper.Configurations;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Net;
using IReaper.Properties;
using Xunit;

namespace IReaper.Tests
{
    public class PreferencesTests : IDisposable
    {
        readonly Perferences dialog;
        /// <summary>
        /// The root path in force before the test, put back by Dispose.
        /// </summary>
        readonly string root;

        public PreferencesTests()
        {
            TestEnvironment.LoadCatalogue();
            root = Settings.Default.RootPath;
            NetworkManager.SetConnectionLimit();
            // 45000 milliseconds, which the dialog is expected to show as "45".
            Settings.Default.ConnectTimeout = 45000;
            Settings.Default.ProxySelector = (short)ProxySelector.None;
            // The dialog loads the stored settings.
            Settings.Default.Save();
            dialog = new Perferences();
            // Perferences hooks CheckRootPath once per process; other tests change RootPath and
            // reopen the record file themselves, so it is hooked only while these tests run.
            Settings.Default.SettingChanging -= FileMonitor.CheckRootPath;
            // Removing before adding leaves exactly one subscription, whether or not the dialog's
            // own hook is already in place.
            Settings.Default.SettingChanging += FileMonitor.CheckRootPath;
            dialog.Show();
        }

        public void Dispose()
        {
            dialog.Dispose();
            Settings.Default.RootPath = root;
            Settings.Default.ProxySelector = (short)ProxySelector.None;
            Settings.Default.SettingChanging -= FileMonitor.CheckRootPath;
        }

        T Find<T>(string name) where T : Control
        {
            // Searches nested controls and takes the first match; a missing name throws instead of
            // returning null.
            return (T)dialog.Controls.Find(name, true)[0];
        }

        void ClickOK()
        {
            Find<Button>("btnOK").PerformClick();
        }

        [Fact]
        public void TimeoutsAreShownInSecondsAndStoredInMilliseconds()
        {
            TextBox connect = Find<TextBox>("textBoxConnectTimeout");
            Assert.Equal("45", connect.Text);
            // 30 seconds typed here should be stored as 30000 milliseconds.
            connect.Text = "30";
            // Checking "infinite" for reads is stored as -1 rather than as a number of
            // milliseconds.
            Find<CheckBox>("checkBoxReadInfinite").Checked = true;
            ClickOK();

            Assert.False(dialog.Visible);
            Assert.Equal(30000, Settings.Default.ConnectTimeout);
            Assert.Equal(-1, Settings.Default.ReadTimeout);
            // A fresh Settings reloaded from disk shows that OK saved the value, not just changed
            // it in memory.
            Settings stored = new Settings();
            stored.Reload();
            Assert.Equal(30000, stored.ConnectTimeout);
        }

        [Fact]
        public void HttpProxyWithCredentialsIsStoredAndApplied()
        {
            Find<RadioButton>("radioBtnHttp").Checked = true;
            Find<TextBox>("textBoxAddress").Text = "proxy.example";
            Find<TextBox>("textBoxPort").Text = "3128";
            Find<TextBox>("textBoxUserName").Text = "reaper";
            Find<TextBox>("textBoxPassword").Text = "secret";
            ClickOK();

            Assert.Equal((short)ProxySelector.UserSpecified, Settings.Default.ProxySelector);
            // User name and password are stored together, separated by a colon.
            Assert.Equal("reaper:secret", Settings.Default.ProxyCredentials);
            // OK also applies the proxy to the process-wide default; its address is built from
            // host and port and ends with a slash.
            WebProxy proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
            Assert.Equal(new Uri("http://proxy.example:3128/"), proxy.Address);
            Assert.Equal("secret", ((NetworkCredential)proxy.Credentials).Password);
        }

        [Fact]
        public void PortThatIsNoNumberKeepsTheDialogOpen()
        {
            Find<RadioButton>("radioBtnHttp").Checked = true;
            Find<TextBox>("textBoxAddress").Text = "proxy.example";
            // A port that doesn't parse as a number must stop OK from saving anything.
            Find<TextBox>("textBoxPort").Text = "port";
            ClickOK();

            Assert.True(dialog.Visible);
            // The dialog's ErrorProvider is private, so it is read by reflection; the error is
            // expected on the address box.
            ErrorProvider errors = (ErrorProvider)typeof(Perferences).GetField("errorProvider1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
            Assert.NotEqual("", errors.GetError(Find<TextBox>("textBoxAddress")));
            Assert.Equal((short)ProxySelector.None, Settings.Default.ProxySelector);
        }

        [Fact]
        public void NewDownloadFolderIsCreatedAndTakesTheRecords()
        {
            // Sets up an old root holding a finished slides file for course 1001, and a separate
            // new folder whose record file holds only a stopped QA download of 1002.
            TestEnvironment.ResetFiles();
            Settings.Default.RootPath = TestEnvironment.NewFolder("old-root");
            CourseFileDataManager.LoadAllData();
            Course finished = TestEnvironment.Course("1001"), recorded = TestEnvironment.Course("1002");
            CourseFileData slides = finished.PPT;
            slides.FileName = "1001_slides.ppt";
            Directory.CreateDirectory(slides.RootPath);
            string oldFile = slides.FilePath;
            File.WriteAllText(oldFile, "slides");
            CourseFileDataManager.ApplyNewStorage(ref slides.Storage);
            slides.LifetimeStatue = LifetimePosition.DownloadProcessed;
            slides.RunState = RunningStatue.Finished;
            CourseFileData qa = new CourseFileData(recorded) { FileType = FileType.QA, RemotePath = recorded.QA.RemotePath };
            qa.Storage.LifetimeStatue = LifetimePosition.Downloading;
            qa.Storage.RunState = RunningStatue.Stopped;
            string folder = Path.Combine(TestEnvironment.NewFolder("preferences"), "downloads");
            Directory.CreateDirectory(folder);
            // The new folder's ".record" is written directly, so it already has records before the
            // dialog points at it.
            CourseFileDataManager.GenerateRecordFile(new[] { qa }, Path.Combine(folder, ".record"));

            Find<TextBox>("textBoxPath").Text = folder;
            // With CheckRootPath hooked, changing the path on OK switches the manager to the new
            // folder's records.
            ClickOK();
            try
            {
                Assert.Equal(folder, Settings.Default.RootPath);
                Core.CoreData[CoreDataType.SelectedCourses] = new CourseCollection(CourseCollectionType.Common) { finished };
                ButtonStatuMonitor.DataType = CoreDataType.SelectedCourses;
                // Course 1001's record lives only in the old file, so once switched it can't be
                // opened, although its file stays on disk.
                Assert.False(ButtonStatuMonitor.CanOpen);
                Assert.True(File.Exists(oldFile));
                // Course 1002's QA now carries the stopped state read from the new folder's
                // records.
                Assert.Equal(RunningStatue.Stopped, recorded.QA.RunState);
            }
            finally
            {
                // Runs even when an assert fails, so the swapped records don't reach other tests.
                TestEnvironment.ResetFiles();
            }
        }

        [Fact]
        public void CancelLeavesTheSettings()
        {
            Find<CheckBox>("checkBoxConnectInfinite").Checked = true;
            Find<RadioButton>("radioBtnHttp").Checked = true;
            // Cancel must discard both the infinite connect timeout and the proxy choice that were
            // set in the dialog.
            Find<Button>("btnCancel").PerformClick();

            Assert.False(dialog.Visible);
            Assert.Equal(45000, Settings.Default.ConnectTimeout);
            Assert.Equal((short)ProxySelector.None, Settings.Default.ProxySelector);
        }
    }
}
