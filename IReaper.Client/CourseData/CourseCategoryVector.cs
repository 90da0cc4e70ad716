/*
 * Groups a collection's courses under each attribute in one pass. The constructor first creates an
 * empty sorted map per attribute, then files every course under its technology, series, product,
 * speaker, level, rating and year-month values. The indexer hands out one attribute's map, whose
 * keys come out in ordinal string order, so ratings and months sort as text.
 */
using System;
using System.Collections.Generic;

namespace IReaper.CourseData
{
    /// <summary>
    /// A list's courses grouped by each CourseAttributeTypeEnum: for every attribute, its values
    /// in order, each with the courses that have it. Courses without a value are left out of that
    /// attribute.
    /// </summary>
    public class CourseCategoryVector : CourseVectorBase
    {
        private Dictionary<CourseAttributeTypeEnum, SortedDictionary<string, CourseCollection>> categories
            = new Dictionary<CourseAttributeTypeEnum, SortedDictionary<string, CourseCollection>>();

        public CourseCategoryVector(CourseCollection Courses)
            : base(Courses)
        {
            foreach (CourseAttributeTypeEnum type in Enum.GetValues(typeof(CourseAttributeTypeEnum)))
            {
                // Ordinal order compares character codes, so among ratings "10" sorts before "9",
                // while zero-padded month keys such as "yyyy-09" and "yyyy-10" sort correctly.
                categories[type] = new SortedDictionary<string, CourseCollection>(StringComparer.Ordinal);
            }
            foreach (Course course in Courses)
            {
                Add(CourseAttributeTypeEnum.Technology, course.Technology, course);
                Add(CourseAttributeTypeEnum.Series, course.Series, course);
                Add(CourseAttributeTypeEnum.Product, course.Products, course);
                Add(CourseAttributeTypeEnum.Speaker, course.Speaker, course);
                Add(CourseAttributeTypeEnum.Level, course.Level, course);
                // Rating keys use the float's culture-dependent text; for example, 4.5 becomes
                // "4.5", or "4,5" where the comma is the decimal separator.
                Add(CourseAttributeTypeEnum.Rating, course.Rate.ToString(), course);
                // Time keys keep only the year and month, so all courses of the same month share
                // one key.
                Add(CourseAttributeTypeEnum.Time, course.Time.ToString("yyyy-MM"), course);
            }
        }

        public SortedDictionary<string, CourseCollection> this[CourseAttributeTypeEnum Type]
        {
            // Every enum value gets a map in the constructor, so this lookup doesn't throw; an
            // attribute that no course has yields an empty map.
            get { return categories[Type]; }
        }

        private void Add(CourseAttributeTypeEnum Type, string Value, Course course)
        {
            // Null or empty values are skipped, so a course without a speaker is in no speaker
            // group; otherwise each course lands in exactly one group per attribute.
            if (string.IsNullOrEmpty(Value)) return;
            CourseCollection list;
            if (!categories[Type].TryGetValue(Value, out list))
            {
                list = Courses.GetTypedCoursesCollection();
                categories[Type][Value] = list;
            }
            list.Add(course);
        }
    }
}
