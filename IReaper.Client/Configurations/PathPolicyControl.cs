/*
 * Lays out one auto-sized radio button per path policy, 24 pixels apart, and keeps the chosen
 * policy in a field that the Policy property reads and writes. Setting Policy checks the matching
 * button and unchecks the rest; a user's click updates the field through the CheckedChanged
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IReaper.PathManager;

namespace IReaper.Configurations
{
    /// <summary>
    /// Chooses the path policy: one radio button per policy. A stored value no button stands for
    /// is kept as it is until a button is chosen.
    /// </summary>
    public class PathPolicyControl : UserControl
    {
        /// <summary>
        /// Paired by index with texts, since the loop reads texts[i] for policies[i]; both arrays
        /// must keep the same length and order.
        /// </summary>
        static readonly PathPolicyType[] policies = new PathPolicyType[]
        {
            PathPolicyType.Plain, PathPolicyType.Speaker, PathPolicyType.Series,
            PathPolicyType.Technology, PathPolicyType.Month, PathPolicyType.Classify
        };
        static readonly string[] texts = new string[]
        {
            "平板：每门课程一个文件夹", "按讲师目录", "按系列目录", "按技术目录", "按月存储", "按分类目录：系列与技术"
        };

        PathPolicyType policy;

        public PathPolicyControl()
        {
            for (int i = 0; i < policies.Length; i++)
            {
                RadioButton button = new RadioButton();
                button.AutoSize = true;
                // Example: Technology, at i = 3, sits at y = 3 + 3 × 24 = 75.
                button.Location = new Point(3, 3 + i * 24);
                button.Name = "radioButton" + policies[i];
                button.Tag = policies[i];
                button.Text = texts[i];
                button.CheckedChanged += new EventHandler(PolicyChecked);
                Controls.Add(button);
            }
        }

        public PathPolicyType Policy
        {
            get { return policy; }
            set
            {
                policy = value;
                // The cast expects every child control to be one of the radio buttons added in the
                // constructor.
                foreach (RadioButton button in Controls)
                {
                    button.Checked = (PathPolicyType)button.Tag == value;
                }
            }
        }

        private void PolicyChecked(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            // Only the newly checked button sets the field; the button being unchecked also raises
            // CheckedChanged and is ignored.
            if (button.Checked)
            {
                policy = (PathPolicyType)button.Tag;
            }
        }
    }
}
