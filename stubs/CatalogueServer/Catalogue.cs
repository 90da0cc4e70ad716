// Stand-in for the catalogue server, for local runs and tests: reads the catalogue file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace CatalogueServer
{
    /// <summary>
    /// One course of the catalogue, as the client's InfoXMLParser reads it.
    /// </summary>
    public class CatalogueCourse
    {
        public String Id { get; set; }
        public String Headline { get; set; }
        public String Description { get; set; }
        public String Url { get; set; }
        public Dictionary<String, String> Attributes { get; } = new Dictionary<String, String>();

        public String Attribute(String name)
        {
            String value;
            return Attributes.TryGetValue(name, out value) ? value : "";
        }

        public Boolean HasMaterial(String type)
        {
            return Attribute(type) == "1";
        }

        /// <summary>The text the search index holds for this course.</summary>
        public String SearchText
        {
            get
            {
                return String.Join(" ", Headline, Description, Attribute("speaker"), Attribute("series"),
                    Attribute("tech"), Attribute("products"), Attribute("title"));
            }
        }
    }

    /// <summary>
    /// The catalogue file's bytes, its courses and its last write time (UTC, whole seconds).
    /// </summary>
    public class Catalogue
    {
        public Byte[] RawXml { get; private set; }
        public List<CatalogueCourse> Courses { get; private set; }
        public DateTime LastModifiedUtc { get; private set; }

        public static DateTime FileTimeUtc(String path)
        {
            DateTime time = File.GetLastWriteTimeUtc(path);
            return new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        }

        public static Catalogue Load(String path)
        {
            Catalogue catalogue = new Catalogue();
            catalogue.LastModifiedUtc = FileTimeUtc(path);
            catalogue.RawXml = File.ReadAllBytes(path);
            catalogue.Courses = new List<CatalogueCourse>();
            XDocument document;
            using (MemoryStream stream = new MemoryStream(catalogue.RawXml))
            {
                document = XDocument.Load(stream);
            }
            foreach (XElement r in document.Root.Elements("R"))
            {
                CatalogueCourse course = new CatalogueCourse
                {
                    Id = ((String)r.Element("newsID") ?? "").Trim(),
                    Headline = ((String)r.Element("headline") ?? "").Trim(),
                    Description = ((String)r.Element("description") ?? "").Trim(),
                    Url = ((String)r.Element("url") ?? "").Trim()
                };
                foreach (XElement a in r.Elements("a"))
                {
                    course.Attributes[((String)a.Attribute("attCatID") ?? "").Trim()] = ((String)a.Attribute("attValue") ?? "").Trim();
                }
                catalogue.Courses.Add(course);
            }
            return catalogue;
        }

        public CatalogueCourse Find(String id)
        {
            return Courses.FirstOrDefault(c => c.Id == id);
        }

        /// <summary>
        /// An RSS 2.0 feed of the courses; each link is the course url resolved against baseUri.
        /// </summary>
        public Byte[] BuildRss(Uri baseUri)
        {
            XElement channel = new XElement("channel",
                new XElement("title", "Catalogue"),
                new XElement("link", baseUri.AbsoluteUri),
                new XElement("description", "Courses of the stand-in catalogue server"));
            foreach (CatalogueCourse course in Courses)
            {
                Uri link;
                if (!Uri.TryCreate(baseUri, course.Url, out link))
                {
                    link = baseUri;
                }
                DateTime date;
                if (!DateTime.TryParse(course.Attribute("date"), CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    date = LastModifiedUtc;
                }
                channel.Add(new XElement("item",
                    new XElement("title", course.Headline),
                    new XElement("link", link.AbsoluteUri),
                    new XElement("description", course.Description),
                    new XElement("pubDate", date.ToString("r", CultureInfo.InvariantCulture)),
                    new XElement("guid", new XAttribute("isPermaLink", "false"), course.Id)));
            }
            XDocument feed = new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement("rss", new XAttribute("version", "2.0"), channel));
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
                {
                    feed.Save(writer);
                }
                return stream.ToArray();
            }
        }
    }
}
