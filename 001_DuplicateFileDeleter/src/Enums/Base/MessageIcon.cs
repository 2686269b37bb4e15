/*
 * Icon choice stored in a byte; None is 0 and so is the default.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum MessageIcon : byte
    {
        None,
        Information,
        Normal,
        Question,
        Error
    }
}
