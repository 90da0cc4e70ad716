// Stand-in for the catalogue server, for local runs and tests: the command line entry.
using System;
using System.IO;
using System.Threading;

namespace CatalogueServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments, all optional: [prefix] [catalogueFile] [materialsFolder]. Runs until killed.
        /// </summary>
        public static void Main(String[] args)
        {
            String folder = AppDomain.CurrentDomain.BaseDirectory;
            String prefix = args.Length > 0 ? args[0] : "http://localhost:8642/";
            String catalogueFile = args.Length > 1 ? args[1] : Path.Combine(folder, "catalogue.xml");
            String materialsFolder = args.Length > 2 ? args[2] : Path.Combine(folder, "materials");
            CatalogueServer server = new CatalogueServer(prefix, catalogueFile, materialsFolder);
            server.Start();
            Console.WriteLine("Catalogue server listening on " + prefix + " (catalogue " + catalogueFile + ", materials " + materialsFolder + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
