/*
 * A docked panel with the shared feed tree above and the selected feed's items in a grid below.
 * Selecting a node publishes it to Core.CoreData and rebinds the grid. Update events from
 * RSSManager's handler rebind the grid only for the selected feed. Double-clicking a row marks the
 * item read and opens its link.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IReaper.Browser;
using IReaper.CommonGui;
using NewsComponents;
using NewsComponents.Feed;
using WeifenLuo.WinFormsUI.Docking;

namespace IReaper.RSS
{
    /// <summary>
    /// The feed tree with its toolbar, and the items of the selected feed. Selecting a node
    /// publishes it as ActiveItem (and whether it is a feed as FeedSelected); opening an item marks
    /// it read and shows its page.
    /// </summary>
    public class RSSItemTreePanel : iReaperDockContent
    {
        private IContainer components = null;
        private RSSTreeViewToolStrip toolStripFeeds;
        private SplitContainer splitContainer;
        private TreeView treeViewFeeds;
        private DataGridView dataGridViewItems;
        private DataGridViewImageColumn columnRead;
        private DataGridViewTextBoxColumn columnTitle;
        private DataGridViewTextBoxColumn columnDate;

        public RSSItemTreePanel()
        {
            InitializeComponent();
            treeViewFeeds.ImageList = RSSImageResources.RSSTreeImageList;
            // FeedsNode is a single static node, and a TreeNode can sit in only one tree at a
            // time, so this shared root ties the feed list to one panel instance.
            treeViewFeeds.Nodes.Add(RSSManager.FeedsNode);
            RSSManager.FeedsNode.Expand();
            RSSManager.FeedsHandler.UpdatedFeed += new EventHandler<UpdatedFeedEventArgs>(FeedsHandler_UpdatedFeed);
        }

        private void treeViewFeeds_AfterSelect(object sender, TreeViewEventArgs e)
        {
            RSSTreeNode node = e.Node as RSSTreeNode;
            Core.CoreData[CoreDataType.ActiveItem] = node;
            // The root is a plain TreeNode, so selecting it gives null. ActiveItem then becomes
            // null, FeedSelected becomes false and the grid is cleared.
            Core.CoreData[CoreDataType.FeedSelected] = node != null;
            ShowItems();
        }

        private void ShowItems()
        {
            RSSTreeNode node = treeViewFeeds.SelectedNode as RSSTreeNode;
            // The grid is bound straight to the feed's items list, so binding it again is how
            // fresh items appear.
            dataGridViewItems.DataSource = node == null ? null : node.Feed.items;
        }

        private void FeedsHandler_UpdatedFeed(object sender, UpdatedFeedEventArgs e)
        {
            RSSTreeNode node = treeViewFeeds.SelectedNode as RSSTreeNode;
            // Matching on the link keeps updates of other feeds from rebinding, and so resetting,
            // the grid the user is looking at.
            if (node != null && node.Feed.link == e.FeedLink)
            {
                ShowItems();
            }
        }

        private void dataGridViewItems_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the column header row, which has no item.
            if (e.RowIndex < 0)
            {
                return;
            }
            NewsItem item = (NewsItem)dataGridViewItems.Rows[e.RowIndex].DataBoundItem;
            item.BeenRead = true;
            // The cell's image reflects BeenRead, and redrawing the row makes the item show as
            // read at once.
            dataGridViewItems.InvalidateRow(e.RowIndex);
            BrowserManager.OpenWebsite(item.Link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStripFeeds = new RSSTreeViewToolStrip(this.components);
            this.splitContainer = new SplitContainer();
            this.treeViewFeeds = new TreeView();
            this.dataGridViewItems = new DataGridView();
            this.columnRead = new DataGridViewImageColumn();
            this.columnTitle = new DataGridViewTextBoxColumn();
            this.columnDate = new DataGridViewTextBoxColumn();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewItems)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripFeeds
            // 
            this.toolStripFeeds.Name = "toolStripFeeds";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.treeViewFeeds);
            this.splitContainer.Panel2.Controls.Add(this.dataGridViewItems);
            // 
            // treeViewFeeds
            // 
            this.treeViewFeeds.Dock = DockStyle.Fill;
            this.treeViewFeeds.HideSelection = false;
            this.treeViewFeeds.Name = "treeViewFeeds";
            this.treeViewFeeds.AfterSelect += new TreeViewEventHandler(this.treeViewFeeds_AfterSelect);
            // 
            // dataGridViewItems
            // 
            this.dataGridViewItems.AllowUserToAddRows = false;
            this.dataGridViewItems.AllowUserToDeleteRows = false;
            this.dataGridViewItems.AutoGenerateColumns = false;
            this.dataGridViewItems.Columns.AddRange(new DataGridViewColumn[] {
            this.columnRead,
            this.columnTitle,
            this.columnDate});
            this.dataGridViewItems.Dock = DockStyle.Fill;
            this.dataGridViewItems.Name = "dataGridViewItems";
            this.dataGridViewItems.ReadOnly = true;
            this.dataGridViewItems.RowHeadersVisible = false;
            this.dataGridViewItems.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewItems.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewItems_CellDoubleClick);
            // 
            // columnRead
            // 
            this.columnRead.CellTemplate = new DataGridReadStateCell();
            this.columnRead.DataPropertyName = "BeenRead";
            this.columnRead.HeaderText = "";
            this.columnRead.Name = "columnRead";
            this.columnRead.Width = 24;
            // 
            // columnTitle
            // 
            this.columnTitle.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnTitle.DataPropertyName = "Title";
            this.columnTitle.HeaderText = "标题";
            this.columnTitle.Name = "columnTitle";
            // 
            // columnDate
            // 
            this.columnDate.DataPropertyName = "Date";
            this.columnDate.HeaderText = "日期";
            this.columnDate.Name = "columnDate";
            // 
            // RSSItemTreePanel
            // 
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.toolStripFeeds);
            this.DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight;
            this.Name = "RSSItemTreePanel";
            this.ShowHint = DockState.DockLeft;
            this.Text = "RSS";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
