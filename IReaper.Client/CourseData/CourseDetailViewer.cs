/*
 * Shows the first course of the shared course selection in a docked panel and refreshes it
 * whenever CoreData reports that the selection changed. The constructor subscribes to CoreData,
 * and the handler stores the course in currentCourse before ShowCourse copies its fields into the
 * labels. The hover handlers fill tooltips on demand, and clicking the link hands the URL to
 * BrowserManager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using IReaper.Browser;
using IReaper.CourseData;
using WeifenLuo.WinFormsUI.Docking;

namespace IReaper.CourseData
{
    /// <summary>
    /// Auto-hide bottom panel showing the first selected course. Clicking its URL opens the course
    /// page.
    /// </summary>
    public class CourseDetailViewer : iReaperDockContent
    {
        /// <summary>
        /// Stays null until the first non-empty selection arrives, and is shared by the change
        /// handler, ShowCourse and the speaker tooltip.
        /// </summary>
        Course currentCourse;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label labelID;
        private Label labelHeadline;
        private Label labelDescription;
        private Label label4;
        private Label labelSpeaker;
        private Label label5;
        private LinkLabel linkLabelUrl;
        private Label label6;
        private Label labelRating;
        private ToolTip toolTip;
        private System.ComponentModel.IContainer components = null;

        public CourseDetailViewer()
        {
            InitializeComponent();
            // Every CoreData property change reaches this handler, so the handler filters on the
            // property name.
            Core.CoreData.PropertyChanged += new PropertyChangedEventHandler(CoreData_PropertyChanged);
        }

        private void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CoreDataType.SelectedCourses.ToString())
            {
                CourseCollection collection = Core.CoreData[CoreDataType.SelectedCourses] as CourseCollection;
                // A missing or empty selection keeps the previously shown course.
                if (collection == null || collection.Count == 0) return;
                // For a multi-selection only the first course is shown. Selecting three courses
                // displays collection[0].
                currentCourse = collection[0];
                // The event may arrive off the UI thread, so the labels are updated through
                // BeginInvoke.
                if (this.InvokeRequired)
                {
                    // ShowCourse reads currentCourse when it runs, so a newer selection may be
                    // shown instead.
                    this.BeginInvoke(new ThreadStart(ShowCourse));
                }
                else ShowCourse();
            }
        }

        /// <summary>
        /// Dereferences currentCourse without a null check, so it must run only after the handler
        /// has set it, and on the UI thread.
        /// </summary>
        private void ShowCourse()
        {
            labelID.Text = currentCourse.Id;
            labelHeadline.Text = currentCourse.Headline;
            labelDescription.Text = currentCourse.Description;
            labelSpeaker.Text = currentCourse.Speaker;
            linkLabelUrl.Text = currentCourse.CourseUrl;
            labelRating.Text = currentCourse.Rate.ToString();
        }

        private void OpenWebsite(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri result;
            // Only absolute URIs are opened. Empty or relative link text does nothing.
            if (Uri.TryCreate(linkLabelUrl.Text, UriKind.Absolute, out result))
            {
                // Opening the page is left to BrowserManager.
                BrowserManager.OpenWebsite(result);
            }
        }

        private void labelDescription_MouseHover(object sender, EventArgs e)
        {
            // AutoEllipsis may cut the description short, so the tooltip shows the full text.
            toolTip.SetToolTip(labelDescription, labelDescription.Text);
        }

        private void labelSpeaker_MouseHover(object sender, EventArgs e)
        {
            // Before the first selection there is no course to take the resume from.
            if (currentCourse == null) return;
            toolTip.SetToolTip(labelSpeaker, currentCourse.Resume);
        }

        /// <summary>
        /// components owns the tooltip, so disposing components also releases it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Label texts, positions and sizes come from the resource file through ApplyResources, not
        /// from this code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CourseDetailViewer));
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.labelID = new Label();
            this.labelHeadline = new Label();
            this.labelDescription = new Label();
            this.label4 = new Label();
            this.labelSpeaker = new Label();
            this.label5 = new Label();
            this.linkLabelUrl = new LinkLabel();
            this.label6 = new Label();
            this.labelRating = new Label();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // labelID
            // 
            resources.ApplyResources(this.labelID, "labelID");
            this.labelID.Name = "labelID";
            // 
            // labelHeadline
            // 
            resources.ApplyResources(this.labelHeadline, "labelHeadline");
            this.labelHeadline.Name = "labelHeadline";
            // 
            // labelDescription
            // 
            this.labelDescription.AutoEllipsis = true;
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.MouseHover += new EventHandler(this.labelDescription_MouseHover);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelSpeaker
            // 
            resources.ApplyResources(this.labelSpeaker, "labelSpeaker");
            this.labelSpeaker.Name = "labelSpeaker";
            this.labelSpeaker.MouseHover += new EventHandler(this.labelSpeaker_MouseHover);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // linkLabelUrl
            // 
            resources.ApplyResources(this.linkLabelUrl, "linkLabelUrl");
            this.linkLabelUrl.Name = "linkLabelUrl";
            this.linkLabelUrl.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OpenWebsite);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // labelRating
            // 
            resources.ApplyResources(this.labelRating, "labelRating");
            this.labelRating.Name = "labelRating";
            // 
            // CourseDetailViewer
            // 
            this.AutoHidePortion = 0.42;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.linkLabelUrl);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelHeadline);
            this.Controls.Add(this.labelRating);
            this.Controls.Add(this.labelSpeaker);
            this.Controls.Add(this.labelID);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.DockAreas = DockAreas.Float | DockAreas.DockTop | DockAreas.DockBottom;
            this.Name = "CourseDetailViewer";
            this.ShowHint = DockState.DockBottomAutoHide;
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
