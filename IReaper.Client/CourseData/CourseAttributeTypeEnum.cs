namespace IReaper.CourseData
{
    /// <summary>
    /// The attributes a view's courses are grouped by; each names a category node of the outline
    /// and its image.
    /// </summary>
    public enum CourseAttributeTypeEnum
    {
        Technology,
        Series,
        Product,
        Speaker,
        Level,
        Rating,
        Time
    }
}
