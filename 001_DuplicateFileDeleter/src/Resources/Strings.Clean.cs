namespace DuplicateFileDeleter.Resources
{
    /// <summary>
    /// The text of the removal (clean types, confirmation, tips, progress and summary).
    /// </summary>
    public static partial class Strings
    {
        public static string CleanTypeMoveToRecycleBin => "Move to the Recycle Bin";

        public static string CleanTypeDelete => "Delete permanently";

        public static string CleanTypeMoveToDirectory => "Move to a folder";

        public static string SelectMoveToPath => "Choose the folder to move the files into";

        /// <summary>
        /// {0}: how many files, {1}: their size, {2}: the clean type.
        /// </summary>
        public static string RemoveConfirm => "{2}: {0} checked files ({1}). Continue?";

        public static string RemoveConfirmOk => "Remove";

        public static string RemoveConfirmCancel => "Cancel";

        /// <summary>
        /// {0}: the group's file name.
        /// </summary>
        public static string SelectAllTip => "Every file of the group \"{0}\" is checked: removing them leaves no copy of it. Continue?";

        /// <summary>
        /// {0}: the file's name.
        /// </summary>
        public static string LockedTips => "\"{0}\" is in a folder that cannot be written, so it may not be removed. Continue with the others?";

        /// <summary>
        /// The progress text once a removal has ended.
        /// </summary>
        public static string ImageMain => "Finished";

        /// <summary>
        /// {0}: files removed, {1}: bytes freed, {2}: files that failed.
        /// </summary>
        public static string CleanStatistics => "{0} files removed, {1} bytes freed, {2} failed";
    }
}
