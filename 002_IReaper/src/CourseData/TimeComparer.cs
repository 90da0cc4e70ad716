using System.Collections.Generic;

namespace IReaper.CourseData
{
    class TimeComparer : IComparer<Course>
    {

        #region IComparer<CourseInfo> Members

        public int Compare(Course x, Course y)
        {
            if (x.Time < y.Time) return 1;
            else if (x.Time == y.Time) return 0;
            else return -1;
        }

        #endregion
    }
}
