#region Summary
/****
 * configuration form
 * */
#endregion
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IReaper.Net;
using IReaper.PathManager;
using IReaper.Properties;

namespace IReaper.Configurations
{
    /// <summary>
    /// Preferences dialog. Edits go to a private Settings copy, and Settings.Default is written and
    /// saved only when the dialog closes with OK.
    /// </summary>
    public class Perferences : Form
    {
        /// <summary>
        /// Runs once, before the first Perferences is created or any static member is used, so
        /// every dialog instance shares one SettingChanging subscription on Settings.Default.
        /// </summary>
        static Perferences()
        {
            // Hooked once per type, on Settings.Default only, so CheckRootPath sees the
            // assignments CopySettings makes on OK, RootPath included, and not edits to the
            // private copy.
            Properties.Settings.Default.SettingChanging += FileMonitor.CheckRootPath;
        }

        /// <summary>
        /// The private copy that every Load method reads from and every Validating handler writes
        /// to; OnClosed copies it into Settings.Default only on OK.
        /// </summary>
        Properties.Settings currentSettings;
        /// <summary>
        /// InitializeComponent has to run first so the controls exist; values are put into them
        /// later, in OnLoad, not here.
        /// </summary>
        public Perferences()
        {
            InitializeComponent();
            // A separate instance reloaded from the store takes every edit, so Cancel or closing
            // the window leaves Settings.Default untouched.
            currentSettings = new Properties.Settings();
            currentSettings.Reload();
        }

