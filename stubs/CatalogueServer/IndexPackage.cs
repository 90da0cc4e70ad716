// Stand-in for the catalogue server, for local runs and tests: builds index.zip.
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Lucene.Net.Analysis.Cjk;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.Util;

namespace CatalogueServer
{
    /// <summary>
    /// index.zip: the catalogue as Course.xml plus the files of a Lucene.Net 4.8 index, all at the zip root.
    /// </summary>
    public static class IndexPackage
    {
        public const String DataFileName = "Course.xml";

        public static Byte[] Build(Catalogue catalogue)
        {
            List<KeyValuePair<String, Byte[]>> files = new List<KeyValuePair<String, Byte[]>>();
            files.Add(new KeyValuePair<String, Byte[]>(DataFileName, catalogue.RawXml));
            files.AddRange(BuildIndex(catalogue));
            return Zip(files, catalogue.LastModifiedUtc);
        }

        private static List<KeyValuePair<String, Byte[]>> BuildIndex(Catalogue catalogue)
        {
            List<KeyValuePair<String, Byte[]>> files = new List<KeyValuePair<String, Byte[]>>();
            using (RAMDirectory directory = new RAMDirectory())
            {
                IndexWriterConfig config = new IndexWriterConfig(LuceneVersion.LUCENE_48, new CJKAnalyzer(LuceneVersion.LUCENE_48));
                config.OpenMode = OpenMode.CREATE;
                using (IndexWriter writer = new IndexWriter(directory, config))
                {
                    foreach (CatalogueCourse course in catalogue.Courses)
                    {
                        Document document = new Document();
                        document.Add(new StringField("id", course.Id, Field.Store.YES));
                        document.Add(new TextField("", course.SearchText, Field.Store.NO));
                        writer.AddDocument(document);
                    }
                    writer.Commit();
                }
                foreach (String name in directory.ListAll())
                {
                    using (IndexInput input = directory.OpenInput(name, IOContext.DEFAULT))
                    {
                        Byte[] bytes = new Byte[input.Length];
                        input.ReadBytes(bytes, 0, bytes.Length);
                        files.Add(new KeyValuePair<String, Byte[]>(name, bytes));
                    }
                }
            }
            return files;
        }

        /// <summary>
        /// A zip whose entries carry their sizes in the local header, as the client's ZipInputStream expects.
        /// </summary>
        public static Byte[] Zip(IEnumerable<KeyValuePair<String, Byte[]>> files, DateTime time)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (ZipOutputStream zip = new ZipOutputStream(stream))
                {
                    zip.UseZip64 = UseZip64.Off;
                    foreach (KeyValuePair<String, Byte[]> file in files)
                    {
                        ZipEntry entry = new ZipEntry(file.Key);
                        entry.DateTime = time;
                        entry.Size = file.Value.Length;
                        zip.PutNextEntry(entry);
                        zip.Write(file.Value, 0, file.Value.Length);
                        zip.CloseEntry();
                    }
                    zip.Finish();
                }
                return stream.ToArray();
            }
        }
    }
}
