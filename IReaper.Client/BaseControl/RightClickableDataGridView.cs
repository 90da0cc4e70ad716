/*
 * Keeps a multi-row selection when a press lands on an already selected row, and makes a right
 * press select only the row under the cursor. OnMouseDown stores the pressed row and whether it
 * was selected, and OnMouseUp uses these so that a plain left click on a selected row collapses
 * the selection to that row.
 */
namespace IReaper.BaseControl
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class RightClickableDataGridView : DataGridView
    {
        private IContainer components = null;
        bool isDrag = false;
        /// <summary>
        /// Row hit by the last press, reset to -1 after a release over a row.
        /// </summary>
        private int mouseDownIndex = -1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        // 다음 메서드를 대상으로 코드 편집기를 사용하여 수정하지 마십시오.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public RightClickableDataGridView()
        {
            InitializeComponent();
        }
        public RightClickableDataGridView(IContainer container)
        {
            ///
            /// Windows.Forms 클래스 작성기 디자이너에서 이 호출이 필요합니다.
            ///
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Presses on a selected row bypass the base handler, so the existing selection survives.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTest = this.HitTest(e.X, e.Y);
            mouseDownIndex = hitTest.RowIndex;

            if (hitTest.RowIndex < 0)
            {
                base.OnMouseDown(e);
                return;
            }

            DataGridViewRow clickedRow = this.Rows[hitTest.RowIndex];

            isDrag = clickedRow.Selected;

            if (isDrag == true)
            {
                this.ResetMouseEventArgs();
            }
            else if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                // A right press on an unselected row replaces the whole selection with just that
                // row.
                ClearSelection();

                SetSelectedRowCore(hitTest.RowIndex, true);

                this.ResetMouseEventArgs();
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTest = this.HitTest(e.X, e.Y);

            if (hitTest.RowIndex < 0)
            {
                base.OnMouseUp(e);
                return;
            }

            // Only a left release on the same selected row that was pressed collapses the
            // selection. A release anywhere else is left to the base handler.
            if (isDrag == true && hitTest.RowIndex == mouseDownIndex && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                ClearSelection();
                SetSelectedRowCore(hitTest.RowIndex, true);
            }
            else
            {
                base.OnMouseUp(e);
            }

            mouseDownIndex = -1;
        }
    }
}
