namespace IReaper.CourseData
{
    /// <summary>
    /// The courses a node of the outline lists.
    /// </summary>
    public class CourseVectorBase
    {
        private CourseCollection courses;

        public CourseVectorBase(CourseCollection Courses)
        {
            courses = Courses;
        }

        public CourseCollection Courses
        {
            get { return courses; }
        }

        /// <summary>
        /// The vector of a catalogue list: its courses, grouped by each attribute.
        /// </summary>
        public static CourseVectorBase GetCoursVector(CourseCollection Courses)
        {
            return new CourseCategoryVector(Courses);
        }
    }
}
