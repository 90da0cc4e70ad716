/*
 * Reads the course info XML and turns each record element into Course data, raising static events
 * around the run. LoadXml builds an InfoXMLParser, whose constructor supplies the file path and
 * the record element name, and runs ParseCourseXml. That method takes the shared id-keyed course
 * dictionary from CourseDataManager and raises OnBeforeCourseAdded once. It then hands every
 * record to ProcessCourse and raises OnCourseAdded for each course that comes back.
 * OnCourseAddedFinished follows only when parsing ends without an exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using IReaper.FileData;
using IReaper.Initializer;


namespace IReaper.CourseData
{
    public abstract class CourseXmlParser
    {
        protected string path;
        /// <summary>
        /// Name of the record element the parse loop seeks; a subclass constructor must set it
        /// before parsing, as InfoXMLParser does with "R".
        /// </summary>
        protected string xmlName;

        /// <summary>
        /// The events are static, so handlers attached once hear from every parser instance, and
        /// OnCourseAdded fires only for courses ProcessCourse reports as new.
        /// </summary>
        public static event CourseProcessEventHandler OnCourseAdded;
        public static event EventHandler OnCourseAddedFinished;
        public static event EventHandler OnBeforeCourseAdded;

        protected CourseXmlParser(string Path)
        {
            path = Path;
        }

        /// <summary>
        /// Reads one record starting at its opening element and updates or creates a Course; a
        /// non-null return means the course is new and gets announced, null suppresses
        /// OnCourseAdded.
        /// </summary>
        protected abstract Course ProcessCourse(XmlReader xReader, Dictionary<string, Course> dict);

        private void ParseCourseXml()
        {
            XmlReader xReader = null;
            try
            {
                xReader = XmlReader.Create(path);
                Course course;
                Dictionary<string, Course> dict = CourseDataManager.AllCourses.KeydList;
                if (OnBeforeCourseAdded != null)
                {
                    OnBeforeCourseAdded(this, EventArgs.Empty);
                }
                // ReadToFollowing scans forward through the whole document, so records at any
                // depth are visited once each in document order, and each search resumes where
                // ProcessCourse left the reader.
                while (xReader.ReadToFollowing(xmlName))
                {
                    course = ProcessCourse(xReader, dict);
                    if (course != null)
                    {
                        if (OnCourseAdded != null)
                        {
                            OnCourseAdded(course);
                        }
                    }
                }
            }
            finally
            {
                // The reader is closed even when ProcessCourse throws, for example on an
                // unparsable date or rating, and that exception then leaves LoadXml before
                // OnCourseAddedFinished is raised.
                if (xReader != null)
                {
                    xReader.Close();
                }
            }
        }

        public static void LoadXml()
        {
            CourseXmlParser parser = new InfoXMLParser();
            parser.ParseCourseXml();
            if (OnCourseAddedFinished != null)
            {
                OnCourseAddedFinished(parser, EventArgs.Empty);
            }
        }
    }

    public class InfoXMLParser: CourseXmlParser
    {
        public InfoXMLParser(): base(CheckInfoXMLTask.InfoXmlPath)
        {
            this.xmlName = "R";
        }

        /// <summary>
        /// Expects the children in the order newsID, headline, description, url, then any number of
        /// a elements, because ReadToNextSibling only moves forward and skips a child placed
        /// earlier. A known id updates that Course in place and returns null, while an unknown id
        /// gets a new Course that is returned.
        /// </summary>
        protected override Course ProcessCourse(XmlReader xReader, Dictionary<string, Course> dict)
        {
            Course info = null;
            bool courseNotCreated = false;
            string keyID;

            if (xReader.ReadToFollowing("newsID"))
            {
                keyID = xReader.ReadString().Trim();
                if (dict.ContainsKey(keyID))
                {
                    info = dict[keyID];
                }
                else
                {
                    info = new Course();
                    info.Id = keyID;
                    courseNotCreated = true;
                }
            }
            if (xReader.ReadToNextSibling("headline"))
            {
                info.Headline = xReader.ReadString().Trim();
            }
            if (xReader.ReadToNextSibling("description"))
            {
                info.Description = xReader.ReadString().Trim();
            }
            if (xReader.ReadToNextSibling("url"))
            {
                string s = xReader.ReadString().Trim();
                Uri u;
                // A relative url is resolved against microsoftBase into an absolute one; if either
                // TryCreate fails, CourseUrl keeps its previous value.
                if (Uri.TryCreate(s, UriKind.RelativeOrAbsolute, out u))
                {
                    if (u.IsAbsoluteUri)
                    {
                        info.CourseUrl = u.AbsoluteUri;
                    }
                    else
                    {
                        Uri final;
                        if (Uri.TryCreate(microsoftBase, u, out final))
                        {
                            info.CourseUrl = final.AbsoluteUri;
                        }
                    }
                }
            }

            while (xReader.ReadToNextSibling("a"))
            {
                // A missing attValue counts as empty. series, products and tech keep their old
                // value when the new one is empty, whereas level, speaker, title and resume are
                // overwritten even by an empty string.
                keyID = xReader.GetAttribute("attCatID").Trim();
                string v = xReader.GetAttribute("attValue");
                if (v == null) v = "";
                v = v.Trim();
                switch (keyID)
                {
                    case "level":
                        info.Level = v;
                        break;
                    case "series":
                        if (!string.IsNullOrEmpty(v)) info.Series = v;
                        break;
                    case "speaker":
                        info.Speaker = v;
                        break;
                    case "date":
                        info.Time = DateTime.Parse(v);
                        break;
                    case "title":
                        info.Title = v;
                        break;
                    case "resume":
                        info.Resume = v;
                        break;
                    case "products":
                        if (!string.IsNullOrEmpty(v)) info.Products = v;
                        break;
                    case "tech":
                        if (!string.IsNullOrEmpty(v)) info.Technology = v;
                        break;
                    // Each file slot is filled at most once, on value "1" while it is still null,
                    // so reparsing an existing course keeps its file object. RemotePath joins the
                    // download base, id and category: id 123 with slides gives
                    // "<base>?id=123&type=slides".
                    case "slides":
                        bool pptCreated = !ReferenceEquals(info.PPT, null);
                        if (v == "1" && !pptCreated)
                        {
                            info.PPT = new CourseFileData(info);
                            info.PPT.FileType = FileType.PPT;
                            info.PPT.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    case "video":
                        bool videoCreated = !ReferenceEquals(info.Video, null);
                        if (v == "1" && !videoCreated)
                        {
                            info.Video = new CourseFileData(info);
                            info.Video.FileType = FileType.Video;
                            info.Video.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    case "code":
                        bool codeCreated = !ReferenceEquals(info.Code, null);
                        if (v == "1" && !codeCreated)
                        {
                            info.Code = new CourseFileData(info);
                            info.Code.FileType = FileType.Code;
                            info.Code.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    case "qa":
                        bool qaCreated = !ReferenceEquals(info.QA, null);
                        if (v == "1" && !qaCreated)
                        {
                            info.QA = new CourseFileData(info);
                            info.QA.FileType = FileType.QA;
                            info.QA.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    case "mp3":
                        bool mp3Created = !ReferenceEquals(info.MP3, null);
                        if (v == "1" && !mp3Created)
                        {
                            info.MP3 = new CourseFileData(info);
                            info.MP3.FileType = FileType.MP3;
                            info.MP3.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    case "mp4":
                        bool mp4Created = !ReferenceEquals(info.MP4, null);
                        if (v == "1" && !mp4Created)
                        {
                            info.MP4 = new CourseFileData(info);
                            info.MP4.FileType = FileType.MP4;
                            info.MP4.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    // The WMV slot gets FileType.Zune, while its query string still says "wmv".
                    case "wmv":
                        bool zuneCreated = !ReferenceEquals(info.WMV, null);
                        if (v == "1" && !zuneCreated)
                        {
                            info.WMV = new CourseFileData(info);
                            info.WMV.FileType = FileType.Zune;
                            info.WMV.RemotePath = downloadpathBase + "?id=" + info.Id + "&type=" + keyID;
                        }
                        break;
                    // An empty rating sets 0 and continue goes on to the next a element, the same
                    // as break here; other values throw in float.Parse when not numeric.
                    case "rating":
                        if (v.Length == 0)
                        {
                            info.Rate = 0;
                            continue;
                        }
                        info.Rate = float.Parse(v);
                        break;
                }
            }

            return courseNotCreated ? info : null;
        }

        /// <summary>
        /// Both bases are read from settings when the type is first used; microsoftBase must be an
        /// absolute URI or the type initializer throws.
        /// </summary>
        static string downloadpathBase = Properties.Settings.Default.DownloadBaseUrl;
        static Uri microsoftBase = new Uri(Properties.Settings.Default.Microsoft, UriKind.Absolute);
    }
}
