namespace DuplicateFileDeleter.Properties
{
    /// <summary>
    /// The settings the removal reads.
    /// </summary>
    partial class Settings
    {
        /// <summary>
        /// What a user without a purchase may have removed automatically: 20 MB (or as many files).
        /// </summary>
        public const long MaxLimitNoPurSizeB = 20 * 1024 * 1024;
    }
}
