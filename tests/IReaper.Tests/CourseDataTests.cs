/*
 * Checks what the catalogue loader fills in, namely the All, New, Latest and Completed course
 * lists and each course's fields and files, together with search and file selection by state.
 * Every test starts from the catalogue that TestEnvironment loads. One test rewrites the info XML
 * file on disk and restores it in a finally block, so later tests see the original twelve courses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IReaper.CourseData;
using IReaper.FileData;
using IReaper.Initializer;
using Xunit;

namespace IReaper.Tests
{
    public class CourseDataTests
    {
        public CourseDataTests()
        {
            TestEnvironment.LoadCatalogue();
        }

        [Fact]
        public void LoadXmlFillsAllNewAndLatestCourses()
        {
            Assert.Equal(12, CourseDataManager.AllCourses.Count);
            Assert.Equal(new[] { "1010", "1011", "1012" }, CourseDataManager.NewCourses.Select(c => c.Id).OrderBy(id => id));
            // Nine latest courses is twelve minus the three new ones: new courses are kept out of
            // LatestCourses.
            Assert.Equal(9, CourseDataManager.LatestCourses.Count);
            Assert.DoesNotContain(CourseDataManager.LatestCourses, c => Course.IsNewCourse(c));
            List<Course> latest = CourseDataManager.LatestCourses.ToList();
            // LatestCourses must already be sorted newest first by Time.
            Assert.Equal(latest.OrderByDescending(c => c.Time), latest);

            Course course = CourseDataManager.AllCourses.KeydList["1002"];
            Assert.Equal("LINQ 查询入门", course.Headline);
            // Remote paths are expected to be the server prefix joined to the catalogue's relative
            // path, e.g. ServerPrefix + "courses/1002.html".
            Assert.Equal(TestEnvironment.ServerPrefix + "courses/1002.html", course.CourseUrl);
            Assert.Equal(FileType.PPT, course.PPT.FileType);
            Assert.Equal(TestEnvironment.ServerPrefix + "download?id=1002&type=slides", course.PPT.RemotePath);
            Assert.Null(course.Video);
            // Course 1003's WMV slot is expected to hold a file of type Zune.
            Assert.Equal(FileType.Zune, TestEnvironment.Course("1003").WMV.FileType);
            Assert.Equal(0f, TestEnvironment.Course("1007").Rate);
        }

        [Fact]
        public void ACourseWithoutMaterialsFromTheLastMonthIsNewAndAnAttributeWithoutValueIsEmpty()
        {
            string original = File.ReadAllText(CheckInfoXMLTask.InfoXmlPath);
            try
            {
                // Inserts a course 1014 before the closing Courses tag. It has no material, a
                // level attribute with no attValue, and a date seven days back in the sortable "s"
                // format, e.g. 2000-01-08T10:00:00.
                File.WriteAllText(CheckInfoXMLTask.InfoXmlPath, original.Replace("</Courses>", "<R><newsID>1014</newsID><headline>上周的课程</headline><description>资料尚未发布。</description><url>courses/1014.html</url>"
                    + "<a attCatID=\"level\" /><a attCatID=\"date\" attValue=\"" + DateTime.Now.AddDays(-7).ToString("s") + "\" /></R></Courses>"));
                CourseXmlParser.LoadXml();
                Course course = TestEnvironment.Course("1014");
                Assert.Equal("", course.Level);
                Assert.Contains(course, CourseDataManager.NewCourses);
            }
            finally
            {
                // Restores the file and reloads. Then, if 1014 is still keyed in AllCourses, it is
                // removed from AllCourses and NewCourses; TryGetValue makes this a no-op when the
                // reload already dropped it.
                File.WriteAllText(CheckInfoXMLTask.InfoXmlPath, original);
                CourseXmlParser.LoadXml();
                Course added;
                if (CourseDataManager.AllCourses.KeydList.TryGetValue("1014", out added))
                {
                    CourseDataManager.AllCourses.Remove(added);
                    CourseDataManager.NewCourses.Remove(added);
                }
            }
        }

        [Fact]
        public void SearchKeepsOnlyMatchesWithinTheBaseList()
        {
            CourseCollection found = CourseDataManager.Search("数据库", CourseDataManager.AllCourses);
            Assert.Equal(new[] { "1002", "1005", "1009", "1012" }, found.Select(c => c.Id).OrderBy(id => id));

            CourseCollection subset = new CourseCollection(CourseCollectionType.Common);
            subset.Add(TestEnvironment.Course("1001"));
            subset.Add(TestEnvironment.Course("1005"));
            // Search only keeps matches found in the list it is given: of 1001 and 1005, only 1005
            // matches.
            Assert.Equal(new[] { "1005" }, CourseDataManager.Search("数据库", subset).Select(c => c.Id));
            // A query with no match gives an empty collection; Assert.Empty would throw on null.
            Assert.Empty(CourseDataManager.Search("john smith", subset));
        }

        [Fact]
        public void CreateFileListSelectsByFileStatue()
        {
            Course course = TestEnvironment.Course("1006");
            CourseCollection courses = new CourseCollection(CourseCollectionType.Common);
            courses.Add(course);
            // The PPT counts as processed and the video as stopped part way, so each status below
            // picks a different subset.
            course.PPT.LifetimeStatue = LifetimePosition.DownloadProcessed;
            course.Video.RunState = RunningStatue.Stopped;

            Assert.Equal(new[] { course.PPT }, CourseFileDataManager.CreateFileList(courses, FileStatue.Completed));
            Assert.Equal(new[] { course.Video }, CourseFileDataManager.CreateFileList(courses, FileStatue.InCompleted));
            // Downloaded takes both files, in slot order: PPT before Video.
            Assert.Equal(new[] { course.PPT, course.Video }, CourseFileDataManager.CreateFileList(courses, FileStatue.Downloaded));
            // One processed file is expected to be enough for the course to count as completed.
            Assert.Contains(course, CourseDataManager.CompletedCourses);
        }
    }
}
