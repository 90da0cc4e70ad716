namespace IReaper.PathManager
{
    /// <summary>
    /// Values are distinct bits, so policies can be combined with bitwise OR; Manual is zero and
    /// sets no bit.
    /// </summary>
    public enum PathPolicyType
    {
        /// <summary>
        /// 手动
        /// </summary>
        Manual = 0x0,
        /// <summary>
        /// 平板
        /// </summary>
        Plain = 0x1,
        /// <summary>
        /// 按主任目录
        /// </summary>
        Speaker = 0x2,
        /// <summary>
        /// 按系列目录
        /// </summary>
        Series = 0x4,
        /// <summary>
        /// 按技术目录
        /// </summary>
        Technology = 0x8,
        /// <summary>
        ///  按月存储
        /// </summary>
        Month = 0x10,
        /// <summary>
        /// 按分类目录：系列与技术
        /// </summary>
        Classify = Series | Technology
    }
}
