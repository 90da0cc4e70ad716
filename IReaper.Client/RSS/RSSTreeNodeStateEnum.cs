namespace IReaper.RSS
{
    public enum RSSTreeNodeStateEnum
    {
        Normal,
        Updating,
        Error
    }
}
