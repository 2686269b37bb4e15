/*
 * None is 0; the other values name how a preview was asked for.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum DiskPreviewMode
    {
        None,
        DoubleClick,
        RightMouseButton,
        ShortcutKeyV,
    }
}
