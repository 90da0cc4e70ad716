// Stand-in for the catalogue server, for local runs and tests: the course materials.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CatalogueServer
{
    /// <summary>
    /// One file per material type in the materials folder, named TYPE.EXT (slides.ppt, code.zip, ...).
    /// Missing files are generated with deterministic content when the server starts.
    /// </summary>
    public static class Materials
    {
        public static readonly String[] Types = { "slides", "video", "code", "qa", "mp3", "mp4", "wmv" };

        private static readonly Dictionary<String, String> DefaultNames = new Dictionary<String, String>
        {
            { "slides", "slides.ppt" }, { "video", "video.wmv" }, { "code", "code.zip" }, { "qa", "qa.txt" },
            { "mp3", "mp3.mp3" }, { "mp4", "mp4.mp4" }, { "wmv", "wmv.wmv" }
        };

        public static void EnsureFiles(String folder)
        {
            Directory.CreateDirectory(folder);
            for (Int32 i = 0; i < Types.Length; i++)
            {
                String type = Types[i];
                if (Find(folder, type) != null)
                {
                    continue;
                }
                File.WriteAllBytes(Path.Combine(folder, DefaultNames[type]), Generate(type, 30000 + 4096 * i));
            }
        }

        /// <summary>The file for a material type, or null when the folder has none.</summary>
        public static String Find(String folder, String type)
        {
            if (Array.IndexOf(Types, type) < 0 || !Directory.Exists(folder))
            {
                return null;
            }
            String[] found = Directory.GetFiles(folder, type + ".*");
            Array.Sort(found, StringComparer.Ordinal);
            return found.Length > 0 ? found[0] : null;
        }

        private static Byte[] Generate(String type, Int32 size)
        {
            if (type == "code")
            {
                return IndexPackage.Zip(new[]
                {
                    new KeyValuePair<String, Byte[]>("readme.txt", Encoding.UTF8.GetBytes("Sample code for the course.\r\n示例代码。\r\n")),
                    new KeyValuePair<String, Byte[]>("src/Program.cs", Encoding.UTF8.GetBytes(
                        "class Program\r\n{\r\n    static void Main()\r\n    {\r\n        System.Console.WriteLine(\"Hello\");\r\n    }\r\n}\r\n"))
                }, new DateTime(2008, 3, 15, 14, 0, 0));
            }
            if (type == "qa")
            {
                StringBuilder text = new StringBuilder();
                for (Int32 n = 1; text.Length < size; n++)
                {
                    text.AppendFormat("Q{0}: Sample question number {0}?\r\nA{0}: Sample answer number {0}.\r\n", n);
                }
                return Encoding.UTF8.GetBytes(text.ToString());
            }
            Byte[] bytes = new Byte[size];
            Byte[] header = Encoding.ASCII.GetBytes("Stand-in " + type + " material\n");
            Array.Copy(header, bytes, header.Length);
            UInt32 state = 2463534242u + (UInt32)type[0] * 31u + (UInt32)type.Length;
            for (Int32 i = header.Length; i < size; i++)
            {
                state = state * 1664525u + 1013904223u;
                bytes[i] = (Byte)(state >> 24);
            }
            return bytes;
        }
    }
}
