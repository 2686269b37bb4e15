/*
 * Lists the icons a message dialog can show, stored as a byte.
 */
namespace DuplicateFileDeleter.Dialogs
{
    public enum MessageIcon : byte
    {
        None,
        Information,
        Normal,
        Question,
        Error,
        Warning
    }
}
