/*
 * Holds the application's course lists as shared static state and keeps them in step with the
 * events of the catalogue parser. The static constructor creates the lists and subscribes three
 * handlers. The before-added handler clears the latest and new lists, and each added course joins
 * the full list, and also the new list when it is recent. The finished handler builds the latest
 * list, refills the new list, flags the course overlay as created and loads the full-text index
 * into memory. Search needs that last step, because its searcher and parser stay null until then.
 */
using System;
using System.Collections.Generic;
using IReaper.CourseData;
using IReaper.FileData;
using System.IO;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Documents;
using Lucene.Net.Analysis;
using IReaper.Initializer;
using Lucene.Net.Store;
using IReaper.Properties;
using Lucene.Net.Util;
using Lucene.Net.Search.Spans;
using Lucene.Net.Analysis.Cjk;

namespace IReaper.CourseData
{
    public class CourseDataManager
    {
        #region Private Class Member

        /// <summary>
        /// Full catalogue; Search looks up matched ids through its KeydList and sizes its hit
        /// collector by its count.
        /// </summary>
        private static CourseCollection courses;

        /// <summary>
        /// Nothing here fills this list; DispathStorage adds courses whose downloaded file still
        /// exists.
        /// </summary>
        private static CourseCollection completedcourses;

        private static CourseCollection newcourses;

        private static CourseCollection latestCourse;

        /// <summary>
        /// Stays null until OnCourseAddedFinished, and Search uses it without a check.
        /// </summary>
        private static IndexSearcher searcher = null;

        private static QueryParser parser = null;

        #endregion


        #region Static Method

        /// <summary>
        /// Handlers are attached the first time the class is touched, so events raised before that
        /// reach none of them.
        /// </summary>
        static CourseDataManager()
        {
            // The lists must exist before any handler can add to them.
            InitGlobalData();
            CourseXmlParser.OnCourseAdded += OnCourseAdded;
            CourseXmlParser.OnCourseAddedFinished += OnCourseAddedFinished;
            CourseXmlParser.OnBeforeCourseAdded += BeforeCourseAdded;
        }

        


        /// <summary>
        /// A course dated 20 days ago passes the recency test and one dated 40 days ago does not.
        /// </summary>
        private static readonly TimeSpan OneMonthTimeSpan = TimeSpan.FromDays(30);

        /// <summary>
        /// Every list is replaced with a new instance, so collections handed out earlier through
        /// the properties keep their old contents.
        /// </summary>
        public static void InitGlobalData()
        {
            courses = new CourseCollection(CourseCollectionType.Common);
            completedcourses = new CourseCollection(CourseCollectionType.Completed);
            newcourses = new CourseCollection(CourseCollectionType.Common);
            latestCourse = new CourseCollection(CourseCollectionType.Common);
        }

        /// <summary>
        /// The full list is not cleared here, which is why the finished handler rebuilds the new
        /// list from all courses.
        /// </summary>
        private static void BeforeCourseAdded(Object sender, EventArgs e)
        {
            latestCourse.Clear();
            newcourses.Clear();
        }

        /// <summary>
        /// Collects up to 100 of the most recent courses that are not new, then opens the search
        /// index from the application data folder.
        /// </summary>
        private static void OnCourseAddedFinished(Object sender, EventArgs e)
        {
            courses.SortByTime();
            Int32 i = 0;
            // The scan stops at 100 entries or at the end of the list; e.g. with 250 courses whose
            // first 30 in sorted order are new, indices 30 to 129 are taken.
            while (i < courses.Count && latestCourse.Count < 100)
            {
                Course tmp = courses[i];
                if (!Course.IsNewCourse(tmp))
                    latestCourse.Add(tmp);
                i++;
            }
            // A course parsed before is not added again, so the new ones are gathered from all.
            foreach (Course course in courses)
            {
                if (course.Time > DateTime.Now - OneMonthTimeSpan && Course.IsNewCourse(course))
                    newcourses.Add(course);
            }
            // DispathStorage reads this flag before it sets DataOriented.
            Core.CoreData[CoreDataType.CoursesOverlayCreated] = true;

            // The folder is where CheckInfoXMLTask unpacks the downloaded index.
            SimpleFSDirectory directory = new SimpleFSDirectory(new DirectoryInfo(AbstractInitTask.AppDataFolder));
            // Read into memory, so the files stay free for the next catalogue to be unpacked over them.
            searcher = new IndexSearcher(DirectoryReader.Open(new RAMDirectory(directory, IOContext.DEFAULT)));
            // Terms without a field prefix are searched in the field named by the empty string;
            // CJKAnalyzer splits CJK text into overlapping two-character terms.
            parser = new QueryParser(LuceneVersion.LUCENE_48, "", new CJKAnalyzer(LuceneVersion.LUCENE_48));
            // AND makes every query term required.
            parser.DefaultOperator = Operator.AND;
        }

