using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using IReaper.Configurations;
using IReaper.Net;
using IReaper.Properties;
using Xunit;

namespace IReaper.Tests
{
    public class PreferencesTests : IDisposable
    {
        readonly Perferences dialog;
        readonly string root;

        public PreferencesTests()
        {
            TestEnvironment.LoadCatalogue();
            root = Settings.Default.RootPath;
            NetworkManager.SetConnectionLimit();
            Settings.Default.ConnectTimeout = 45000;
            Settings.Default.ProxySelector = (short)ProxySelector.None;
            // The dialog loads the stored settings.
            Settings.Default.Save();
            dialog = new Perferences();
            // Perferences hooks CheckRootPath once per process; other tests change RootPath and
            // reopen the record file themselves, so it is hooked only while these tests run.
            Settings.Default.SettingChanging -= FileMonitor.CheckRootPath;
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
            connect.Text = "30";
            Find<CheckBox>("checkBoxReadInfinite").Checked = true;
            ClickOK();

            Assert.False(dialog.Visible);
            Assert.Equal(30000, Settings.Default.ConnectTimeout);
            Assert.Equal(-1, Settings.Default.ReadTimeout);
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
            Assert.Equal("reaper:secret", Settings.Default.ProxyCredentials);
            WebProxy proxy = Assert.IsType<WebProxy>(WebRequest.DefaultWebProxy);
            Assert.Equal(new Uri("http://proxy.example:3128/"), proxy.Address);
            Assert.Equal("secret", ((NetworkCredential)proxy.Credentials).Password);
        }

        [Fact]
        public void PortThatIsNoNumberKeepsTheDialogOpen()
        {
            Find<RadioButton>("radioBtnHttp").Checked = true;
            Find<TextBox>("textBoxAddress").Text = "proxy.example";
            Find<TextBox>("textBoxPort").Text = "port";
            ClickOK();

            Assert.True(dialog.Visible);
            ErrorProvider errors = (ErrorProvider)typeof(Perferences).GetField("errorProvider1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog);
            Assert.NotEqual("", errors.GetError(Find<TextBox>("textBoxAddress")));
            Assert.Equal((short)ProxySelector.None, Settings.Default.ProxySelector);
        }

        [Fact]
        public void NewDownloadFolderIsCreatedAndTakesTheRecords()
        {
            string folder = Path.Combine(TestEnvironment.NewFolder("preferences"), "downloads");
            Find<TextBox>("textBoxPath").Text = folder;
            ClickOK();

            Assert.Equal(folder, Settings.Default.RootPath);
            Assert.True(File.Exists(Path.Combine(folder, ".record")));
        }

        [Fact]
        public void CancelLeavesTheSettings()
        {
            Find<CheckBox>("checkBoxConnectInfinite").Checked = true;
            Find<RadioButton>("radioBtnHttp").Checked = true;
            Find<Button>("btnCancel").PerformClick();

            Assert.False(dialog.Visible);
            Assert.Equal(45000, Settings.Default.ConnectTimeout);
            Assert.Equal((short)ProxySelector.None, Settings.Default.ProxySelector);
        }
    }
}
