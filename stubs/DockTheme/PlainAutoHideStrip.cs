// Plain theme stand-in for DockPanelSuite's theme packages (ThemeVS2005/2012/2015...),
// which are not served here. Strips along the panel edges holding the auto-hidden contents' tabs.
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    internal class PlainAutoHideStrip : AutoHideStripBase
    {
        private const int PaneGap = 8;

        public PlainAutoHideStrip(DockPanel panel)
            : base(panel)
        {
            SetStyle(Plain.PaintStyles, true);
            Font = Plain.Font;
        }

        protected override int MeasureHeight() => Font.Height + 2 * Plain.TextPadding;

        protected override IDockContent HitTest(Point point) =>
            LayoutTabs().Where(pair => pair.Value.Contains(point)).Select(pair => pair.Key.Content).FirstOrDefault();

        protected override Rectangle GetTabBounds(Tab tab)
        {
            Rectangle bounds;
            return LayoutTabs().TryGetValue(tab, out bounds) ? bounds : Rectangle.Empty;
        }

        protected override void OnRefreshChanges()
        {
            base.OnRefreshChanges();
            KeepBehind();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            KeepBehind();
        }

        /// <summary>
        /// This control spans the whole dock panel and relies on its Region to show only the edge
        /// strips. Mono ignores child window regions, so keep it behind the dock windows it would hide.
        /// </summary>
        private void KeepBehind()
        {
            if (Parent != null && Parent.Controls.GetChildIndex(this) != Parent.Controls.Count - 1)
            {
                SendToBack();
            }
        }

        private static bool IsVertical(DockState state) =>
            state == DockState.DockLeftAutoHide || state == DockState.DockRightAutoHide;

        /// <summary>Every auto-hide tab with its rectangle in client coordinates.</summary>
        private Dictionary<Tab, Rectangle> LayoutTabs()
        {
            Dictionary<Tab, Rectangle> result = new Dictionary<Tab, Rectangle>();
            DockState[] states =
            {
                DockState.DockTopAutoHide, DockState.DockBottomAutoHide,
                DockState.DockLeftAutoHide, DockState.DockRightAutoHide,
            };
            foreach (DockState state in states)
            {
                Rectangle strip = GetTabStripRectangle(state);
                int pos = IsVertical(state) ? strip.Y : strip.X;
                foreach (Pane pane in GetPanes(state))
                {
                    foreach (Tab tab in pane.AutoHideTabs)
                    {
                        int length = Plain.TabLength(tab.Content, Font);
                        result[tab] = IsVertical(state)
                            ? new Rectangle(strip.X, pos, strip.Width, length)
                            : new Rectangle(pos, strip.Y, length, strip.Height);
                        pos += length;
                    }
                    pos += PaneGap;
                }
            }
            return result;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Control);
            foreach (KeyValuePair<Tab, Rectangle> pair in LayoutTabs())
            {
                bool active = pair.Key.Content == DockPanel.ActiveAutoHideContent;
                Plain.DrawTab(e.Graphics, pair.Value, IsVertical(pair.Key.Content.DockHandler.DockState),
                    Plain.TabText(pair.Key.Content), Font, active ? SystemColors.Window : SystemColors.Control,
                    active ? SystemColors.WindowText : SystemColors.ControlText);
            }
        }
    }
}