        /// <summary>
        /// Returns the courses from baseCourses whose ids match the full-text query. Ids must parse
        /// as integers; both id lists are sorted so they can be intersected in one merge pass.
        /// </summary>
        public static CourseCollection Search(String query, CourseCollection baseCourses)
        {
            // A null base gives null rather than an empty collection.
            if(baseCourses == null)
                return null;
            int[] baseIDs = new Int32[baseCourses.Count];
            int i = 0;
            foreach (var item in baseCourses)
            {
                // An id that is not a number throws FormatException.
                baseIDs[i++] = Int32.Parse(item.Id);
            }
            Array.Sort<int>(baseIDs);
            Query q = parser.Parse(query);
            TopScoreDocCollector collector =
             TopScoreDocCollector.Create(CourseDataManager.AllCourses.Count, false);
            searcher.Search(q, collector);
            ScoreDoc[] hits = collector.GetTopDocs().ScoreDocs;
            // Null entries sort first and the rest go by Lucene document number; the ids are
            // sorted again below.
            Array.Sort(hits, (left, right) =>
            {
                if (left == null && right == null)
                {
                    return 0;
                }
                else if (left == null && right != null)
                {
                    return -1;
                }
                else if (left != null && right == null)
                {
                    return 1;
                }
                else
                    return left.Doc - right.Doc;
            });

            List<Int32> result = new List<int>();
            for (int j = 0; j < hits.Length; j++)
            {
                // Documents without an id value are skipped, and any other value must parse as an
                // integer.
                String id = searcher.Doc(hits[j].Doc).GetField("id").GetStringValue();
                if (String.IsNullOrEmpty(id))
                    continue;
                Int32 v = Int32.Parse(id);
                result.Add(v);
            }
            result.Sort();

            // Trace with base [3,5,9] and result [5,5,9]: the first 5 matches at index 1, the
            // second restarts there and matches again, and 9 passes 5 and matches at index 2,
            // giving [5,5,9].
            Int32 j1 = 0,j2=0;
            List<Int32> matchedIds = new List<Int32>();
            for(int j =0 ;j < result.Count ;j++)
            {
                Int32 id = result[j];
                // Each scan restarts at the last matched position, so repeated result ids are
                // still found while the base list is never rescanned from the start.
                j1 = j2;
                Boolean found = false;
                while(!found && j1 < baseIDs.Length)
                {
                    // Because the base ids are sorted, a larger id means this result id is absent,
                    // so the scan ends.
                    if (baseIDs[j1] > id)
                    {
                        found = true;
                    }
                    else if (baseIDs[j1] == id)
                    {
                        matchedIds.Add(id);
                        j2 = j1;
                        found = true;
                    }
                    j1++;
                }
            }
            // A matched id missing from this dictionary throws KeyNotFoundException.
            var allCourses = AllCourses.KeydList;
            

            // The result keeps the base collection's type and is ordered by ascending id, not by
            // score.
            CourseCollection col = new CourseCollection(baseCourses.Type);
            foreach (var item in matchedIds)
            {
                col.Add(allCourses[item.ToString()]);
            }
            return col;
        }

        private static void OnCourseAdded(Course course)
        {
            if (course == null)
                return;
            // Each course goes into the full list, whether or not it counts as new.
            courses.Add(course);

            // Only courses dated within the last month or later that also count as new are listed
            // as new.
            if (course.Time > DateTime.Now - OneMonthTimeSpan && Course.IsNewCourse(course))
            {
                newcourses.Add(course);
            }
        }

        #endregion

        #region Public Staic Method

        /// <summary>
        /// Deletes the course folder once none of its files has progressed past TaskCreated.
        /// Directory.Delete without recursion fails on a non-empty folder, and that IOException is
        /// ignored.
        /// </summary>
        public static void CheckAndRemoveCourseRoot(Course course)
        {

            // A missing file counts as removable, as does one still at TaskCreated.
            Boolean rPPT = (course.PPT == null || course.PPT.LifetimeStatue == LifetimePosition.TaskCreated);
            Boolean rCode = (course.Code == null || course.Code.LifetimeStatue == LifetimePosition.TaskCreated);
            Boolean rVideo = (course.Video == null || course.Video.LifetimeStatue == LifetimePosition.TaskCreated);
            Boolean rWMV = (course.WMV == null || course.WMV.LifetimeStatue == LifetimePosition.TaskCreated);
            Boolean rMP3 = (course.MP3 == null || course.MP3.LifetimeStatue == LifetimePosition.TaskCreated);
            Boolean rMP4 = (course.MP4 == null || course.MP4.LifetimeStatue == LifetimePosition.TaskCreated);
            if (rPPT && rCode && rVideo && rMP3 && rMP4 && rWMV)
            {
                // The course folder is named by its headline under the download root.
                var path = Path.Combine(Settings.Default.RootPath, course.Headline);
                try
                {
                    System.IO.Directory.Delete(path);
                }
                catch (IOException)
                {
                    
                }
            }
        }

        #endregion

        #region Public Property



        /// <summary>
        /// The setter replaces the shared list that Search and DispathStorage read.
        /// </summary>
        public static CourseCollection AllCourses
        {
            get
            {
                return courses;
            }
            set
            {
                courses = value;
            }
        }

        public static CourseCollection CompletedCourses
        {
            get
            {
                return completedcourses;
            }
            set
            {
                completedcourses = value;
            }
        }

        public static CourseCollection NewCourses
        {
            get
            {
                return newcourses;
            }
            set
            {
                newcourses = value;
            }
        }

        public static CourseCollection LatestCourses
        {
            get
            {
                return latestCourse;
            }
            set
            {
                latestCourse = value;
            }
        }

        #endregion

    }
}
