using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("IReaper.Tests")]

namespace IReaper
{
    static class Program
    {
        /// <summary>
        /// Converts the legacy record in the folder (args[1]), then sets the event named args[0]
        /// that the main program waits on.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new ProgressFileDialogBase(args[1]));
            EventWaitHandle handle;
            try
            {
                handle = EventWaitHandle.OpenExisting(args[0]);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // Mono keeps a named event inside one process, so the main program's wait times out.
                handle = new EventWaitHandle(false, EventResetMode.AutoReset, args[0]);
            }
            handle.Set();
            handle.Close();
        }
    }
}
