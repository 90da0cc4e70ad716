namespace IReaper.Properties
{
    /// <summary>
    /// Strongly typed access to StringResources.resx, in the form the resource designer writes.
    /// </summary>
    internal class StringResources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("IReaper.Properties.StringResources", typeof(StringResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BeginConvert
        {
            get { return ResourceManager.GetString("BeginConvert", resourceCulture); }
        }

        internal static string BeginDownload
        {
            get { return ResourceManager.GetString("BeginDownload", resourceCulture); }
        }

        internal static string Checking
        {
            get { return ResourceManager.GetString("Checking", resourceCulture); }
        }

        internal static string CourseRemind
        {
            get { return ResourceManager.GetString("CourseRemind", resourceCulture); }
        }

        internal static string Downloading
        {
            get { return ResourceManager.GetString("Downloading", resourceCulture); }
        }

        internal static string ERROR_GetInfoXML
        {
            get { return ResourceManager.GetString("ERROR_GetInfoXML", resourceCulture); }
        }

        internal static string Failed
        {
            get { return ResourceManager.GetString("Failed", resourceCulture); }
        }

        internal static string ISOVER
        {
            get { return ResourceManager.GetString("ISOVER", resourceCulture); }
        }

        internal static string InitDownloadEngine
        {
            get { return ResourceManager.GetString("InitDownloadEngine", resourceCulture); }
        }
    }
}
