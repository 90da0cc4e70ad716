namespace IReaper.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx, in the form the resource designer writes.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("IReaper.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AllCourse
        {
            get { return ResourceManager.GetString("AllCourse", resourceCulture); }
        }

        internal static string Completed
        {
            get { return ResourceManager.GetString("Completed", resourceCulture); }
        }

        internal static string FailedToCreateFolder
        {
            get { return ResourceManager.GetString("FailedToCreateFolder", resourceCulture); }
        }

        internal static string FileTransferMessageRootCopy
        {
            get { return ResourceManager.GetString("FileTransferMessageRootCopy", resourceCulture); }
        }

        internal static string FileTransferMessageRootMove
        {
            get { return ResourceManager.GetString("FileTransferMessageRootMove", resourceCulture); }
        }

        internal static string HasNewVersion
        {
            get { return ResourceManager.GetString("HasNewVersion", resourceCulture); }
        }

        internal static string Lastest
        {
            get { return ResourceManager.GetString("Lastest", resourceCulture); }
        }

        internal static string Level
        {
            get { return ResourceManager.GetString("Level", resourceCulture); }
        }

        internal static string LoadingLocalCache
        {
            get { return ResourceManager.GetString("LoadingLocalCache", resourceCulture); }
        }

        internal static string New
        {
            get { return ResourceManager.GetString("New", resourceCulture); }
        }

        internal static string NoProxyError
        {
            get { return ResourceManager.GetString("NoProxyError", resourceCulture); }
        }

        internal static string NotExists
        {
            get { return ResourceManager.GetString("NotExists", resourceCulture); }
        }

        internal static string NotExistsAndCreate
        {
            get { return ResourceManager.GetString("NotExistsAndCreate", resourceCulture); }
        }

        internal static string Product
        {
            get { return ResourceManager.GetString("Product", resourceCulture); }
        }

        internal static string Rate
        {
            get { return ResourceManager.GetString("Rate", resourceCulture); }
        }

        internal static string RSSFeeds
        {
            get { return ResourceManager.GetString("RSSFeeds", resourceCulture); }
        }

        internal static string Series
        {
            get { return ResourceManager.GetString("Series", resourceCulture); }
        }

        internal static string SetBrowserWarning
        {
            get { return ResourceManager.GetString("SetBrowserWarning", resourceCulture); }
        }

        internal static string Speaker
        {
            get { return ResourceManager.GetString("Speaker", resourceCulture); }
        }

        internal static string Technology
        {
            get { return ResourceManager.GetString("Technology", resourceCulture); }
        }

        internal static string TheFolder
        {
            get { return ResourceManager.GetString("TheFolder", resourceCulture); }
        }

        internal static string Time
        {
            get { return ResourceManager.GetString("Time", resourceCulture); }
        }

        internal static string Updated
        {
            get { return ResourceManager.GetString("Updated", resourceCulture); }
        }

        internal static string Downloads
        {
            get { return ResourceManager.GetString("Downloads", resourceCulture); }
        }

        internal static string CourseId
        {
            get { return ResourceManager.GetString("CourseId", resourceCulture); }
        }

        internal static string Headline
        {
            get { return ResourceManager.GetString("Headline", resourceCulture); }
        }

        internal static string CourseUrl
        {
            get { return ResourceManager.GetString("CourseUrl", resourceCulture); }
        }

        internal static string Resume
        {
            get { return ResourceManager.GetString("Resume", resourceCulture); }
        }

        internal static string Description
        {
            get { return ResourceManager.GetString("Description", resourceCulture); }
        }

        internal static string Close
        {
            get { return ResourceManager.GetString("Close", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Open
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Open", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap PPT_Small
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PPT_Small", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Code_Small
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Code_Small", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Video_Small
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Video_Small", resourceCulture); }
        }

        internal static System.Drawing.Bitmap qa
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("qa", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mp3
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mp3", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mp4
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mp4", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Zune
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Zune", resourceCulture); }
        }

        internal static System.Drawing.Bitmap PPT_Light
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("PPT_Light", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Code_Light
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Code_Light", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Video_Light2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Video_Light2", resourceCulture); }
        }

        internal static System.Drawing.Bitmap lightqa
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("lightqa", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mp3_Gray
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mp3_Gray", resourceCulture); }
        }

        internal static System.Drawing.Bitmap mp4_Gray
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("mp4_Gray", resourceCulture); }
        }

        internal static System.Drawing.Bitmap Zune_Gray
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Zune_Gray", resourceCulture); }
        }
    }
}
