/*
 * Dialog results; Remove is 0, so an unset result reads as Remove.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum NoRegisterDlgResult
    {
        Remove,
        Close,
        Register,
    }
}
