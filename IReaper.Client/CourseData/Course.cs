using System;
using IReaper.FileData;

namespace IReaper.CourseData
{
    /// <summary>
    /// One webcast course of the catalogue and its downloadable materials; a material the course
    /// doesn't offer stays null.
    /// </summary>
    public class Course
    {
        public static event CourseUpdatedEventHandler OnCourseUpdated;

        public string Id { get; set; }
        public string Headline { get; set; }
        public string Description { get; set; }
        public string CourseUrl { get; set; }
        public string Level { get; set; }
        public string Series { get; set; }
        public string Speaker { get; set; }
        public DateTime Time { get; set; }
        public string Title { get; set; }
        public string Resume { get; set; }
        public string Products { get; set; }
        public string Technology { get; set; }
        public float Rate { get; set; }

        public CourseFileData PPT { get; set; }
        public CourseFileData Video { get; set; }
        public CourseFileData Code { get; set; }
        public CourseFileData QA { get; set; }
        public CourseFileData MP3 { get; set; }
        public CourseFileData MP4 { get; set; }
        public CourseFileData WMV { get; set; }

        /// <summary>
        /// A new course is one whose materials are not out yet: it offers no file at all.
        /// </summary>
        public static bool IsNewCourse(Course course)
        {
            return course.PPT == null && course.Video == null && course.Code == null && course.QA == null
                && course.MP3 == null && course.MP4 == null && course.WMV == null;
        }

        /// <summary>
        /// Tells every collection that shows this course to redraw it.
        /// </summary>
        public void InvokeCourseUpdate()
        {
            CourseUpdatedEventHandler handler = OnCourseUpdated;
            if (handler != null)
            {
                handler(this);
            }
        }

        public override string ToString()
        {
            return Headline;
        }
    }

    public enum CourseCollectionType
    {
        Common,
        Completed,
        LocalCourse
    }

    public delegate void NotifyBindingListItemRemoveEventHandler(int index);

    public delegate void CourseUpdatedEventHandler(Course course);

    public delegate void CourseProcessEventHandler(Course course);
}
