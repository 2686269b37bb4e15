namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    /// <summary>
    /// Count is 0, the default sort.
    /// </summary>
    public enum CategorySortType
    {
        Count,
        Size,
        Format,
        /// <summary>
        /// By category priority, then by size ascending or descending.
        /// </summary>
        Default,
        Size_Ascending,
        Size_Descending
    }
}
