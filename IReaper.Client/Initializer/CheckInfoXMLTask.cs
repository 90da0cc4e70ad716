/*
 * Checks whether the course index on the server is newer than the local copy and, if so, downloads
 * and unpacks it. JobContent skips the check when no network is available; otherwise it sends a
 * GET with If-Modified-Since set to the local index's write time. A 304 answer sets the result to
 * "NotModified". A zip answer is saved to a temporary file with progress messages, unpacked into
 * the application data folder, moved over the index file and stamped with the server's
 * Last-Modified time, which becomes the next request's condition. Any failure is passed to
 * InitManager.SetException.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using IReaper.Properties;
using ICSharpCode.SharpZipLib.Zip;

namespace IReaper.Initializer
{
    /// <summary>
    /// 功能：IndexTask检查Course.xml是否为最新，否则下载信息。
    /// 类型：完全受监视<see cref="IReaper.Initializer.InitManager"/>
    /// 返回：null | "Modified" | "NotModified"
    /// </summary>
    public class CheckInfoXMLTask : AbstractInitTask
    {
        #region Private Members

        /// <summary>
        /// Held as fields so JobContent's finally can close them whichever step failed.
        /// </summary>
        private HttpWebRequest request;
        private HttpWebResponse response;
        private FileStream fsStream;

        public static String IndexPath = null, // index.zip文件路径
                             InfoXmlPath = null; // Course.xml文件路径
        private static String _IndexTmpPath = null; // 用于下载的临时文件
        private static DateTime MinValue = new DateTime(1970, 1, 1); // 定义为1970年1月1日，其实为最小值的代替

        #endregion

        static CheckInfoXMLTask()
        {
            IndexPath = Path.Combine(AppDataFolder, IndexFileName);
            InfoXmlPath = Path.Combine(AppDataFolder, DataFileName);
            _IndexTmpPath = IndexPath + ".tmp";
        }

        /// <summary>
        /// 执行本次的初始化任务
        /// </summary>
        protected override void JobContent()
        {
            try
            {
                InitManager.SetMessage(StringResources.Checking);

                // 判断网络连接是否可用
                if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
                {
                    // With no network no request is made and resultObj stays unset.
                    return;
                }
                DateTime time = LastModifiedDate();
                ConditionalGet(time);
            }
            catch (Exception e)
            {
                InitManager.SetException(e);
            }
            finally
            {
                if (response != null)
                    response.Close();
                if (fsStream != null)
                    fsStream.Close();
            }
        }

        private DateTime LastModifiedDate()
        {
            FileInfo info = new FileInfo(IndexPath);
            DateTime time;
            if (!info.Exists)
            {
                // Without a local index the request asks for any copy newer than 1970, so the
                // server sends the file.
                time = MinValue;
            }
            else
                time = info.LastWriteTime;
            return time;
        }

        /// <summary>
        /// 请求信息XML文件
        /// </summary>
        /// <param name="LocalDate">本地文件的修改时间</param>
        private void ConditionalGet(DateTime LocalDate)
        {
            String uri = Settings.Default.PathBase + IndexFileName;
            request = (HttpWebRequest)HttpWebRequest.Create(uri);

            // 设置条件请求
            request.IfModifiedSince = LocalDate;
            request.Method = "GET";

            // 提出请求
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception ex)
            {
                // HttpWebRequest throws WebException for non-success statuses such as 304; a
                // response carried in the exception becomes the answer, and only failures without
                // one are rethrown.
                System.Net.WebException exception = ex as System.Net.WebException;
                if (exception != null && exception.Response != null)
                {
                    response = (HttpWebResponse)exception.Response;
                }
                else
                {
                    throw;
                }
            }

            if (response.StatusCode == HttpStatusCode.NotModified)
            {
                response.Close();
                resultObj = "NotModified";
            }
            else
            {
                // 判断请求结果
                if (response.ContentLength == -1)
                {
                    // An unknown content length counts as a failed request, reported with the
                    // server's status text and code.
                    throw new ApplicationException(StringResources.ERROR_GetInfoXML + response.StatusDescription + "(" + response.StatusCode.ToString() + ")");
                    // 请求出问题
                }
                else
                {
                    // 请求正常
                    if (response.ContentType == "application/x-zip-compressed")
                    {
                        // Reached only for a zip body; any other content type ends the task with
                        // resultObj unset and no error.
                        InitManager.SetMessage(StringResources.BeginDownload + DataFileName);
                        // 文件格式正常
                        DateTime time = response.LastModified; // 记录请求结果的修改时间
                        Stream st = response.GetResponseStream(); // 读取请求流
                        try
                        {
                            fsStream = new FileStream(_IndexTmpPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                            Int64 length = response.ContentLength;
                            Byte[] buff = new Byte[1024];
                            // The temporary file is sized up front, and the loop runs until its
                            // position reaches the announced length; a stream that ends early
                            // throws EndOfStreamException.
                            fsStream.SetLength(response.ContentLength);
                            Int32 readBytes = 0;
                            while (fsStream.Position < length)
                            {
                                readBytes = st.Read(buff, 0, buff.Length);
                                if (readBytes <= 0)
                                    throw new EndOfStreamException();
                                fsStream.Write(buff, 0, readBytes);
                                // Example: with a length of 2048, the first 1024-byte read reports
                                // 50%.
                                Int32 Percentage = (Int32)(fsStream.Position * 100 / length);
                                InitManager.SetMessage(StringResources.Downloading + Percentage.ToString() + "%");
                            }
                            // Rewound so the zip reader starts at the first byte.
                            fsStream.Position = 0;
                            UnpackageIndex(fsStream); // 解压index.zip

                            fsStream.Close();
                        }
                        catch
                        {
                            if (fsStream != null)
                                fsStream.Close();
                            throw;
                        }
                        finally
                        {
                            st.Close();
                        }
                        // The index is replaced only after a full download and unpack, so a
                        // failure keeps the old one.
                        File.Delete(IndexPath);
                        File.Move(_IndexTmpPath, IndexPath);
                        // The server's time is stored so the next LastModifiedDate sends it back
                        // as the condition.
                        File.SetLastWriteTime(IndexPath, time);
                        resultObj = "Modified";
                    }
                }
            }
        }

        /// <summary>
        /// 解压Index.zip文件
        /// </summary>
        /// <param name="zipStrm"></param>
        private void UnpackageIndex(FileStream zipStrm)
        {
            // Writes each entry into the application data folder under its entry name, reading
            // exactly the length the reader reports for that entry.
            ZipInputStream zipin = new ZipInputStream(zipStrm);
            // The zip reader does not own the file stream; ConditionalGet closes it itself.
            zipin.IsStreamOwner = false;
            Byte[] readBuff = new Byte[4096];
            ZipEntry ze = null;
            while ((ze = zipin.GetNextEntry()) != null)
            {
                // 对文件每一项操作 
                Int64 length = zipin.Length, et = 0; // 总文件大小，解析后文件大小 

                String outputPath = Path.Combine(AppDataFolder, ze.Name);
                // Entries whose names resolve outside the folder, such as names climbing with
                // "..", are skipped.
                if (!IsInsideFolder(AppDataFolder, outputPath))
                    continue;

                using (FileStream output = new System.IO.FileStream(outputPath, FileMode.Create, FileAccess.Write))
                {
                    while (et < length)
                    {
                        Int32 leng = zipin.Read(readBuff, 0, readBuff.Length);
                        // A read that returns nothing before the entry's length is reached throws
                        // EndOfStreamException.
                        if (leng <= 0)
                            throw new EndOfStreamException();
                        output.Write(readBuff, 0, leng);
                        et += leng;
                    }
                    output.Close();
                }
            }
        }

        private static Boolean IsInsideFolder(String baseFolder, String path)
        {
            // An empty base folder means the current directory.
            String root = String.IsNullOrEmpty(baseFolder) ? Directory.GetCurrentDirectory() : Path.GetFullPath(baseFolder);
            // The trailing separator stops a sibling folder such as "dataX" from matching the root
            // "data".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            // The comparison ignores case, as Windows paths do.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
