/*
 * Defines BindingList-based collections of courses and of their file records, plus
 * CourseDataManager, whose static Courses property holds the one course list shared across the
 * program. The record loaders set Courses by deserializing a data file only while it is still
 * null, and the converter then reads it from there.
 */
using System;
using System.ComponentModel;

namespace IReaper
{
	//Apply binding list getting the convention of changing notification
	[Serializable]
	class CourseFileDataCollection : BindingList<CourseFileData>
	{
        private CourseFileDataStatueChangedEventHandler handler;
		
		public CourseFileDataCollection()
		{
		}

		private void CourseFileData_StatueChange(CourseFileData Data)
		{
		}
	}

    [Serializable]
    class RunningCourseFileDataCollection : CourseFileDataCollection
    {
        private void CourseFileData_StatueChange(CourseFileData Data)
        {
        }
    }
	
	[Serializable]
	class CourseFileDataWraper
	{
		Course container;
	}
	
	[Serializable]
	class CoursesCollection : BindingList<Course>
	{
		public CoursesCollection()
		{
		}
	}

    [Serializable]
    class CompletedCourseCollection : CoursesCollection
    {
        CourseFileDataStatueChangedEventHandler onChangeDelegate;

        public CompletedCourseCollection() : base()
        {
        }

        private void CourseFileData_StatueChange(CourseFileData Data)
        {
        }
    }

    [Serializable]
    class CourseCollection : CoursesCollection
    {
        CourseFileDataStatueChangedEventHandler onChangeDelegate;

        private void CourseFileData_StatueChange(CourseFileData Data)
        {
        }
    }

	class CourseDataManager
	{
		#region Fields
		/// <summary>
		/// Null until a loader assigns it; both loaders treat null as not loaded yet and leave an
		/// existing list alone.
		/// </summary>
		private static CoursesCollection courses;
		#endregion
		#region Properties
		internal static CoursesCollection Courses
		{
			set
			{
				courses = value;
			}
			get
			{
				return courses;
			}
		}
		#endregion
	}

	/// <summary>
	/// Signature for callbacks that receive the CourseFileData whose state changed.
	/// </summary>
	internal delegate void CourseFileDataStatueChangedEventHandler(CourseFileData Data);
}
