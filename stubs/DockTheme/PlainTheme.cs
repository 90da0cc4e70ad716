// Plain theme stand-in for DockPanelSuite's theme packages (ThemeVS2005/2012/2015...),
// which are not served here. Everything is drawn with plain GDI+ and SystemColors.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    /// <summary>
    /// A plain DockPanelSuite theme: set <c>dockPanel.Theme = new PlainTheme();</c>
    /// before showing any content. It is its own factory for every themed part.
    /// </summary>
    public class PlainTheme : ThemeBase,
        DockPanelExtender.IDockPaneStripFactory, DockPanelExtender.IAutoHideStripFactory,
        DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockWindowFactory,
        DockPanelExtender.IAutoHideWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
        DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockIndicatorFactory,
        DockPanelExtender.IDockOutlineFactory, DockPanelExtender.IPaneIndicatorFactory,
        DockPanelExtender.IPanelIndicatorFactory
    {
        public PlainTheme()
        {
            Skin = new DockPanelSkin();
            // ThemeBase.ApplyTo refuses a theme that leaves any factory unset.
            Extender.DockPaneStripFactory = this;
            Extender.AutoHideStripFactory = this;
            Extender.DockPaneCaptionFactory = this;
            Extender.DockWindowFactory = this;
            Extender.AutoHideWindowFactory = this;
            Extender.DockPaneSplitterControlFactory = this;
            Extender.WindowSplitterControlFactory = this;
            Extender.DockIndicatorFactory = this;
            Extender.DockOutlineFactory = this;
            Extender.PaneIndicatorFactory = this;
            Extender.PanelIndicatorFactory = this;
        }

        public DockPaneStripBase CreateDockPaneStrip(DockPane pane) => new PlainPaneStrip(pane);
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) => new PlainAutoHideStrip(panel);
        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) => new PlainPaneCaption(pane);
        public DockWindow CreateDockWindow(DockPanel panel, DockState state) => new PlainDockWindow(panel, state);
        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) => new PlainAutoHideWindow(panel);
        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) =>
            new DockPane.SplitterControlBase(pane) { BackColor = SystemColors.ControlDark };
        public SplitterBase CreateSplitterControl(ISplitterHost host) => new PlainWindowSplitter(host);
        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler handler) =>
            new DockPanel.DockDragHandler.DockIndicator(handler);
        public DockOutlineBase CreateDockOutline() => new PlainDockOutline();
        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) => new PlainPaneIndicator();
        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) =>
            new PlainPanelIndicator(style);
    }

    /// <summary>Helpers shared by the painted parts.</summary>
    internal static class Plain
    {
        public const ControlStyles PaintStyles = ControlStyles.AllPaintingInWmPaint
            | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint;

        public const int TextPadding = 6;

        public static Font Font => SystemFonts.MenuFont ?? Control.DefaultFont;

        public static string TabText(IDockContent content)
        {
            string text = content.DockHandler.TabText;
            return string.IsNullOrEmpty(text) ? content.DockHandler.Form.Text : text;
        }

        /// <summary>The 1/<paramref name="parts"/> of <paramref name="r"/> on side <paramref name="dock"/>; all of it for Fill.</summary>
        public static Rectangle Side(Rectangle r, DockStyle dock, int parts)
        {
            int w = dock == DockStyle.Left || dock == DockStyle.Right ? r.Width / parts : r.Width;
            int h = dock == DockStyle.Top || dock == DockStyle.Bottom ? r.Height / parts : r.Height;
            int x = dock == DockStyle.Right ? r.Right - w : r.X;
            return new Rectangle(x, dock == DockStyle.Bottom ? r.Bottom - h : r.Y, w, h);
        }

        public static int TabLength(IDockContent content, Font font) =>
            TextRenderer.MeasureText(TabText(content), font).Width + 2 * TextPadding;

        /// <summary>Fills and frames a tab and writes its text, top to bottom when it is vertical.</summary>
        public static void DrawTab(Graphics g, Rectangle r, bool vertical, string text, Font font, Color back, Color fore)
        {
            using (SolidBrush backBrush = new SolidBrush(back))
            using (SolidBrush foreBrush = new SolidBrush(fore))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                g.FillRectangle(backBrush, r);
                g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                GraphicsState saved = g.Save();
                g.TranslateTransform(r.X + r.Width / 2f, r.Y + r.Height / 2f);
                g.RotateTransform(vertical ? 90 : 0);
                SizeF size = vertical ? new SizeF(r.Height, r.Width) : new SizeF(r.Width, r.Height);
                RectangleF box = new RectangleF(-size.Width / 2, -size.Height / 2, size.Width, size.Height);
                g.DrawString(text, font, foreBrush, box, format);
                g.Restore(saved);
            }
        }
    }
}
