// Plain theme stand-in for DockPanelSuite's theme packages (ThemeVS2005/2012/2015...),
// which are not served here. Drag feedback: a highlight outline and plain square dock targets.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    /// <summary>Shows where a dragged pane will land as a highlight-coloured window.</summary>
    internal class PlainDockOutline : DockOutlineBase
    {
        private readonly DragForm form = new DragForm { BackColor = SystemColors.Highlight };

        protected override void OnShow()
        {
            DockPane pane = DockTo as DockPane;
            DockPanel panel = DockTo as DockPanel;
            Rectangle r = FloatWindowBounds;
            if (pane != null)
            {
                r = Plain.Side(pane.RectangleToScreen(pane.DisplayingRectangle), Dock, 2);
            }
            else if (panel != null)
            {
                r = Plain.Side(panel.RectangleToScreen(FlagFullEdge ? panel.DockArea : panel.DocumentWindowBounds), Dock, 3);
            }
            form.Bounds = r;
            form.Show(false);
        }

        protected override void OnClose() => form.Hide();
    }

    /// <summary>One target square at an edge of the dock panel.</summary>
    internal class PlainPanelIndicator : PlainIndicator, DockPanel.IPanelIndicator
    {
        public PlainPanelIndicator(DockStyle style)
            : base(style)
        {
        }
    }

    /// <summary>A cross of five target squares over the pane under the mouse.</summary>
    internal class PlainPaneIndicator : PlainIndicator, DockPanel.IPaneIndicator
    {
        public PlainPaneIndicator()
            : base(DockStyle.Top, DockStyle.Left, DockStyle.Fill, DockStyle.Right, DockStyle.Bottom)
        {
        }
    }

    /// <summary>Dock target squares; each shows the side it stands for as a dark band.</summary>
    internal class PlainIndicator : Control
    {
        private const int Cell = 28;

        private readonly DockStyle[] styles;
        private readonly Rectangle[] cells;
        private DockStyle status = DockStyle.None;

        protected PlainIndicator(params DockStyle[] styles)
        {
            this.styles = styles;
            cells = new Rectangle[styles.Length];
            bool cross = styles.Length > 1;
            for (int i = 0; i < styles.Length; i++)
            {
                // In the cross, each side's square sits on that side of the middle one.
                Rectangle side = Plain.Side(new Rectangle(0, 0, 3 * Cell, 3 * Cell), styles[i], 3);
                cells[i] = !cross ? new Rectangle(0, 0, Cell, Cell)
                    : new Rectangle(side.X + (side.Width - Cell) / 2, side.Y + (side.Height - Cell) / 2, Cell, Cell);
                DisplayingGraphicsPath.AddRectangle(cells[i]);
            }
            Size = cross ? new Size(3 * Cell, 3 * Cell) : new Size(Cell, Cell);
            Region = new Region(DisplayingGraphicsPath);
        }

        public GraphicsPath DisplayingGraphicsPath { get; } = new GraphicsPath();

        public DockStyle Status
        {
            get => status;
            set
            {
                status = value;
                Invalidate();
            }
        }

        public DockStyle HitTest(Point pt)
        {
            int index = System.Array.FindIndex(cells, c => c.Contains(PointToClient(pt)));
            return Visible && index >= 0 ? styles[index] : DockStyle.None;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                Rectangle r = cells[i];
                Rectangle inner = Rectangle.Inflate(r, -5, -5);
                e.Graphics.FillRectangle(status == styles[i] ? SystemBrushes.Highlight : SystemBrushes.Window, r);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, r.X, r.Y, r.Width - 1, r.Height - 1);
                e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, inner.X, inner.Y, inner.Width - 1, inner.Height - 1);
                e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, Plain.Side(inner, styles[i], 3));
            }
        }
    }
}
