/*
 * Holds one course's descriptive fields and its code, video and slide file records, marked
 * serializable so whole course lists can be binary-deserialized.
 */
using System;
using System.Globalization;

namespace IReaper
{
	[Serializable]
	class Course
	{
		public CourseFileDataWraper wraper;

		public float rate;
		public CultureInfo culture;

		public string speaker;
		public string headline;
		public string courseurl;
		public string id;
		public string level;
		public string description;
		public string technology;
		public string products;
		public string title;
		public string series;
		public DateTime time;

		/// <summary>
		/// Any of these may be null; the converter skips null ones.
		/// </summary>
		public CourseFileData code;
		public CourseFileData video;
		public CourseFileData ppt;
	}
}
