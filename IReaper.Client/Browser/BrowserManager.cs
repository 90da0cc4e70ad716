using System;
using System.Diagnostics;
using System.Windows.Forms;
using IReaper.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace IReaper.Browser
{
    /// <summary>
    /// Opens web pages: in the program's own browser panel when UseInternalWebBrowser is set, else
    /// with the desktop's opener.
    /// </summary>
    public static class BrowserManager
    {
        private static WebBrowserPanel panel;

        public static void OpenWebsite(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                OpenWebsite(uri);
            }
        }

        public static void OpenWebsite(Uri uri)
        {
            DockPanel dockPanel = Core.CoreData[CoreDataType.DockPanel] as DockPanel;
            if (Settings.Default.UseInternalWebBrowser && dockPanel != null)
            {
                if (panel == null || panel.IsDisposed)
                {
                    panel = new WebBrowserPanel();
                }
                panel.Show(dockPanel, DockState.Document);
                panel.Navigate(uri);
            }
            else
            {
                OpenWithDesktop(uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Hands a page or a document to the desktop's opener; on Unix that is xdg-open, since Mono
        /// finds no handler for a plain Process.Start of a path or address.
        /// </summary>
        public static void OpenWithDesktop(string target)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + target.Replace("\"", "\\\"") + "\"");
            }
            else
            {
                Process.Start(target);
            }
        }
    }

    /// <summary>
    /// The program's own browser panel.
    /// </summary>
    public class WebBrowserPanel : iReaperDockContent
    {
        private readonly WebBrowser browser = new WebBrowser();

        public WebBrowserPanel()
        {
            browser.Dock = DockStyle.Fill;
            browser.Navigated += delegate { Text = browser.DocumentTitle; };
            Controls.Add(browser);
            Text = "Web";
        }

        public void Navigate(Uri uri)
        {
            browser.Navigate(uri);
        }
    }

    /// <summary>
    /// What started a navigation.
    /// </summary>
    [Flags]
    public enum UrlContext
    {
        None = 0,
        UserInitiated = 0x1,
        UserRequested = 0x2,
        HtmlDialog = 0x4
    }
}
