/*
 * Lists how much of a file is hashed: a low part or the whole file.
 */
namespace DuplicateFileDeleter.Models.Scan
{
    public enum CodeType
    {
        Low,
        WholeFile
    }
}
