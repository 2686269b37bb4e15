namespace DuplicateFileDeleter.Enums.DuplicateFile
{
    public enum AggregateType
    {
        /// <summary>
        /// Whether group totals count files or add up sizes.
        /// </summary>
        Count,
        Size,
        /// <summary>
        /// Totals per file category.
        /// </summary>
        Category
    }
}
