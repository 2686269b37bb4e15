namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// Values of ScanParameter.ExtensionCategory: FileCategory flags as numbers.
    /// </summary>
    public static class DuplicateFileCategory
    {
        /// <summary>
        /// Every category.
        /// </summary>
        public const int Duplicate = (int)DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.All;

        public const int Documents_Office = (int)DuplicateFileDeleter.Enums.DuplicateFile.FileCategory.Document;
    }
}
