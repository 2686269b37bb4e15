/*
 * Lists the outcomes of one clean attempt, with exceptions kept apart from failures.
 */
namespace DuplicateFileDeleter.Models.Clean
{
    public enum CleanResult
    {
        Success,
        NotExists,
        Faild,
        Exception
    }
}
