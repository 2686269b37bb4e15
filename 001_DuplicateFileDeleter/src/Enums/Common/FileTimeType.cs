namespace DuplicateFileDeleter.Enums.Common
{
    /// <summary>
    /// Which of a file's times is meant.
    /// </summary>
    public enum FileTimeType
    {
        CreationTime,
        LastAccessTime,
        LastWriteTime
    }
}
