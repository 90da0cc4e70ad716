/*
 * Toolbar over the RSS tree with Add, Update All, Update and Remove buttons, each turning a click
 * into a command looked up from CommandManager. Button availability follows Core.CoreData: it
 * reacts to changes of the selected-feed flag, the active item and the active plugin. Update and
 * Update All share one click handler and are told apart by the Tag string. The CoreData handler is
 * attached in CustomInit and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IReaper.Command;
using IReaper.RSS;
using NewsComponents.Feed;

namespace IReaper.CommonGui
{
    public class RSSTreeViewToolStrip : ToolStrip
    {

        private ToolStripButton toolStripButtonUpdate;
        private ToolStripButton toolStripButtonUpdateAll;
        private ToolStripButton toolStripButtonRemove;
        private ToolStripButton toolStripButtonAdd;
        private IContainer components = null;

        public RSSTreeViewToolStrip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor calls CustomInit, so a strip built with the parameterless
        /// constructor gets no images and no CoreData subscription.
        /// </summary>
        public RSSTreeViewToolStrip(IContainer container)
        {
           
            container.Add(this);

            InitializeComponent();

            CustomInit();
        }

        private void AddFeed(object sender, EventArgs e)
        {
            CommandBase command = CommandManager.GetCommand(CommandFamily.Command_GetRssFeedFromNet);
            command.Execute(this, null);
        }

        /// <summary>
        /// Images are looked up by enum names, so each ImageKey must match an entry name in the
        /// shared RSS image list.
        /// </summary>
        private void CustomInit()
        {
            //订阅应用程序数据改变Event,当编辑选中对象的时候需要改变可操作性
            Core.CoreData.PropertyChanged += new PropertyChangedEventHandler(CoreData_PropertyChanged);

            ImageList = RSSImageResources.RSSToolStripImageList;
            toolStripButtonAdd.ImageKey = RSSToolStripItemEnum.Add.ToString();
            toolStripButtonRemove.ImageKey = RSSToolStripItemEnum.Remove.ToString();
            toolStripButtonUpdate.ImageKey = RSSToolStripItemEnum.Update.ToString();
            toolStripButtonUpdateAll.ImageKey = RSSToolStripItemEnum.UpdateAll.ToString();

           
        }

        /// <summary>
        /// Dispatches on the changed property name; any other property is ignored.
        /// </summary>
        void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CoreDataType.FeedSelected.ToString())
            {

                bool feedSelected = (bool)Core.CoreData[CoreDataType.FeedSelected];

                toolStripButtonUpdateAll.Enabled = feedSelected;
            }
            else
                if (e.PropertyName == CoreDataType.ActiveItem.ToString())
                {
                    //当前选中的目标改变
                    UpdateComponentEnable();
                }
                else
                    if (e.PropertyName == CoreDataType.ActivePluginChanged.ToString())
                    {
                        //当前选中的目标改变
                        object plugin = Core.CoreData[CoreDataType.ActivePluginChanged];
                        // Leaving the RSS panel disables Remove and Update; they are enabled again
                        // when the active item changes to an RSSTreeNode.
                        bool isRSSTabPanel = plugin is RSSItemTreePanel;
                        if (!isRSSTabPanel)
                        {
                            this.toolStripButtonRemove.Enabled = false;
                            this.toolStripButtonUpdate.Enabled = false;
                            
                        }
                    }

        }

        #region 更新按钮状态

        /// <summary>
        /// Update and Remove are enabled together, only when the active item is an RSSTreeNode;
        /// null or any other object disables both.
        /// </summary>
        private void UpdateComponentEnable()
        {
            bool activeItemValide = false;

            RSSTreeNode activeItem = Core.CoreData[CoreDataType.ActiveItem] as RSSTreeNode;

            if (activeItem != null)
            {
                activeItemValide = true;
            }

            toolStripButtonUpdate.Enabled = activeItemValide ;
            toolStripButtonRemove.Enabled = activeItemValide;
        }

        #endregion

        private void UpdateFeeds(object sender, EventArgs e)
        {
        
            //需要检查是单个Feed自动更新还是全部Feed自动更新
            bool updateSelectedRSSfeed = true;

            ToolStripItem item = sender as ToolStripItem;
            if (item!=null)
            {
                // Update All carries the Tag "All"; the plain Update button has no Tag, so it
                // refreshes only the active node's feed.
                updateSelectedRSSfeed = item.Tag as string != "All";
            }

            CommandBase command = CommandManager.GetCommand(CommandFamily.Command_UpdateRSSFeed);

            if (updateSelectedRSSfeed)
            {
                RSSTreeNode activeRSSTreeNode = Core.CoreData[CoreDataType.ActiveItem] as RSSTreeNode;
                if (activeRSSTreeNode == null)
                {
                    return;
                }
                feedsFeed selectedFeed = activeRSSTreeNode.Feed;

                if (selectedFeed == null)
                {
                    return;
                }
                else
                {
                    command.ExecuteAsync(this, selectedFeed);
                }
            }
            else
            {
                feedsFeed[] toUpdateFeeds = new feedsFeed[RSSManager.FeedsHandler.FeedsTable.Count];
                RSSManager.FeedsHandler.FeedsTable.Values.CopyTo(toUpdateFeeds, 0);
                // Because feedsFeed[] converts to object[], the array itself becomes the command's
                // paras, so the update command sees each feed as a separate argument.
                command.ExecuteAsync(this, toUpdateFeeds);
            }
        }

        private void RemoveFeeds(object sender, EventArgs e)
        {
            RSSTreeNode node = Core.CoreData[CoreDataType.ActiveItem] as RSSTreeNode;
            if (node == null)
            {
                return;
            }

            // Nodes that report CanRemove as false are skipped before any command is looked up.
            if (node.CanRemove == false)
            {
                return;
            }
            feedsFeed feed = node.Feed;

    

            CommandBase command = CommandManager.GetCommand(CommandFamily.Command_RemoveRssFeed);
            command.Execute(this, feed);


        }

        protected override void Dispose(bool disposing)
        {
            // Detaches from the shared CoreData event so the disposed strip no longer receives
            // property changes.
            Core.CoreData.PropertyChanged -= new PropertyChangedEventHandler(CoreData_PropertyChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each button's text and image come from resources; the Add, Update All, Update, Remove
        /// order in AddRange is the order shown on the strip.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RSSTreeViewToolStrip));
            this.toolStripButtonUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpdateAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            // 
            // toolStripButtonUpdate
            // 
            resources.ApplyResources(this.toolStripButtonUpdate, "toolStripButtonUpdate");
            this.toolStripButtonUpdate.Name = "toolStripButtonUpdate";
            this.toolStripButtonUpdate.Click += new System.EventHandler(this.UpdateFeeds);
            // 
            // toolStripButtonUpdateAll
            // 
            resources.ApplyResources(this.toolStripButtonUpdateAll, "toolStripButtonUpdateAll");
            this.toolStripButtonUpdateAll.Name = "toolStripButtonUpdateAll";
            this.toolStripButtonUpdateAll.Tag = "All";
            this.toolStripButtonUpdateAll.Click += new System.EventHandler(this.UpdateFeeds);
            // 
            // toolStripButtonRemove
            // 
            resources.ApplyResources(this.toolStripButtonRemove, "toolStripButtonRemove");
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.RemoveFeeds);
            // 
            // toolStripButtonAdd
            // 
            resources.ApplyResources(this.toolStripButtonAdd, "toolStripButtonAdd");
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";
            this.toolStripButtonAdd.Click += new System.EventHandler(this.AddFeed);
            // 
            // RSSTreeViewToolStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAdd,
            this.toolStripButtonUpdateAll,
            this.toolStripButtonUpdate,
            this.toolStripButtonRemove});
            this.ResumeLayout(false);

        }


     
    }
}
