/*
 * Holds the client's user-scoped settings on top of ApplicationSettingsBase. Each property reads
 * and writes the base indexer under its own name and casts the result to its declared type, and
 * its default comes from the DefaultSettingValue attribute when nothing has been saved. One
 * synchronized instance is shared through Default. Before every save, the constructor's handler
 * writes each setting back onto itself, so the provider stores real values and not just whatever
 * it keeps for untouched defaults.
 */
namespace IReaper.Properties
{
    /// <summary>
    /// The program's user settings, in the form the settings designer writes; its defaults stand in the attributes, since Mono's settings provider saves nothing while App.config holds user settings.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Built once, when the type is first used. Synchronized wraps the settings so that indexer
        /// reads and writes from different threads are serialized; every caller going through
        /// Default shares this one object and its loaded values.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// The saving handler is attached per instance, so it runs for the shared Default and for
        /// any other instance created with new.
        /// </summary>
        public Settings()
        {
            // Mono's settings provider writes a setting still at its default as empty: set each one first.
            SettingsSaving += delegate
            {
                // Properties lists one SettingsProperty for each attributed property below, so a
                // new setting added here is covered by the write-back without further code.
                foreach (global::System.Configuration.SettingsProperty property in Properties)
                {
                    // The read loads the value, falling back to the attribute default if nothing
                    // was saved, and the write stores it as an explicitly set value. For example,
                    // MaxThread, never changed, reads 3 and is assigned 3, so the saved file then
                    // holds 3 rather than an entry the provider writes empty.
                    this[property.Name] = this[property.Name];
                }
            };
        }

        public static Settings Default
        {
            // Callers should use this instance rather than new Settings(), so that they all see
            // the same values and the thread wrapper.
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RootPath
        {
            get { return ((string)(this["RootPath"])); }
            set { this["RootPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00000000-0000-0000-0000-000000000000")]
        public global::System.Guid UserID
        {
            // The unboxing cast needs a boxed Guid. The provider converts the attribute string to
            // the declared Guid type when it loads, and the typed setter only stores Guids.
            get { return ((global::System.Guid)(this["UserID"])); }
            set { this["UserID"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public short ProxySelector
        {
            // An unboxing cast to short succeeds only on a boxed short, not on a boxed int, so
            // values must enter through this setter or through the provider's conversion to the
            // declared type.
            get { return ((short)(this["ProxySelector"])); }
            set { this["ProxySelector"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyURI
        {
            get { return ((string)(this["ProxyURI"])); }
            set { this["ProxyURI"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProxyCredentials
        {
            get { return ((string)(this["ProxyCredentials"])); }
            set { this["ProxyCredentials"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8642/")]
        public string PathBase
        {
            get { return ((string)(this["PathBase"])); }
            set { this["PathBase"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8642/download")]
        public string DownloadBaseUrl
        {
            get { return ((string)(this["DownloadBaseUrl"])); }
            set { this["DownloadBaseUrl"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8642/")]
        public string Microsoft
        {
            get { return ((string)(this["Microsoft"])); }
            set { this["Microsoft"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int PathPolicy
        {
            get { return ((int)(this["PathPolicy"])); }
            set { this["PathPolicy"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RemindAllNewCourse
        {
            get { return ((bool)(this["RemindAllNewCourse"])); }
            set { this["RemindAllNewCourse"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public int MaxThread
        {
            get { return ((int)(this["MaxThread"])); }
            set { this["MaxThread"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int ConnectTimeout
        {
            get { return ((int)(this["ConnectTimeout"])); }
            set { this["ConnectTimeout"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int ReadTimeout
        {
            get { return ((int)(this["ReadTimeout"])); }
            set { this["ReadTimeout"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public uint Retry
        {
            // Declared uint, so a negative retry count cannot be stored through this setter.
            get { return ((uint)(this["Retry"])); }
            set { this["Retry"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public int RetryInterval
        {
            get { return ((int)(this["RetryInterval"])); }
            set { this["RetryInterval"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoUnzip
        {
            get { return ((bool)(this["AutoUnzip"])); }
            set { this["AutoUnzip"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseInternalWebBrowser
        {
            get { return ((bool)(this["UseInternalWebBrowser"])); }
            set { this["UseInternalWebBrowser"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool AutoRSSUpdate
        {
            get { return ((bool)(this["AutoRSSUpdate"])); }
            set { this["AutoRSSUpdate"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int RssUpdateInterval
        {
            get { return ((int)(this["RssUpdateInterval"])); }
            set { this["RssUpdateInterval"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int RemoveItemsOlderThan
        {
            get { return ((int)(this["RemoveItemsOlderThan"])); }
            set { this["RemoveItemsOlderThan"] = value; }
        }
    }
}
