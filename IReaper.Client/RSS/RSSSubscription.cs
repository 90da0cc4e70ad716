/*
 * A dialog that asks for a feed address. OK becomes enabled only while the trimmed text is a
 * well-formed absolute URI. Its click builds a feed holding that link, and its DialogResult closes
 * the dialog. Feed stays null unless OK was pressed.
 */
using System;
using System.Windows.Forms;
using NewsComponents.Feed;

namespace IReaper.RSS
{
    /// <summary>
    /// Asks for the address of a feed to subscribe to; on OK, Feed holds it.
    /// </summary>
    public class RSSSubscription : Form
    {
        private feedsFeed feed;
        private Label labelUrl;
        private TextBox textBoxUrl;
        private Button buttonOK;
        private Button buttonCancel;

        public RSSSubscription()
        {
            InitializeComponent();
        }

        public feedsFeed Feed
        {
            get { return feed; }
        }

        private void textBoxUrl_TextChanged(object sender, EventArgs e)
        {
            buttonOK.Enabled = Uri.IsWellFormedUriString(textBoxUrl.Text.Trim(), UriKind.Absolute);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Click runs before the OK result closes the form, so Feed is already set when
            // ShowDialog returns OK.
            feed = new feedsFeed();
            feed.link = textBoxUrl.Text.Trim();
        }

        private void InitializeComponent()
        {
            this.labelUrl = new Label();
            this.textBoxUrl = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // labelUrl
            // 
            this.labelUrl.AutoSize = true;
            this.labelUrl.Location = new System.Drawing.Point(12, 15);
            this.labelUrl.Name = "labelUrl";
            this.labelUrl.Text = "RSS 地址：";
            // 
            // textBoxUrl
            // 
            this.textBoxUrl.Location = new System.Drawing.Point(80, 12);
            this.textBoxUrl.Name = "textBoxUrl";
            this.textBoxUrl.Size = new System.Drawing.Size(300, 21);
            this.textBoxUrl.TextChanged += new System.EventHandler(this.textBoxUrl_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(224, 45);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "确定";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(305, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "取消";
            // 
            // RSSSubscription
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(392, 80);
            this.Controls.Add(this.labelUrl);
            this.Controls.Add(this.textBoxUrl);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RSSSubscription";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "添加 RSS 订阅";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
