using System;
using System.IO;
using System.Windows.Forms;
using IReaper.Initializer;
using IReaper.Net;
using IReaper.Properties;

namespace IReaper
{
    static class Program
    {
        /// <summary>
        /// Asks for the download folder and proxy while the folder doesn't exist (Cancel ends the
        /// program), applies the proxy setting, runs the init tasks, then shows the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!Directory.Exists(Settings.Default.RootPath))
            {
                Application.Run(new StartUpCriticalCheck());
                if (!Directory.Exists(Settings.Default.RootPath))
                {
                    return;
                }
            }
            NetworkManager.SetConnectionLimit();
            Application.Run(new InitManager());
            Application.Run(new MainForm());
        }
    }
}
