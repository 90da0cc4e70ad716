using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mime;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using IReaper.FileData;
using IReaper.Net;
using IReaper.Properties;

namespace IReaper.Running
{
    /// <summary>
    /// Downloads queued course files over HTTP, at most MaxThread at a time, each on a thread of its
    /// own. A file walks the LifetimePosition steps in order and keeps Read and Length in its record,
    /// so a stopped download goes on from Read; its RunState tells the lists how it stands.
    /// </summary>
    public static class DownloadEngine
    {
        /// <summary>
        /// Carried by a file's name until its download is complete.
        /// </summary>
        const string PartExtension = ".part";

        public static event FileDownloadFinishedEventHandler FileDownloadFinished;

        static readonly List<CourseFileData> queue = new List<CourseFileData>();
        static readonly List<CourseFileData> running = new List<CourseFileData>();
        static bool paused;

        public static void Init()
        {
            // Also applies the proxy of the settings, in NetworkManager's static constructor.
            NetworkManager.SetConnectionLimit();
        }

        /// <summary>
        /// A file can be queued unless it is finished, queued or running.
        /// </summary>
        public static bool CanDownload(CourseFileData File)
        {
            return File != null && !CourseFileData.IsCourseFileFinished(File) &&
                (File.RunState == RunningStatue.Created || File.RunState == RunningStatue.Stopped ||
                File.RunState == RunningStatue.Error);
        }

        /// <summary>
        /// Gives the file a record and queues it; it starts at EndAddCourseFileData or
        /// ResumeDownloadEngine.
        /// </summary>
        public static void AddCourseFileData(CourseFileData File)
        {
            lock (queue)
            {
                if (!CanDownload(File))
                    return;
                CourseFileDataManager.ApplyNewStorage(ref File.Storage);
                File.Message = "";
                if (File.LifetimeStatue == LifetimePosition.TaskCreated)
                {
                    File.Storage.LifetimeStatue = LifetimePosition.DownloadCreated;
                }
                File.RunState = RunningStatue.RunRequest;
                queue.Add(File);
            }
        }

        public static void EndAddCourseFileData()
        {
            StartQueued();
        }

        /// <summary>
        /// No queued file starts until ResumeDownloadEngine. With stopRunning, the running downloads
        /// are stopped too (this returns once they have), and go on when the engine resumes.
        /// </summary>
        public static void PauseDownloadEngine(bool stopRunning)
        {
            lock (queue)
            {
                paused = true;
                if (!stopRunning)
                    return;
                foreach (CourseFileData file in running)
                {
                    file.RunState = RunningStatue.StopRequest;
                }
                while (running.Count > 0)
                {
                    Monitor.Wait(queue);
                }
            }
        }

        public static void ResumeDownloadEngine()
        {
            lock (queue)
            {
                paused = false;
            }
            StartQueued();
        }

        static void StartQueued()
        {
            lock (queue)
            {
                while (!paused && queue.Count > 0 && running.Count < Settings.Default.MaxThread)
                {
                    CourseFileData file = queue[0];
                    queue.RemoveAt(0);
                    // A file removed while it waited is Created again and stays out.
                    if (file.RunState != RunningStatue.RunRequest)
                        continue;
                    running.Add(file);
                    file.RunState = RunningStatue.Running;
                    new Thread(Run) { IsBackground = true, Name = "Download " + file.RemotePath }.Start(file);
                }
            }
        }

        /// <summary>
        /// Tries the file until it is done, stopped or out of retries; each try goes on from Read.
        /// </summary>
        static void Run(object state)
        {
            CourseFileData file = (CourseFileData)state;
            for (uint attempt = 0; file.RunState == RunningStatue.Running; attempt++)
            {
                try
                {
                    Download(file);
                }
                catch (Exception e)
                {
                    if (file.RunState != RunningStatue.Running)
                        break;
                    if (attempt >= Settings.Default.Retry)
                    {
                        file.Message = e.Message;
                        file.RunState = RunningStatue.Error;
                    }
                    else
                    {
                        Thread.Sleep(Settings.Default.RetryInterval * 1000);
                    }
                }
            }
            lock (queue)
            {
                running.Remove(file);
                if (file.RunState == RunningStatue.StopRequest)
                {
                    file.RunState = RunningStatue.RunRequest;
                    queue.Insert(0, file);
                }
                Monitor.PulseAll(queue);
            }
            StartQueued();
        }

