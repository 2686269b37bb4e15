namespace DuplicateFileDeleter.Converters
{
    /// <summary>
    /// 比较符号类型
    /// </summary>
    public enum ComparisonType
    {
        /// <summary>
        /// 大于
        /// </summary>
        GreaterThan,
        /// <summary>
        /// 大于等于
        /// </summary>
        GreaterThanOrEqual,
        /// <summary>
        /// 小于
        /// </summary>
        LessThan,
        /// <summary>
        /// 小于等于
        /// </summary>
        LessThanOrEqual,
        /// <summary>
        /// 等于
        /// </summary>
        Equal
    }
}
