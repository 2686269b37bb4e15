/*
 * Lists the operations a scan can perform: the size, name, low and whole-file comparisons, and the
 * delete and recycle-bin clean actions.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public enum OperateType
    {
        Size,
        FileName,
        Low,
        WholeFile,
        Delete,
        MoveToRecycleBin
    }
}
