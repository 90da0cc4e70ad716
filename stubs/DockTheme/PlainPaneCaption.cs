// Plain theme stand-in for DockPanelSuite's theme packages (ThemeVS2005/2012/2015...),
// which are not served here. Caption of a tool window pane: its text plus pin and close boxes.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    /// <summary>
    /// The pin and close boxes are drawn as outlined text glyphs, and there is no options button,
    /// whereas the caption in DockPanelSuite's VS2005 theme uses image buttons and can also show an
    /// options button.
    /// </summary>
    internal class PlainPaneCaption : DockPaneCaptionBase
    {
        public PlainPaneCaption(DockPane pane)
            : base(pane)
        {
            SetStyle(Plain.PaintStyles, true);
            Font = Plain.Font;
        }

        protected override int MeasureHeight() => Font.Height + 8;

        private Rectangle CloseBox => new Rectangle(Width - Height + 2, 3, Height - 6, Height - 6);

        // The pin box sends the pane to its edge ("-") or brings it back ("+").
        private Rectangle PinBox => new Rectangle(Width - 2 * Height + 5, 3, Height - 6, Height - 6);

        private bool CanClose => DockPane.ActiveContent != null && DockPane.ActiveContent.DockHandler.CloseButton
            && DockPane.ActiveContent.DockHandler.CloseButtonVisible;

        protected override void OnRefreshChanges()
        {
            base.OnRefreshChanges();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A press on a box must not start dragging the pane.
            if (e.Button != MouseButtons.Left || !(PinBox.Contains(e.Location) || CloseBox.Contains(e.Location)))
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            DockState toggled = DockHelper.ToggleAutoHideState(DockPane.DockState);
            if (e.Button == MouseButtons.Left && CloseBox.Contains(e.Location) && CanClose)
            {
                DockPane.CloseActiveContent();
            }
            else if (e.Button == MouseButtons.Left && PinBox.Contains(e.Location) && DockPane.IsDockStateValid(toggled))
            {
                DockPane.DockState = toggled;
            }
            else
            {
                base.OnMouseUp(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            bool active = DockPane.IsActivated;
            Color fore = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
            g.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine;
            TextRenderer.DrawText(g, DockPane.CaptionText, Font, new Rectangle(4, 0, PinBox.X - 6, Height), fore, flags);
            DrawBox(g, PinBox, DockPane.IsAutoHide ? "+" : "-", fore);
            if (CanClose)
            {
                DrawBox(g, CloseBox, "x", fore);
            }
        }

        private void DrawBox(Graphics g, Rectangle box, string glyph, Color fore)
        {
            using (Pen pen = new Pen(fore))
            {
                g.DrawRectangle(pen, box);
            }
            TextRenderer.DrawText(g, glyph, Font, box, fore,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
