/*
 * Outcome of a clean operation; Success is 0 and so is the default.
 */
namespace DuplicateFileDeleter.Enums.Base
{
    public enum CleanResult
    {
        Success,
        NotExists,
        Faild,
        Exception
    }
}
