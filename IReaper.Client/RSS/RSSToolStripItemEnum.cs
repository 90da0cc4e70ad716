namespace IReaper.RSS
{
    /// <summary>
    /// The buttons of the feed toolbar, which are also the keys of their images.
    /// </summary>
    public enum RSSToolStripItemEnum
    {
        Add,
        Remove,
        Update,
        UpdateAll
    }
}
