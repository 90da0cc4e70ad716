using System;
using System.Drawing;
using System.Windows.Forms;

namespace IReaper.RSS
{
    /// <summary>
    /// Images of the feed toolbar (keyed by RSSToolStripItemEnum), of the feed nodes (keyed by
    /// RSSTreeNodeStateEnum) and of an item's read state; blank placeholders.
    /// </summary>
    public static class RSSImageResources
    {
        public static readonly Image Read = new Bitmap(16, 16);
        public static readonly Image UnRead = new Bitmap(16, 16);
        public static readonly ImageList RSSToolStripImageList = new ImageList();
        public static readonly ImageList RSSTreeImageList = new ImageList();

        static RSSImageResources()
        {
            foreach (string key in Enum.GetNames(typeof(RSSToolStripItemEnum)))
            {
                RSSToolStripImageList.Images.Add(key, new Bitmap(16, 16));
            }
            foreach (string key in Enum.GetNames(typeof(RSSTreeNodeStateEnum)))
            {
                RSSTreeImageList.Images.Add(key, new Bitmap(16, 16));
            }
        }
    }
}
