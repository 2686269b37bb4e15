/*
 * Each filter owns one bit (1, 2, 4, 8), so Over100MB|OlderThan30Days is 5. All sets the low 16
 * bits and so covers every filter.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// 自定义筛选类型
    /// </summary>
    [System.Flags]
    public enum CustomFileFilterType
    {
        None = 0,

        All                 = 0xFFFF,

        Over100MB          = 1 << 0,
        Over500MB          = 1 << 1,
        OlderThan30Days    = 1 << 2,
        OlderThan90Days    = 1 <<3,
    }
}
