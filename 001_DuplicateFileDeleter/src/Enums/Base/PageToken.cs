namespace DuplicateFileDeleter.Enums.Base
{
    /// <summary>
    /// Marked as flags, but Home is 0, so it is the value with no bits set; Scan is 1 and
    /// SimilarImage is 2.
    /// </summary>
    [System.Flags]
    public enum PageToken : byte
    {
        Home,
        Scan,
        SimilarImage
    }
}
