namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// None is 0; the other two carry the type numbers 1 and 2 noted on them.
    /// </summary>
    public enum BackHomeType
    {
        None ,
        /// <summary>
        /// Type=1，有扫描任务&&扫描结果
        /// </summary>
        Normal,
        /// <summary>
        /// Type=2，有扫描任务&&无扫描结果
        /// </summary>
        NotFindFiles,
    }
}
