/*
 * Progress of a scan-then-delete cycle, with None explicitly zero.
 */
namespace DuplicateFileDeleter.Enums.SimlarImage
{
    /// <summary>
    /// 当前状态，扫描中，扫描完成，删除中，删除完成
    /// </summary>
    public enum CurrentScanedType
    {
        None=0,
        Scanning,
        Scaned,
        Deleting,
        Deleted,
    }
}