        /// <summary>
        /// Takes the file from the step it stands at to DownloadProcessed; returns early when its
        /// RunState leaves Running.
        /// </summary>
        static void Download(CourseFileData file)
        {
            if (file.LifetimeStatue < LifetimePosition.DownloadFinished)
            {
                if (!File.Exists(file.FilePath))
                {
                    file.Storage.Read = 0;
                }
                if (file.Storage.Read == 0 || file.Storage.Read < file.Storage.Length)
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(file.RemotePath);
                    request.Timeout = Settings.Default.ConnectTimeout;
                    request.ReadWriteTimeout = Settings.Default.ReadTimeout;
                    if (file.Storage.Read > 0)
                    {
                        request.AddRange(file.Storage.Read);
                    }
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        // Anything but a partial answer is the whole file: it starts over.
                        if (response.StatusCode != HttpStatusCode.PartialContent && !CreateLocalFile(file, response))
                            return;
                        if (!Step(file, LifetimePosition.Downloading) || !Receive(file, response))
                            return;
                    }
                }
                if (file.Storage.Read < file.Storage.Length)
                    throw new IOException(file.FilePath + ": " + file.Storage.Read + " / " + file.Storage.Length);
                if (!Step(file, LifetimePosition.DownloadFinished))
                    return;
            }
            if (file.LifetimeStatue < LifetimePosition.ExtensionChange)
            {
                string name = file.FileName;
                if (name.EndsWith(PartExtension))
                {
                    string target = Path.Combine(file.RootPath, name.Substring(0, name.Length - PartExtension.Length));
                    File.Delete(target);
                    File.Move(file.FilePath, target);
                    file.FileName = Path.GetFileName(target);
                }
                if (!Step(file, LifetimePosition.ExtensionChange))
                    return;
            }
            if (file.LifetimeStatue <= LifetimePosition.UnCompressing && file.FileType == FileType.Code &&
                Settings.Default.AutoUnzip && Path.GetExtension(file.FileName).ToLowerInvariant() == ".zip")
            {
                if (!Step(file, LifetimePosition.UnCompressing))
                    return;
                new FastZip().ExtractZip(file.FilePath, file.RootPath, null);
            }
            if (!Step(file, LifetimePosition.DownloadProcessed))
                return;
            file.RunState = RunningStatue.Finished;
            FileDownloadFinishedEventHandler handler = FileDownloadFinished;
            if (handler != null)
            {
                handler(file);
            }
        }

        /// <summary>
        /// Moves the file to the step, unless it was stopped or removed meanwhile.
        /// </summary>
        static bool Step(CourseFileData file, LifetimePosition step)
        {
            if (file.RunState != RunningStatue.Running)
                return false;
            file.LifetimeStatue = step;
            return true;
        }

        /// <summary>
        /// Names the file as the server does (a part name until it is complete) and makes it, in its
        /// folder, at the remote length.
        /// </summary>
        static bool CreateLocalFile(CourseFileData file, HttpWebResponse response)
        {
            string disposition = response.Headers["Content-Disposition"];
            string name = string.IsNullOrEmpty(disposition) ?
                response.ResponseUri.LocalPath : new ContentDisposition(disposition).FileName;
            file.Storage.Read = 0;
            file.Storage.Length = response.ContentLength;
            file.FileName = Path.GetFileName(name) + PartExtension;
            Directory.CreateDirectory(file.RootPath);
            using (FileStream local = File.Create(file.FilePath))
            {
                local.SetLength(file.Storage.Length);
            }
            return Step(file, LifetimePosition.LocalFileCreated);
        }

        /// <summary>
        /// Writes the answer into the file from Read on, keeping Read in the record about once a
        /// second; false when the file's RunState left Running on the way.
        /// </summary>
        static bool Receive(CourseFileData file, HttpWebResponse response)
        {
            byte[] buffer = new byte[8192];
            int kept = Environment.TickCount;
            using (Stream remote = response.GetResponseStream())
            using (FileStream local = new FileStream(file.FilePath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
            {
                local.Position = file.Storage.Read;
                int count;
                while ((count = remote.Read(buffer, 0, buffer.Length)) > 0)
                {
                    local.Write(buffer, 0, count);
                    file.Storage.Read += count;
                    bool stopped = file.RunState != RunningStatue.Running;
                    if (stopped || Environment.TickCount - kept > 1000)
                    {
                        local.Flush();
                        CourseFileDataManager.UpdateCourseFileDataStorage(file.Storage);
                        kept = Environment.TickCount;
                    }
                    if (stopped)
                        return false;
                }
            }
            return true;
        }
    }
}
