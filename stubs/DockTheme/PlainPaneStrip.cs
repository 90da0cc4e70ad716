// Plain theme stand-in for DockPanelSuite's theme packages (ThemeVS2005/2012/2015...),
// which are not served here. Tab strip of a pane: one plain rectangle per content.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    /// <summary>
    /// No close or window-list button is drawn or hit-tested on document tabs here, unlike the
    /// document tab strip in DockPanelSuite's VS2005 theme, which provides both.
    /// </summary>
    internal class PlainPaneStrip : DockPaneStripBase
    {
        public PlainPaneStrip(DockPane pane)
            : base(pane)
        {
            SetStyle(Plain.PaintStyles, true);
            Font = Plain.Font;
        }

        private bool IsDocument => Appearance == DockPane.AppearanceStyle.Document;

        // A tool window pane with a single content shows no tabs (its caption names it).
        protected override int MeasureHeight() => !IsDocument && Tabs.Count <= 1 ? 0 : Font.Height + 2 * Plain.TextPadding;

        // Tabs shrink to fit, so every tab is always visible.
        protected override void EnsureTabVisible(IDockContent content) => Invalidate();

        protected override int HitTest(Point point) => Array.FindIndex(LayoutTabs(), r => r.Contains(point));

        public override GraphicsPath GetOutline(int index)
        {
            GraphicsPath path = new GraphicsPath();
            Rectangle[] bounds = LayoutTabs();
            if (index >= 0 && index < bounds.Length)
            {
                path.AddRectangle(RectangleToScreen(bounds[index]));
            }
            path.AddRectangle(DockPane.RectangleToScreen(DockPane.DisplayingRectangle));
            return path;
        }

        protected override Rectangle GetTabBounds(Tab tab)
        {
            int index = Tabs.IndexOf(tab);
            return index >= 0 ? LayoutTabs()[index] : Rectangle.Empty;
        }

        protected override void OnRefreshChanges()
        {
            base.OnRefreshChanges();
            Invalidate();
        }

        /// <summary>Tab rectangles in client coordinates, shrunk evenly when they do not fit.</summary>
        private Rectangle[] LayoutTabs()
        {
            int count = Tabs.Count;
            int total = 0;
            for (int i = 0; i < count; i++)
            {
                total += Plain.TabLength(Tabs[i].Content, Font);
            }
            int available = Math.Max(count, ClientSize.Width - 4);
            Rectangle[] result = new Rectangle[count];
            for (int i = 0, x = 2; i < count; x += result[i].Width, i++)
            {
                int width = total > available ? available / count : Plain.TabLength(Tabs[i].Content, Font);
                result[i] = new Rectangle(x, 0, width, ClientSize.Height);
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(SystemColors.Control);
            bool focused = IsDocument ? DockPane.IsActiveDocumentPane : DockPane.IsActivated;
            int edge = IsDocument ? ClientSize.Height - 1 : 0;
            g.DrawLine(SystemPens.ControlDark, 0, edge, ClientSize.Width, edge);
            Rectangle[] bounds = LayoutTabs();
            for (int i = 0; i < bounds.Length; i++)
            {
                bool active = Tabs[i].Content == DockPane.ActiveContent;
                Color back = !active ? SystemColors.Control : focused ? SystemColors.Highlight : SystemColors.Window;
                Color fore = !active ? SystemColors.ControlText
                    : focused ? SystemColors.HighlightText : SystemColors.WindowText;
                Plain.DrawTab(g, bounds[i], false, Plain.TabText(Tabs[i].Content), Font, back, fore);
            }
        }
    }
}