        /// <summary>
        /// Wired to btnOK.Click. A cancelled validation keeps the dialog open, with the message
        /// shown beside the control that errorProvider1 marked.
        /// </summary>
        private void OK(object sender, EventArgs e)
        {
            // If any Validating handler sets e.Cancel, ValidateChildren returns false and the dialog
            // stays open. It runs every group's Validating (Mono's Validate() runs none and returns
            // true); the OK button's own Validating runs ValidateGeneral.
            if (this.ValidateChildren(ValidationConstraints.None))
            {
                // OnClosed decides whether to commit by reading DialogResult, so it has to be OK
                // before Close is called.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void Cancel(object sender, EventArgs e)
        {
            // With Cancel, OnClosed skips the copy, so everything the Validating handlers wrote
            // into currentSettings is dropped with the instance. btnCancel is also the form's
            // CancelButton, so Escape ends up here.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event before the controls are filled from
            // currentSettings.
            base.OnLoad(e);
            // Runs after InitializeComponent. Setting Checked here raises infiniteChanged and
            // HttpChecked, so text box and panel enablement follow the loaded values.
            LoadConnections();
            LoadProxy();
            LoadGeneral();
            LoadBrowser();

            LoadPath();
        }

        protected override void OnClosed(EventArgs e)
        {
            // Any result other than OK, including Cancel and Escape, commits nothing.
            if (DialogResult == DialogResult.OK)
            {
                // Copy first, then save. A setting missing from CopySettings is never saved.
                string root = Settings.Default.RootPath;
                // Each assignment in CopySettings raises SettingChanging on Settings.Default, so
                // the static handler sees the new RootPath before Save runs.
                CopySettings(currentSettings, Settings.Default);
                Settings.Default.Save();
                // root was captured before the copy, so a change such as C:\A to C:\B is detected
                // here. Selecting the same folder again does not reload.
                if (root != Settings.Default.RootPath)
                {
                    // Runs only after the new RootPath has been assigned and saved.
                    FileMonitor.ReloadRecords();
                }
            }
            base.OnClosed(e);
        }
        /// <summary>
        /// Settings this dialog does not edit, such as the RSS ones, are copied as reloaded from
        /// the store, so unsaved changes made to Settings.Default elsewhere are overwritten.
        /// </summary>
        private static void CopySettings(Settings src, Settings des)
        {
            // Only these sixteen properties are copied. Each one that this dialog edits must also
            // be set by a Validating handler, or the value that was reloaded from the store is
            // written back unchanged.
            des.MaxThread = src.MaxThread;
            des.ProxyCredentials = src.ProxyCredentials;
            des.ProxyURI = src.ProxyURI;
            des.ProxySelector = src.ProxySelector;
            des.ConnectTimeout = src.ConnectTimeout;
            des.ReadTimeout = src.ReadTimeout;
            des.Retry = src.Retry;
            des.RetryInterval = src.RetryInterval;
            des.AutoUnzip = src.AutoUnzip;
            des.RootPath = src.RootPath;
            des.UseInternalWebBrowser = src.UseInternalWebBrowser;
            des.RemindAllNewCourse = src.RemindAllNewCourse;
            des.AutoRSSUpdate = src.AutoRSSUpdate;
            des.RssUpdateInterval = src.RssUpdateInterval;
            des.RemoveItemsOlderThan = src.RemoveItemsOlderThan;
            des.PathPolicy = src.PathPolicy;
        }

        private void LoadConnections()
        {
            // Timeout.Infinite means no timeout. Stored values are milliseconds and shown as whole
            // seconds, so 30000 shows "30" and 1500 shows "1".
            if (currentSettings.ConnectTimeout == Timeout.Infinite)
            {
                textBoxConnectTimeout.Text = "";
                textBoxConnectTimeout.Enabled = false;
                checkBoxConnectInfinite.Checked = true;
            }
            else
            {
                checkBoxConnectInfinite.Checked = false;
                textBoxConnectTimeout.Enabled = true;
                // Because of the integer division, opening the dialog and pressing OK turns a
                // stored 1500 into 1000: the box shows 1, and ValidateTimeout multiplies that by
                // 1000.
                textBoxConnectTimeout.Text = (currentSettings.ConnectTimeout / 1000).ToString();
            }
            if (currentSettings.ReadTimeout == Timeout.Infinite)
            {
                textBoxReadTimeout.Text = "";
                textBoxReadTimeout.Enabled = false;
                checkBoxReadInfinite.Checked = true;

            }
            else
            {
                checkBoxReadInfinite.Checked = false;
                textBoxReadTimeout.Enabled = true;
                textBoxReadTimeout.Text = (currentSettings.ReadTimeout / 1000).ToString();
            }
        }

        private void LoadProxy()
        {
            // ProxySelector is stored as a short. A value outside the three cases leaves the
            // designer default, IE, checked.
            switch ((ProxySelector)currentSettings.ProxySelector)
            {
                case ProxySelector.IE:
                    radioBtnIE.Checked = true;
                    break;
                case ProxySelector.None:
                    radioBtnDirect.Checked = true;
                    break;
                case ProxySelector.UserSpecified:
                    radioBtnHttp.Checked = true;
                    break;
            }
            // Read before the URI is parsed, so an unparsable URI also hides any stored
            // credentials.
            string proxyURI = currentSettings.ProxyURI;
            string proxyCredentials = currentSettings.ProxyCredentials;
            Uri uri;
            // TryCreate leaves uri null for an empty or malformed value, and then address, port
            // and credentials stay blank.
            Uri.TryCreate(proxyURI, UriKind.Absolute, out uri);
            if (uri == null)
                return;
            textBoxAddress.Text = uri.Host;
            textBoxPort.Text = uri.Port.ToString();
            if (proxyCredentials != null)
            {
                // Credentials are kept as "user:password". A colon inside either part gives more
                // than two pieces, and both fields stay blank.
                string[] s = proxyCredentials.Split(':');
                // Zero or one colon never fills the fields; "user:" splits into "user" and an
                // empty password, which is exactly what validateHttpProxy writes for a name with
                // no password.
                if (s.Length == 2)
                {
                    textBoxUserName.Text = s[0];
                    textBoxPassword.Text = s[1];
                }
            }
        }

        /// <summary>
        /// Each property is written straight into its control, and NumericUpDown.Value throws
        /// ArgumentOutOfRangeException outside Minimum..Maximum. So stored MaxThread must lie in
        /// 1..9 and Retry in 1..99.
        /// </summary>
        private void LoadGeneral()
        {
            //Thread
            numericMaxThread.Value = currentSettings.MaxThread;
            //Retry
            numericRetry.Value = currentSettings.Retry;
            //Retry interval
            textBoxRetryInterval.Text = currentSettings.RetryInterval.ToString();
            //Path
            textBoxPath.Text = currentSettings.RootPath;
            //Decompress
            checkBoxAutoDecompress.Checked = currentSettings.AutoUnzip;
        }

        private void LoadBrowser()
        {
            // The two assignments always leave exactly one browser button checked, so
            // ValidateBrowser's warning cannot come from the loaded state.
            radioButtonUseInternalBrowser.Checked = currentSettings.UseInternalWebBrowser;
            radioButtonUseExternalBrowser.Checked = !currentSettings.UseInternalWebBrowser;
        }

        private void LoadPath()
        {
            // The int is cast back without a range check, so PathPolicyControl receives whatever
            // number was stored.
            pathPolicyControl1.Policy = (PathPolicyType)currentSettings.PathPolicy;
        }

        #region Connection
        /// <summary>
        /// Check if the control are checked
        /// </summary>
        private void infiniteChanged(object sender, EventArgs e)
        {
            // Setting Checked in LoadConnections raises this too, which only writes Timeout.Infinite
            // again. Unchecking keeps the old value until ValidateTimeout parses the text box.
            if (sender == checkBoxConnectInfinite)
            {
                // The text box is disabled while infinite is checked, so its stale text is
                // ignored; ValidateTimeout checks the box before parsing.
                textBoxConnectTimeout.Enabled = !checkBoxConnectInfinite.Checked;
                if (checkBoxConnectInfinite.Checked)
                {
                    currentSettings.ConnectTimeout = Timeout.Infinite;
                }
            }
            else if (sender == checkBoxReadInfinite)
            {
                textBoxReadTimeout.Enabled = !checkBoxReadInfinite.Checked;
                if (checkBoxReadInfinite.Checked)
                {
                    currentSettings.ReadTimeout = Timeout.Infinite;
                }
            }
        }

        /// <summary>
        /// Wired only to radioBtnHttp.CheckedChanged, which fires on both check and uncheck, so
        /// picking IE or Direct disables the panel again.
        /// </summary>
        private void HttpChecked(object sender, EventArgs e)
        {
            panelProxySettings.Enabled = radioBtnHttp.Checked;
        }

        /// <summary>
        /// Runs when focus leaves groupBoxProxy. Its radio buttons, panel and text boxes have
        /// CausesValidation off, so moving between them inside the group does not run it.
        /// </summary>
        private void validateHttpProxy(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Direct and IE store only the selector, leaving ProxyURI and ProxyCredentials as they
            // were, so switching back to HTTP still loads the earlier address.
            if (radioBtnDirect.Checked)
            {
                currentSettings.ProxySelector = (short)ProxySelector.None;
            }
            else if (radioBtnHttp.Checked)
            {
                Uri u = null;
                try
                {
                    u = new Uri("http://" + textBoxAddress.Text + ":" + int.Parse(textBoxPort.Text));
                }
                catch (Exception ex)
                {
                    // The message goes on textBoxAddress even when the port caused the failure.
                    errorProvider1.SetError(textBoxAddress, ex.Message);
                    e.Cancel = true;
                    return;
                }
                try
                {
                    // Credentials are overwritten only when a name or password is typed. Clearing
                    // both keeps the stored pair.
                    if (textBoxPassword.Text.Length != 0 || textBoxUserName.Text.Length != 0)
                    {
                        // Name user and an empty password are stored as "user:".
                        currentSettings.ProxyCredentials = textBoxUserName.Text + ":" + textBoxPassword.Text;
                    }
                    currentSettings.ProxyURI = u.ToString();
                    currentSettings.ProxySelector = (short)ProxySelector.UserSpecified;
                }
                catch (Exception ex)
                {
                    errorProvider1.SetError(textBoxUserName, ex.Message);
                    e.Cancel = true;
                }
            }
            else if (radioBtnIE.Checked)
            {
                // IE is the designer default and the fallback in LoadProxy for a stored value
                // outside the three cases.
                currentSettings.ProxySelector = (short)ProxySelector.IE;
            }
            else
            {
                // Reached only when none of the three radio buttons is checked.
                e.Cancel = true;
                errorProvider1.SetError(groupBoxProxy, Resources.NoProxyError);
            }
        }
        /// <summary>
        /// Attached to groupBoxTimeout.Validating. The infinite flags are rechecked here rather
        /// than trusting infiniteChanged, since unchecking never writes a value.
        /// </summary>
        private void ValidateTimeout(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (checkBoxConnectInfinite.Checked)
                currentSettings.ConnectTimeout = Timeout.Infinite;
            else
            {
                try
                {
                    // Entered seconds become milliseconds, so 30 is stored as 30000. Empty or
                    // non-numeric text throws and cancels.
                    currentSettings.ConnectTimeout = int.Parse(textBoxConnectTimeout.Text) * 1000;
                }
                catch (Exception ex)
                {
                    // The error icon goes on the group box rather than on either text box, so both
                    // timeouts share one message.
                    errorProvider1.SetError(groupBoxTimeout, ex.Message);
                    e.Cancel = true;
                    // A bad connect value stops here, so the read timeout is not stored on this
                    // pass.
                    return;
                }
            }
            // Reached only when the connect timeout was stored or infinite, so a read error never
            // hides a connect error.
            if (checkBoxReadInfinite.Checked)
                currentSettings.ReadTimeout = Timeout.Infinite;
            else
            {
                try
                {
                    currentSettings.ReadTimeout = int.Parse(textBoxReadTimeout.Text) * 1000;
                }
                catch (Exception ex)
                {
                    errorProvider1.SetError(groupBoxTimeout, ex.Message);
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region General
        /// <summary>
        /// Attached to both groupBoxDownloadManager.Validating and btnOK.Validating, so one OK can
        /// run it twice. Each run writes the same values, so the repeat does no harm.
        /// </summary>
        private void ValidateGeneral(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // textBoxPath is read-only, so RootPath changes only through SelectFolder.
            currentSettings.RootPath = textBoxPath.Text;
            // The cast cannot fail, because the designer limits numericMaxThread to 1..9.
            currentSettings.MaxThread = (int)numericMaxThread.Value;
            currentSettings.AutoUnzip = checkBoxAutoDecompress.Checked;
            try
            {
                // numericRetry is limited to 1..99, so the value fits a uint.
                currentSettings.Retry = (uint)numericRetry.Value;
            }
            catch (Exception ex)
            {
                errorProvider1.SetError(numericRetry, ex.Message);
                e.Cancel = true;
                return;
            }
            try
            {
                // Stored as typed, with no seconds-to-milliseconds conversion as the timeouts
                // have.
                currentSettings.RetryInterval = int.Parse(textBoxRetryInterval.Text);
            }
            catch (Exception ex)
            {
                errorProvider1.SetError(textBoxRetryInterval, ex.Message);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Cancelling the folder browser leaves the path unchanged. A new path reaches
        /// currentSettings only when ValidateGeneral runs next, on leaving the group or pressing
        /// OK.
        /// </summary>
        private void SelectFolder(object sender, EventArgs e)
        {
            if (DialogResult.OK == folderBrowserDialog1.ShowDialog())
            {
                textBoxPath.Text = folderBrowserDialog1.SelectedPath;
            }
        }
        #endregion

        #region Browser
        private void ValidateBrowser(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Both values are read before the check, so the stored flag matches the internal
            // button whether or not validation is cancelled.
            bool internalOne = radioButtonUseInternalBrowser.Checked;
            bool externalOne = radioButtonUseExternalBrowser.Checked;
            // Both unchecked is the case that reaches this warning. The value below is still
            // stored even when validation is cancelled.
            if (internalOne == externalOne)
            {
                MessageBox.Show(Resources.SetBrowserWarning);
                e.Cancel = true;
            }
            currentSettings.UseInternalWebBrowser = internalOne;
        }
        #endregion

        #region Path
        /// <summary>
        /// Attached to tabPagePathPolicy.Validating and never cancels, so every policy the control
        /// offers is accepted.
        /// </summary>
        private void ValidatePathPolicy(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stored as int and cast back to PathPolicyType in LoadPath.
            currentSettings.PathPolicy = (int)pathPolicyControl1.Policy;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Created and wired in InitializeComponent. Validating handlers hang on groupBoxProxy,
        /// groupBoxTimeout, groupBoxDownloadManager, tabPageBrowser, tabPagePathPolicy and btnOK;
        /// Click handlers hang on btnOK, btnCancel and folderControlBtn.
        /// </summary>
        private Panel panel1;
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// Created with the components container and given this form as its ContainerControl. The
        /// validators call SetError on it to mark the failing control or group.
        /// </summary>
        private ErrorProvider errorProvider1;
        private FolderBrowserDialog folderBrowserDialog1;
        private TabControl tabControlPerference;
        private TabPage tabPageGeneral;
        private GroupBox groupBoxDownloadManager;
        /// <summary>
        /// Limited to 1..99 with a default of 1 in InitializeComponent, which the uint cast in
        /// ValidateGeneral depends on.
        /// </summary>
        private NumericUpDown numericRetry;
        /// <summary>
        /// Limited to 1..9 with a default of 1. LoadGeneral replaces the default with the stored
        /// MaxThread.
        /// </summary>
        private NumericUpDown numericMaxThread;
        private CheckBox checkBoxAutoDecompress;
        private Label label10;
        private TextBox textBoxRetryInterval;
        private Label label9;
        private Button folderControlBtn;
        private Label label2;
        private Label label5;
        /// <summary>
        /// Read-only, so only SelectFolder changes its text.
        /// </summary>
        private TextBox textBoxPath;
        private GroupBox groupBoxTimeout;
        private CheckBox checkBoxReadInfinite;
        private CheckBox checkBoxConnectInfinite;
        private Label label8;
        private Label label4;
        private TextBox textBoxReadTimeout;
        private TextBox textBoxConnectTimeout;
        private TabPage tabPageProxy;
        private GroupBox groupBoxProxy;
        private Panel panelProxySettings;
        private TextBox textBoxPassword;
        private TextBox textBoxUserName;
        private TextBox textBoxPort;
        private TextBox textBoxAddress;
        private Label label1;
        private Label label3;
        private Label label6;
        private Label label7;
        private RadioButton radioBtnIE;
        private RadioButton radioBtnHttp;
        private RadioButton radioBtnDirect;
        private TabPage tabPageBrowser;
        private RadioButton radioButtonUseExternalBrowser;
        private RadioButton radioButtonUseInternalBrowser;
        private TabPage tabPagePathPolicy;
        private PathPolicyControl pathPolicyControl1;
        /// <summary>
        /// Read-only text on the path policy tab; no handler reads it or writes to it.
        /// </summary>
        private TextBox textBox1;
        private Label label15;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // components holds errorProvider1, which was constructed with it, so disposing the
            // container disposes the provider too. It stays null only if InitializeComponent never
            // ran.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            // The base Form disposal also disposes the child controls added through Controls.Add.
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Perferences));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabPagePathPolicy = new System.Windows.Forms.TabPage();
            this.label15 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pathPolicyControl1 = new IReaper.Configurations.PathPolicyControl();
            this.tabPageBrowser = new System.Windows.Forms.TabPage();
            this.radioButtonUseInternalBrowser = new System.Windows.Forms.RadioButton();
            this.radioButtonUseExternalBrowser = new System.Windows.Forms.RadioButton();
            this.tabPageProxy = new System.Windows.Forms.TabPage();
            this.groupBoxProxy = new System.Windows.Forms.GroupBox();
            this.radioBtnDirect = new System.Windows.Forms.RadioButton();
            this.radioBtnHttp = new System.Windows.Forms.RadioButton();
            this.radioBtnIE = new System.Windows.Forms.RadioButton();
            this.panelProxySettings = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.groupBoxTimeout = new System.Windows.Forms.GroupBox();
            this.textBoxConnectTimeout = new System.Windows.Forms.TextBox();
            this.textBoxReadTimeout = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxConnectInfinite = new System.Windows.Forms.CheckBox();
            this.checkBoxReadInfinite = new System.Windows.Forms.CheckBox();
            this.groupBoxDownloadManager = new System.Windows.Forms.GroupBox();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.folderControlBtn = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxRetryInterval = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBoxAutoDecompress = new System.Windows.Forms.CheckBox();
            this.numericMaxThread = new System.Windows.Forms.NumericUpDown();
            this.numericRetry = new System.Windows.Forms.NumericUpDown();
            this.tabControlPerference = new System.Windows.Forms.TabControl();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.tabPagePathPolicy.SuspendLayout();
            this.tabPageBrowser.SuspendLayout();
            this.tabPageProxy.SuspendLayout();
            this.groupBoxProxy.SuspendLayout();
            this.panelProxySettings.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxTimeout.SuspendLayout();
            this.groupBoxDownloadManager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxThread)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRetry)).BeginInit();
            this.tabControlPerference.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panel1, "panel1");
            this.errorProvider1.SetIconAlignment(this.panel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panel1.IconAlignment"))));
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.errorProvider1.SetIconAlignment(this.btnCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnCancel.IconAlignment"))));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.Cancel);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.errorProvider1.SetIconAlignment(this.btnOK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("btnOK.IconAlignment"))));
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.OK);
            this.btnOK.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateGeneral);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // tabPagePathPolicy
            // 
            this.tabPagePathPolicy.Controls.Add(this.pathPolicyControl1);
            this.tabPagePathPolicy.Controls.Add(this.textBox1);
            this.tabPagePathPolicy.Controls.Add(this.label15);
            resources.ApplyResources(this.tabPagePathPolicy, "tabPagePathPolicy");
            this.tabPagePathPolicy.Name = "tabPagePathPolicy";
            this.tabPagePathPolicy.UseVisualStyleBackColor = true;
            this.tabPagePathPolicy.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatePathPolicy);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // pathPolicyControl1
            // 
            resources.ApplyResources(this.pathPolicyControl1, "pathPolicyControl1");
            this.pathPolicyControl1.Name = "pathPolicyControl1";
            this.pathPolicyControl1.Policy = IReaper.PathManager.PathPolicyType.Classify;
            // 
            // tabPageBrowser
            // 
            this.tabPageBrowser.Controls.Add(this.radioButtonUseExternalBrowser);
            this.tabPageBrowser.Controls.Add(this.radioButtonUseInternalBrowser);
            // No icon alignment is set on the tab pages: Mono's ErrorProvider puts its icon window into
            // the control's parent, and a TabControl takes only TabPages (ArgumentException).
            resources.ApplyResources(this.tabPageBrowser, "tabPageBrowser");
            this.tabPageBrowser.Name = "tabPageBrowser";
            this.tabPageBrowser.UseVisualStyleBackColor = true;
            this.tabPageBrowser.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateBrowser);
            // 
            // radioButtonUseInternalBrowser
            // 
            resources.ApplyResources(this.radioButtonUseInternalBrowser, "radioButtonUseInternalBrowser");
            this.errorProvider1.SetIconAlignment(this.radioButtonUseInternalBrowser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButtonUseInternalBrowser.IconAlignment"))));
            this.radioButtonUseInternalBrowser.Name = "radioButtonUseInternalBrowser";
            this.radioButtonUseInternalBrowser.TabStop = true;
            this.radioButtonUseInternalBrowser.UseVisualStyleBackColor = true;
            // 
            // radioButtonUseExternalBrowser
            // 
            resources.ApplyResources(this.radioButtonUseExternalBrowser, "radioButtonUseExternalBrowser");
            this.errorProvider1.SetIconAlignment(this.radioButtonUseExternalBrowser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioButtonUseExternalBrowser.IconAlignment"))));
            this.radioButtonUseExternalBrowser.Name = "radioButtonUseExternalBrowser";
            this.radioButtonUseExternalBrowser.TabStop = true;
            this.radioButtonUseExternalBrowser.UseVisualStyleBackColor = true;
            // 
            // tabPageProxy
            // 
            this.tabPageProxy.Controls.Add(this.groupBoxProxy);
            resources.ApplyResources(this.tabPageProxy, "tabPageProxy");
            this.tabPageProxy.Name = "tabPageProxy";
            this.tabPageProxy.UseVisualStyleBackColor = true;
            // 
            // groupBoxProxy
            // 
            this.groupBoxProxy.Controls.Add(this.panelProxySettings);
            this.groupBoxProxy.Controls.Add(this.radioBtnIE);
            this.groupBoxProxy.Controls.Add(this.radioBtnHttp);
            this.groupBoxProxy.Controls.Add(this.radioBtnDirect);
            resources.ApplyResources(this.groupBoxProxy, "groupBoxProxy");
            this.errorProvider1.SetIconAlignment(this.groupBoxProxy, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBoxProxy.IconAlignment"))));
            this.groupBoxProxy.Name = "groupBoxProxy";
            this.groupBoxProxy.TabStop = false;
            this.groupBoxProxy.Validating += new System.ComponentModel.CancelEventHandler(this.validateHttpProxy);
            // 
            // radioBtnDirect
            // 
            resources.ApplyResources(this.radioBtnDirect, "radioBtnDirect");
            this.radioBtnDirect.CausesValidation = false;
            this.errorProvider1.SetIconAlignment(this.radioBtnDirect, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioBtnDirect.IconAlignment"))));
            this.radioBtnDirect.Name = "radioBtnDirect";
            this.radioBtnDirect.UseVisualStyleBackColor = true;
            // 
            // radioBtnHttp
            // 
            resources.ApplyResources(this.radioBtnHttp, "radioBtnHttp");
            this.radioBtnHttp.CausesValidation = false;
            this.errorProvider1.SetIconAlignment(this.radioBtnHttp, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioBtnHttp.IconAlignment"))));
            this.radioBtnHttp.Name = "radioBtnHttp";
            this.radioBtnHttp.UseVisualStyleBackColor = true;
            this.radioBtnHttp.CheckedChanged += new System.EventHandler(this.HttpChecked);
            // 
            // radioBtnIE
            // 
            resources.ApplyResources(this.radioBtnIE, "radioBtnIE");
            this.radioBtnIE.CausesValidation = false;
            this.radioBtnIE.Checked = true;
            this.errorProvider1.SetIconAlignment(this.radioBtnIE, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("radioBtnIE.IconAlignment"))));
            this.radioBtnIE.Name = "radioBtnIE";
            this.radioBtnIE.TabStop = true;
            this.radioBtnIE.UseVisualStyleBackColor = true;
            // 
            // panelProxySettings
            // 
            this.panelProxySettings.BackColor = System.Drawing.Color.LemonChiffon;
            this.panelProxySettings.CausesValidation = false;
            this.panelProxySettings.Controls.Add(this.textBoxPassword);
            this.panelProxySettings.Controls.Add(this.textBoxUserName);
            this.panelProxySettings.Controls.Add(this.textBoxPort);
            this.panelProxySettings.Controls.Add(this.textBoxAddress);
            this.panelProxySettings.Controls.Add(this.label1);
            this.panelProxySettings.Controls.Add(this.label3);
            this.panelProxySettings.Controls.Add(this.label6);
            this.panelProxySettings.Controls.Add(this.label7);
            resources.ApplyResources(this.panelProxySettings, "panelProxySettings");
            this.errorProvider1.SetIconAlignment(this.panelProxySettings, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("panelProxySettings.IconAlignment"))));
            this.panelProxySettings.Name = "panelProxySettings";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.errorProvider1.SetIconAlignment(this.label7, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label7.IconAlignment"))));
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.errorProvider1.SetIconAlignment(this.label6, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label6.IconAlignment"))));
            this.label6.Name = "label6";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.errorProvider1.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
            this.label3.Name = "label3";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.errorProvider1.SetIconAlignment(this.label1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label1.IconAlignment"))));
            this.label1.Name = "label1";
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.CausesValidation = false;
            this.errorProvider1.SetIconAlignment(this.textBoxAddress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxAddress.IconAlignment"))));
            resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
            this.textBoxAddress.Name = "textBoxAddress";
            // 
            // textBoxPort
            // 
            this.textBoxPort.CausesValidation = false;
            this.errorProvider1.SetIconAlignment(this.textBoxPort, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxPort.IconAlignment"))));
            resources.ApplyResources(this.textBoxPort, "textBoxPort");
            this.textBoxPort.Name = "textBoxPort";
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.CausesValidation = false;
            this.errorProvider1.SetIconAlignment(this.textBoxUserName, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxUserName.IconAlignment"))));
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.CausesValidation = false;
            this.errorProvider1.SetIconAlignment(this.textBoxPassword, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxPassword.IconAlignment"))));
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.groupBoxDownloadManager);
            this.tabPageGeneral.Controls.Add(this.groupBoxTimeout);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // groupBoxTimeout
            // 
            this.groupBoxTimeout.Controls.Add(this.checkBoxReadInfinite);
            this.groupBoxTimeout.Controls.Add(this.checkBoxConnectInfinite);
            this.groupBoxTimeout.Controls.Add(this.label8);
            this.groupBoxTimeout.Controls.Add(this.label4);
            this.groupBoxTimeout.Controls.Add(this.textBoxReadTimeout);
            this.groupBoxTimeout.Controls.Add(this.textBoxConnectTimeout);
            resources.ApplyResources(this.groupBoxTimeout, "groupBoxTimeout");
            this.errorProvider1.SetIconAlignment(this.groupBoxTimeout, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBoxTimeout.IconAlignment"))));
            this.groupBoxTimeout.Name = "groupBoxTimeout";
            this.groupBoxTimeout.TabStop = false;
            this.groupBoxTimeout.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateTimeout);
            // 
            // textBoxConnectTimeout
            // 
            this.errorProvider1.SetIconAlignment(this.textBoxConnectTimeout, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxConnectTimeout.IconAlignment"))));
            resources.ApplyResources(this.textBoxConnectTimeout, "textBoxConnectTimeout");
            this.textBoxConnectTimeout.Name = "textBoxConnectTimeout";
            // 
            // textBoxReadTimeout
            // 
            this.errorProvider1.SetIconAlignment(this.textBoxReadTimeout, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxReadTimeout.IconAlignment"))));
            resources.ApplyResources(this.textBoxReadTimeout, "textBoxReadTimeout");
            this.textBoxReadTimeout.Name = "textBoxReadTimeout";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.errorProvider1.SetIconAlignment(this.label4, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label4.IconAlignment"))));
            this.label4.Name = "label4";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.errorProvider1.SetIconAlignment(this.label8, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label8.IconAlignment"))));
            this.label8.Name = "label8";
            // 
            // checkBoxConnectInfinite
            // 
            this.errorProvider1.SetIconAlignment(this.checkBoxConnectInfinite, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxConnectInfinite.IconAlignment"))));
            resources.ApplyResources(this.checkBoxConnectInfinite, "checkBoxConnectInfinite");
            this.checkBoxConnectInfinite.Name = "checkBoxConnectInfinite";
            this.checkBoxConnectInfinite.UseVisualStyleBackColor = true;
            this.checkBoxConnectInfinite.CheckedChanged += new System.EventHandler(this.infiniteChanged);
            // 
            // checkBoxReadInfinite
            // 
            this.errorProvider1.SetIconAlignment(this.checkBoxReadInfinite, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxReadInfinite.IconAlignment"))));
            resources.ApplyResources(this.checkBoxReadInfinite, "checkBoxReadInfinite");
            this.checkBoxReadInfinite.Name = "checkBoxReadInfinite";
            this.checkBoxReadInfinite.UseVisualStyleBackColor = true;
            this.checkBoxReadInfinite.CheckedChanged += new System.EventHandler(this.infiniteChanged);
            // 
            // groupBoxDownloadManager
            // 
            this.groupBoxDownloadManager.Controls.Add(this.numericRetry);
            this.groupBoxDownloadManager.Controls.Add(this.numericMaxThread);
            this.groupBoxDownloadManager.Controls.Add(this.checkBoxAutoDecompress);
            this.groupBoxDownloadManager.Controls.Add(this.label10);
            this.groupBoxDownloadManager.Controls.Add(this.textBoxRetryInterval);
            this.groupBoxDownloadManager.Controls.Add(this.label9);
            this.groupBoxDownloadManager.Controls.Add(this.folderControlBtn);
            this.groupBoxDownloadManager.Controls.Add(this.label2);
            this.groupBoxDownloadManager.Controls.Add(this.label5);
            this.groupBoxDownloadManager.Controls.Add(this.textBoxPath);
            resources.ApplyResources(this.groupBoxDownloadManager, "groupBoxDownloadManager");
            this.errorProvider1.SetIconAlignment(this.groupBoxDownloadManager, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("groupBoxDownloadManager.IconAlignment"))));
            this.groupBoxDownloadManager.Name = "groupBoxDownloadManager";
            this.groupBoxDownloadManager.TabStop = false;
            this.groupBoxDownloadManager.Validating += new System.ComponentModel.CancelEventHandler(this.ValidateGeneral);
            // 
            // textBoxPath
            // 
            this.errorProvider1.SetIconAlignment(this.textBoxPath, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxPath.IconAlignment"))));
            resources.ApplyResources(this.textBoxPath, "textBoxPath");
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.errorProvider1.SetIconAlignment(this.label5, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label5.IconAlignment"))));
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.errorProvider1.SetIconAlignment(this.label2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label2.IconAlignment"))));
            this.label2.Name = "label2";
            // 
            // folderControlBtn
            // 
            this.errorProvider1.SetIconAlignment(this.folderControlBtn, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("folderControlBtn.IconAlignment"))));
            resources.ApplyResources(this.folderControlBtn, "folderControlBtn");
            this.folderControlBtn.Name = "folderControlBtn";
            this.folderControlBtn.UseVisualStyleBackColor = true;
            this.folderControlBtn.Click += new System.EventHandler(this.SelectFolder);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.errorProvider1.SetIconAlignment(this.label9, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label9.IconAlignment"))));
            this.label9.Name = "label9";
            // 
            // textBoxRetryInterval
            // 
            this.errorProvider1.SetIconAlignment(this.textBoxRetryInterval, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("textBoxRetryInterval.IconAlignment"))));
            resources.ApplyResources(this.textBoxRetryInterval, "textBoxRetryInterval");
            this.textBoxRetryInterval.Name = "textBoxRetryInterval";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.errorProvider1.SetIconAlignment(this.label10, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label10.IconAlignment"))));
            this.label10.Name = "label10";
            // 
            // checkBoxAutoDecompress
            // 
            resources.ApplyResources(this.checkBoxAutoDecompress, "checkBoxAutoDecompress");
            this.errorProvider1.SetIconAlignment(this.checkBoxAutoDecompress, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("checkBoxAutoDecompress.IconAlignment"))));
            this.checkBoxAutoDecompress.Name = "checkBoxAutoDecompress";
            this.checkBoxAutoDecompress.UseVisualStyleBackColor = true;
            // 
            // numericMaxThread
            // 
            this.errorProvider1.SetIconAlignment(this.numericMaxThread, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("numericMaxThread.IconAlignment"))));
            resources.ApplyResources(this.numericMaxThread, "numericMaxThread");
            this.numericMaxThread.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.numericMaxThread.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericMaxThread.Name = "numericMaxThread";
            this.numericMaxThread.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // numericRetry
            // 
            this.errorProvider1.SetIconAlignment(this.numericRetry, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("numericRetry.IconAlignment"))));
            resources.ApplyResources(this.numericRetry, "numericRetry");
            this.numericRetry.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericRetry.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericRetry.Name = "numericRetry";
            this.numericRetry.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // tabControlPerference
            // 
            this.tabControlPerference.Controls.Add(this.tabPageGeneral);
            this.tabControlPerference.Controls.Add(this.tabPageProxy);
            this.tabControlPerference.Controls.Add(this.tabPageBrowser);
            this.tabControlPerference.Controls.Add(this.tabPagePathPolicy);
            resources.ApplyResources(this.tabControlPerference, "tabControlPerference");
            this.errorProvider1.SetIconAlignment(this.tabControlPerference, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("tabControlPerference.IconAlignment"))));
            this.tabControlPerference.Name = "tabControlPerference";
            this.tabControlPerference.SelectedIndex = 0;
            // 
            // Perferences
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControlPerference);
            this.Controls.Add(this.panel1);
            this.Name = "Perferences";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.tabPagePathPolicy.ResumeLayout(false);
            this.tabPagePathPolicy.PerformLayout();
            this.tabPageBrowser.ResumeLayout(false);
            this.tabPageBrowser.PerformLayout();
            this.tabPageProxy.ResumeLayout(false);
            this.groupBoxProxy.ResumeLayout(false);
            this.groupBoxProxy.PerformLayout();
            this.panelProxySettings.ResumeLayout(false);
            this.panelProxySettings.PerformLayout();
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBoxTimeout.ResumeLayout(false);
            this.groupBoxTimeout.PerformLayout();
            this.groupBoxDownloadManager.ResumeLayout(false);
            this.groupBoxDownloadManager.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericMaxThread)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericRetry)).EndInit();
            this.tabControlPerference.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
