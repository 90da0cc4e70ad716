/*
 * Exercises feed management against the local test server and the shipped feed list. It covers
 * adding, updating, saving and removing a feed, the protection of persistent feeds, and the images
 * the read-state cell shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IReaper.Command;
using IReaper.Initializer;
using IReaper.RSS;
using NewsComponents;
using NewsComponents.Feed;
using Xunit;

namespace IReaper.Tests
{
    public class RssTests
    {
        public RssTests()
        {
            TestEnvironment.LoadCatalogue();
        }

        static string SavedList()
        {
            // The saved feed list, read back to see whether a feed's link was written or removed.
            return File.ReadAllText(Path.Combine(AbstractInitTask.AppDataFolder, "feeds.xml"));
        }

        [Fact]
        public void AddedFeedIsUpdatedSavedAndRemoved()
        {
            TestEnvironment.StartServer();
            feedsFeed feed = new feedsFeed();
            feed.link = TestEnvironment.ServerPrefix + "rss";
            ManualResetEvent updated = new ManualResetEvent(false);
            // Only this feed's link sets the event, since other feeds may report updates at the
            // same time.
            EventHandler<UpdatedFeedEventArgs> done = delegate(object sender, UpdatedFeedEventArgs e) { if (e.FeedLink == feed.link) updated.Set(); };
            RSSManager.FeedsHandler.UpdatedFeed += done;
            // GetRssFeedFromNetCommand's steps once its dialog gives the feed.
            RSSManager.RegisterFeeds(feed);
            CommandManager.GetCommand(CommandFamily.Command_UpdateRSSFeed).Execute(this, feed);
            RSSManager.SaveFeedList();
            // The update runs asynchronously, so the test waits up to 20 seconds for this feed's
            // update event.
            Assert.True(updated.WaitOne(20000));
            RSSManager.FeedsHandler.UpdatedFeed -= done;

            // Each feed's Tag holds its tree node, whose state and title show the result of the
            // update.
            RSSTreeNode node = (RSSTreeNode)feed.Tag;
            Assert.Equal(RSSTreeNodeStateEnum.Normal, node.RunState);
            Assert.Equal("Catalogue", node.Text);
            // An item read from the served feed, expected to arrive unread.
            Assert.Contains(feed.items, i => i.Id == "1002" && i.Title == "LINQ 查询入门" && !i.BeenRead);
            Assert.Contains(feed.link, SavedList());

            Assert.True(node.CanRemove);
            // Removing drops the feed from the table, detaches its node and rewrites the saved
            // list without it.
            CommandManager.GetCommand(CommandFamily.Command_RemoveRssFeed).Execute(this, feed);
            Assert.False(RSSManager.FeedsHandler.FeedsTable.ContainsKey(feed.link));
            Assert.Null(node.Parent);
            Assert.DoesNotContain(feed.link, SavedList());
        }

        [Fact]
        public void ShippedPersistentFeedIsNotRemoved()
        {
            // The first persistent feed found in the shipped table.
            feedsFeed shipped = RSSManager.FeedsHandler.FeedsTable.Values.First(f => f.persistent);
            Assert.False(((RSSTreeNode)shipped.Tag).CanRemove);
            CommandManager.GetCommand(CommandFamily.Command_RemoveRssFeed).Execute(this, shipped);
            // After the remove command the same feed object is still registered under its link.
            Assert.Same(shipped, RSSManager.FeedsHandler.FeedsTable[shipped.link]);
        }

        [Fact]
        public void ReadCellShowsReadAndUnreadImages()
        {
            DataGridView grid = new DataGridView();
            DataGridViewImageColumn column = new DataGridViewImageColumn();
            column.CellTemplate = new DataGridReadStateCell();
            grid.Columns.Add(column);
            // Boolean cell values become the read and unread images when formatted.
            grid.Rows.Add(true);
            grid.Rows.Add(false);
            Assert.Same(RSSImageResources.Read, grid.Rows[0].Cells[0].FormattedValue);
            Assert.Same(RSSImageResources.UnRead, grid.Rows[1].Cells[0].FormattedValue);
        }
    }
}
