/*
 * Fills the controls from stored settings when the form loads, and writes them back when the apply
 * button raises UpdateSettings. UpdateSettings checks the folder first and offers to create it. It
 * then maps the checked radio button to a ProxySelector value and, only if every step succeeds,
 * stores the root path, saves, reloads Settings.Default and closes. The path and selector are read
 * from a private Settings instance, but the stored proxy address and credentials come from
 * Settings.Default, so the reload after each save keeps the two in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using IReaper.Net;
using IReaper.Properties;


namespace IReaper
{
    /// <summary>
    /// First-start form for the download folder and the proxy. Cancel exits the whole application.
    /// </summary>
    public class StartUpCriticalCheck : Form
    {
        /// <summary>
        /// base.OnLoad runs first, so any Load event handlers see the designer values before the
        /// stored settings are copied into the controls.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string defaultRootPath = currentSettings.RootPath;

            this.textBoxPath.Text = defaultRootPath;

            // The selector is stored as a short. A value outside these three leaves the designer
            // default, the IE option, checked.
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
            // Unlike the path and selector above, the proxy address and credentials come from
            // Settings.Default rather than currentSettings.
            string uri = Properties.Settings.Default.ProxyURI;
            string credential = Properties.Settings.Default.ProxyCredentials;
            
            //uri可能是空指针，需要进行判断
            Uri realUri = null;

            // TryCreate leaves realUri null for a null or relative string; the address, port and
            // credential boxes then stay empty.
            Uri.TryCreate(uri,UriKind.Absolute, out realUri);
            if (realUri == null)
                return;

            WebProxy proxy = new WebProxy(realUri);

            this.textBoxAddress.Text = proxy.Address.Host;
            this.textBoxPort.Text = proxy.Address.Port.ToString ();

            if (credential != null)
            {
                // Credentials are kept as "user:password". A password containing ':' splits into
                // more than two parts and is not shown.
                string[] cres = credential.Split(new char[] { ':' });
                if (cres.Length == 2)
                {
                    this.textBoxUserName.Text = cres[0];
                    this.textBoxPassword.Text = cres[1];
                }
            }
            
            
            
        }

        private void folderControlBtn_Click(object sender, EventArgs e)
        {
            // The path box changes only when the dialog is confirmed; cancelling keeps whatever
            // was typed.
            if (DialogResult.OK == this.folderBrowserDialog1.ShowDialog())
            {
                this.textBoxPath.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Handler for the apply button. Each failed check returns early with the form still open,
        /// and Save is never reached.
        /// </summary>
        private void UpdateSettings(object sender, EventArgs e)
        {
            //如果是自动触发的事件以后作出判断
            if (sender is UserControl)
            {
                // When a UserControl raises this while the form is hidden and the path is
                // unchanged, nothing is saved.
                if (!this.Visible)
                {
                    if (textBoxPath.Text == Properties.Settings.Default.RootPath)
                        return;
                }
            }


            //检查是否有效串
            if (!Directory.Exists(this.textBoxPath.Text))
            {
                //提出一个询问窗口
                string question = Properties.Resources.TheFolder + textBoxPath.Text + Properties.Resources.NotExistsAndCreate;
                string title = Properties.Resources.TheFolder + textBoxPath.Text + Properties.Resources.NotExists;
                DialogResult res = MessageBox.Show(question, title, MessageBoxButtons.YesNo);
                // Answering No leaves the form open so another path can be entered.
                if (DialogResult.Yes != res)
                {
                    return;
                }
                
                //创建文件夹
                try
                {
                    // CreateDirectory also creates missing parent folders. An invalid or
                    // inaccessible path throws, and the error is reported below.
                    Directory.CreateDirectory(this.textBoxPath.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Resources.FailedToCreateFolder + ex.Message, Resources.FailedToCreateFolder, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            //更新代理设置
            if (radioBtnDirect.Checked)
            {
                // A direct connection changes only the selector; any earlier proxy address and
                // credentials remain in the settings.
                currentSettings.ProxySelector = (short)ProxySelector.None;
            }
            else
                if (radioBtnHttp.Checked)
                {
                    try
                    {
                        // A non-numeric port throws; the message is shown and nothing is saved.
                        int port = int.Parse(textBoxPort.Text);

                        Uri proxyUri = null;

                        Uri.TryCreate("http://" + this.textBoxAddress.Text + ":" + port.ToString(),UriKind.Absolute, out  proxyUri);
                        if (proxyUri == null)
                            return;

                        currentSettings.ProxyURI = proxyUri.ToString();

                        // Credentials are written only when both fields are filled; otherwise the
                        // stored value stays as it was.
                        if (textBoxPassword.Text.Length != 0 && textBoxUserName.Text.Length != 0)
                        {
                            currentSettings.ProxyCredentials = textBoxUserName.Text + ":" + textBoxPassword.Text;
                        }
                        currentSettings.ProxySelector = (short)ProxySelector.UserSpecified;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }



                }
                else
                {
                    // Any state other than direct or HTTP, including the designer default, stores
                    // the IE selector.
                    currentSettings.ProxySelector = (short)ProxySelector.IE;
                }


            //最终设置保存
            currentSettings.RootPath = this.textBoxPath.Text;
            // Saves through this separate Settings instance, then reloads Default so code reading
            // Default sees the new values.
            currentSettings.Save();
            Properties.Settings.Default.Reload();
            MessageBox.Show(Properties.Resources.Updated);

            this.Close();



        }

        private void CloseApplication(object sender, EventArgs e)
        {
            this.Close();
            // Close alone only shuts this form; Exit ends the application.
            Application.Exit();
        }

        private void radioBtnHttp_CheckedChanged(object sender, EventArgs e)
        {
            // The address, port and login fields are editable only for the HTTP proxy.
            panelProxySettings.Enabled = radioBtnHttp.Checked;
        }

        #region UI

        /// <summary>
        /// Kept separate from Settings.Default. All edits in UpdateSettings go here and reach
        /// storage only through its Save call.
        /// </summary>
        private Properties.Settings currentSettings;

        private TextBox textBoxPath;
        private Button folderControlBtn;
        private Label label1;
        private FolderBrowserDialog folderBrowserDialog1;
        private Button applyBtn;
        private Button cancelBtn;
        private RadioButton radioBtnDirect;
        private RadioButton radioBtnHttp;
        private RadioButton radioBtnIE;
        private Panel panel1;
        private GroupBox groupProxy;
        private GroupBox groupPath;
        private Panel panelProxySettings;
        private TextBox textBoxUserName;
        private TextBox textBoxPort;
        private TextBox textBoxAddress;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private TextBox textBoxPassword;

        public StartUpCriticalCheck()
        {
            InitializeComponent();
            // Created after InitializeComponent and first read in OnLoad.
            currentSettings = new Properties.Settings();
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Designer layout: apply is wired to UpdateSettings, cancel to CloseApplication, and the
        /// HTTP option to radioBtnHttp_CheckedChanged. radioBtnIE starts checked, which is the
        /// fallback OnLoad relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartUpCriticalCheck));
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.folderControlBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.applyBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioBtnIE = new System.Windows.Forms.RadioButton();
            this.radioBtnHttp = new System.Windows.Forms.RadioButton();
            this.radioBtnDirect = new System.Windows.Forms.RadioButton();
            this.groupProxy = new System.Windows.Forms.GroupBox();
            this.panelProxySettings = new System.Windows.Forms.Panel();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupPath = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.groupProxy.SuspendLayout();
            this.panelProxySettings.SuspendLayout();
            this.groupPath.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxPath
            // 
            resources.ApplyResources(this.textBoxPath, "textBoxPath");
            this.textBoxPath.Name = "textBoxPath";
            // 
            // folderControlBtn
            // 
            resources.ApplyResources(this.folderControlBtn, "folderControlBtn");
            this.folderControlBtn.Name = "folderControlBtn";
            this.folderControlBtn.UseVisualStyleBackColor = true;
            this.folderControlBtn.Click += new System.EventHandler(this.folderControlBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // applyBtn
            // 
            resources.ApplyResources(this.applyBtn, "applyBtn");
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.UseVisualStyleBackColor = true;
            this.applyBtn.Click += new System.EventHandler(this.UpdateSettings);
            // 
            // cancelBtn
            // 
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.CloseApplication);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.applyBtn);
            this.panel1.Controls.Add(this.cancelBtn);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // radioBtnIE
            // 
            resources.ApplyResources(this.radioBtnIE, "radioBtnIE");
            this.radioBtnIE.Checked = true;
            this.radioBtnIE.Name = "radioBtnIE";
            this.radioBtnIE.TabStop = true;
            this.radioBtnIE.UseVisualStyleBackColor = true;
            // 
            // radioBtnHttp
            // 
            resources.ApplyResources(this.radioBtnHttp, "radioBtnHttp");
            this.radioBtnHttp.Name = "radioBtnHttp";
            this.radioBtnHttp.UseVisualStyleBackColor = true;
            this.radioBtnHttp.CheckedChanged += new System.EventHandler(this.radioBtnHttp_CheckedChanged);
            // 
            // radioBtnDirect
            // 
            resources.ApplyResources(this.radioBtnDirect, "radioBtnDirect");
            this.radioBtnDirect.Name = "radioBtnDirect";
            this.radioBtnDirect.UseVisualStyleBackColor = true;
            // 
            // groupProxy
            // 
            this.groupProxy.Controls.Add(this.panelProxySettings);
            this.groupProxy.Controls.Add(this.radioBtnIE);
            this.groupProxy.Controls.Add(this.radioBtnHttp);
            this.groupProxy.Controls.Add(this.radioBtnDirect);
            resources.ApplyResources(this.groupProxy, "groupProxy");
            this.groupProxy.Name = "groupProxy";
            this.groupProxy.TabStop = false;
            // 
            // panelProxySettings
            // 
            this.panelProxySettings.BackColor = System.Drawing.Color.LemonChiffon;
            this.panelProxySettings.Controls.Add(this.textBoxPassword);
            this.panelProxySettings.Controls.Add(this.textBoxUserName);
            this.panelProxySettings.Controls.Add(this.textBoxPort);
            this.panelProxySettings.Controls.Add(this.textBoxAddress);
            this.panelProxySettings.Controls.Add(this.label5);
            this.panelProxySettings.Controls.Add(this.label4);
            this.panelProxySettings.Controls.Add(this.label3);
            this.panelProxySettings.Controls.Add(this.label2);
            resources.ApplyResources(this.panelProxySettings, "panelProxySettings");
            this.panelProxySettings.Name = "panelProxySettings";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            // 
            // textBoxPort
            // 
            resources.ApplyResources(this.textBoxPort, "textBoxPort");
            this.textBoxPort.Name = "textBoxPort";
            // 
            // textBoxAddress
            // 
            resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
            this.textBoxAddress.Name = "textBoxAddress";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // groupPath
            // 
            this.groupPath.Controls.Add(this.label1);
            this.groupPath.Controls.Add(this.folderControlBtn);
            this.groupPath.Controls.Add(this.textBoxPath);
            resources.ApplyResources(this.groupPath, "groupPath");
            this.groupPath.Name = "groupPath";
            this.groupPath.TabStop = false;
            // 
            // StartUpCriticalCheck
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupProxy);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "StartUpCriticalCheck";
            this.panel1.ResumeLayout(false);
            this.groupProxy.ResumeLayout(false);
            this.groupProxy.PerformLayout();
            this.panelProxySettings.ResumeLayout(false);
            this.panelProxySettings.PerformLayout();
            this.groupPath.ResumeLayout(false);
            this.groupPath.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

    }
}
