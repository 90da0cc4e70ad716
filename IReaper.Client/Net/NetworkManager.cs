/*
 * Keeps the process-wide default web proxy in line with the ProxySelector setting and sets the
 * per-host connection limit. The static constructor runs on first use of the class, applies the
 * current selector and subscribes to SettingChanging. That event fires before the new value is
 * stored, so the handler reads e.NewValue rather than the setting.
 */
using System;

using IReaper.Properties;
using System.Configuration;
using System.Net;
using System.Net.Cache;

namespace IReaper.Net
{
    public class NetworkManager
    {
        static NetworkManager()
        {
            Settings.Default.SettingChanging += new SettingChangingEventHandler(Default_SettingChanging);
            ProxySelector selector = (ProxySelector)Settings.Default.ProxySelector;
            SetProxy(selector);
        }

        static void Default_SettingChanging(object sender, SettingChangingEventArgs e)
        {
            if (e.SettingName == "ProxySelector")
            {
                SetProxy((ProxySelector)e.NewValue);
            }
        }

        private static void SetProxy(ProxySelector Selector)
        {
            switch (Selector)
            {
                case ProxySelector.IE:
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                    break;
                case ProxySelector.None:
                    WebRequest.DefaultWebProxy = null;
                    break;
                case ProxySelector.UserSpecified:
                    WebProxy proxy = new WebProxy();
                    proxy.Address = new Uri(Settings.Default.ProxyURI);
                    NetworkCredential crential = null;
                    // ProxyCredentials is read as "name:secret"; anything that does not split into
                    // exactly two parts, including a secret containing a colon, leaves the proxy
                    // without credentials.
                    string[] cs = Settings.Default.ProxyCredentials.Split(':');
                    if (cs.Length == 2)
                    {
                        crential = new NetworkCredential();
                        crential.UserName = cs[0];
                        crential.Password = cs[1];
                    }
                    proxy.Credentials = crential;
                    WebRequest.DefaultWebProxy = proxy;
                    break;
                default:
                    break;
            }
        }

        public static void SetConnectionLimit()
        {
            // Affects service points created after this call.
            ServicePointManager.DefaultConnectionLimit = 20;
        }

    }
}
