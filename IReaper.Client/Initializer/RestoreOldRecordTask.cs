/*
 * If an old ".data" record exists in the download root, starts the recovery program to convert it.
 * It then waits up to a minute for a named event and reports success or failure.
 */
using System;
using System.Threading;
using IReaper.Properties;
using System.IO;
using System.Diagnostics;

namespace IReaper.Initializer
{
    public class RestoreOldRecordTask : AbstractInitTask
    {
        protected override void JobContent()
        {
            var oldRecord = Path.Combine(Settings.Default.RootPath, ".data");
            if (!File.Exists(oldRecord))
                return;
            EventWaitHandle handle = null;
            try
            {
                // A fresh GUID names the event, so only a process given this name can signal it.
                var guid = Guid.NewGuid();
                var name = guid.ToString();
                handle = new EventWaitHandle(false, EventResetMode.AutoReset, name);
                String rootArg = Settings.Default.RootPath;
                // Doubles a trailing backslash so it does not escape the closing quote when the
                // argument line is parsed.
                if (rootArg.EndsWith("\\"))
                    rootArg += "\\";
                Process proc = Process.Start(@".\Recovery\IReaper.exe", name + " \"" + rootArg + "\"");
                // Only the process handle is released; the program keeps running.
                if (proc != null)
                    proc.Dispose();
                InitManager.SetMessage(StringResources.BeginConvert);
                // A timeout after 60 seconds reports failure.
                if (handle.WaitOne(60 * 1000, false))
                {
                    InitManager.SetMessage(StringResources.ISOVER);
                }
                else
                    InitManager.SetMessage(StringResources.Failed);
            }
            catch (Exception e)
            {
                InitManager.SetException(e);
            }
            finally
            {
                if (handle != null)
                    handle.Close();
            }
        }
    }
}
