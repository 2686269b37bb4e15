/*
 * Close is 0, so a default result means Close, not Cancel.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum YesNoDialogResult
    {
        Close,
        Cancel,
        OK
    }
}
