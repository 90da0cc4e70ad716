namespace IReaper.FileUtils
{
    /// <summary>
    /// Chooses whether a file operation moves or copies the source file.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// 移动 
        /// </summary>
        Move,
        /// <summary>
        /// 复制
        /// </summary>
        Copy
    }
}
