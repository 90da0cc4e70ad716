// Plain theme stand-in for DockPanelSuite's theme packages (ThemeVS2005/2012/2015...),
// which are not served here. Small subclasses of the library's concrete windows and splitters.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace DockTheme
{
    internal class PlainDockWindow : DockWindow
    {
        public PlainDockWindow(DockPanel dockPanel, DockState dockState)
            : base(dockPanel, dockState)
        {
        }
    }

    /// <summary>The window an auto-hidden pane slides out in: the pane plus a splitter on its inner edge.</summary>
    internal class PlainAutoHideWindow : DockPanel.AutoHideWindowControl
    {
        public PlainAutoHideWindow(DockPanel dockPanel)
            : base(dockPanel)
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            DockStyle edge = DockState == DockState.DockLeftAutoHide ? DockStyle.Right
                : DockState == DockState.DockRightAutoHide ? DockStyle.Left
                : DockState == DockState.DockTopAutoHide ? DockStyle.Bottom : DockStyle.Top;
            int size = PlainWindowSplitter.Thickness;
            Rectangle r = ClientRectangle;
            r.X += edge == DockStyle.Left ? size : 0;
            r.Y += edge == DockStyle.Top ? size : 0;
            r.Width -= edge == DockStyle.Left || edge == DockStyle.Right ? size : 0;
            r.Height -= edge == DockStyle.Top || edge == DockStyle.Bottom ? size : 0;
            if (m_splitter != null)
            {
                m_splitter.Dock = edge;
            }
            foreach (Control control in Controls)
            {
                if (control is DockPane)
                {
                    control.Bounds = control == ActivePane ? r : new Rectangle(-r.Width, r.Y, r.Width, r.Height);
                }
            }
            base.OnLayout(levent);
        }

        protected override void OnResize(System.EventArgs e)
        {
            // Mono does not lay the window out again by itself while it slides out.
            base.OnResize(e);
            PerformLayout();
        }
    }

    /// <summary>Splitter between a dock window (or auto-hide window) and the rest of the panel.</summary>
    internal class PlainWindowSplitter : SplitterBase
    {
        public const int Thickness = 4;

        private readonly ISplitterHost host;

        public PlainWindowSplitter(ISplitterHost host)
        {
            this.host = host;
            BackColor = SystemColors.ControlDark;
        }

        protected override int SplitterSize => Thickness;

        protected override void StartDrag()
        {
            ISplitterDragSource source = host as ISplitterDragSource;
            if (source != null && host.DockPanel != null)
            {
                host.DockPanel.BeginDrag(source, RectangleToScreen(ClientRectangle));
            }
        }
    }
}
