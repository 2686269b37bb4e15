/*
 * Lists the results of a yes/no dialog, where closing is distinct from cancelling.
 */
namespace DuplicateFileDeleter.Dialogs
{
    public enum YesNoDialogResult
    {
        Close,
        Cancel,
        OK
    }
}
