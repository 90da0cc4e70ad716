namespace IReaper.Remind
{
    public enum RemindType
    {
        Course
    }
}
