/*
 * Sets the UserID setting from a GUID kept in a ".user" file under AppDataFolder, creating the
 * folder first; if that creation fails, UserID stays unchanged.
 */
using System;
using System.IO;

using IReaper.Properties;

namespace IReaper.Initializer
{
    public class CheckUniqueUserIDTask : AbstractInitTask
    {
        protected override void JobContent()
        {
            string path = AppDataFolder;
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                    return;
                }
            }
            Settings.Default.UserID = GenerateUserID(path);
        }

        /// <summary>
        /// The file holds the GUID's 16 raw bytes: the first run writes a new one and later runs
        /// read it back, so the ID stays stable. Any error, including a file that is not 16 bytes
        /// long, yields Guid.Empty.
        /// </summary>
        private Guid GenerateUserID(string Dir)
        {
            string path = Path.Combine(Dir, ".user");
            try
            {
                if (!File.Exists(path))
                {
                    Guid id = Guid.NewGuid();
                    File.WriteAllBytes(path, id.ToByteArray());
                    return id;
                }
                else
                {
                    byte[] info = File.ReadAllBytes(path);
                    Guid id = new Guid(info);
                    return id;
                }
            }
            catch
            {
                return Guid.Empty;
            }
        }
    }
}
