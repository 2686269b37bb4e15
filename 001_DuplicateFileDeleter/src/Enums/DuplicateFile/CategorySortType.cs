namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// Count is 0, the default sort.
    /// </summary>
    public enum CategorySortType
    {
        Count,
        Size,
        Format
    }
}
