namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// 本地路径选择类型
    /// </summary>
    public enum LocalPathSelectType
    {
        /// <summary>
        /// 本地磁盘
        /// </summary>
        Normal,
        /// <summary>
        /// 云盘等
        /// </summary>
        CloudDrives,
        /// <summary>
        /// Music and photos only
        /// </summary>
        Media
    }
}
