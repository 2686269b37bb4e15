/*
 * Low is 0, so an unset CodeType is Low.
 */
namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum CodeType
    {
        Low,
        WholeFile,
        GoogleDriver
    }
}
