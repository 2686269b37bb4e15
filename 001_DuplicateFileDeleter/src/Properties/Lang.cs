namespace DuplicateFileDeleter.Properties
{
    /// <summary>
    /// Texts of the disk analysis page.
    /// </summary>
    public static class Lang
    {
        public static string AllDisk => "All disks";
        public static string CantTouchThisProgramBecauseItIsInUse => "The file is in use by a program and cannot be removed.";
        /// <summary>
        /// Like FileStatisticsFormat and StatisticsFormat, this is a string.Format pattern: {0}
        /// takes the file count and {1} the text after the comma, so both arguments are needed.
        /// </summary>
        public static string DeleteFileNumFormat => "{0} files, {1}";
        public static string DragToSidebarCanBeSelected => "You can also drag a folder to the sidebar.";
        public static string FastViewPageCommandTypeChangeChangeChanged => "the quick preview hotkey could not be changed";
        public static string FileStatisticsFormat => "{0} files scanned, {1}";
        public static string IntelligentlyCleanTheFile => "Clean files";
        public static string ManagerLowFrequencySoftwaresWillBeDoubledRapidProceViewingHasAlreadyBeenOpened => "Quick preview is already open.";
        public static string PleaseSelectALocationToBackUpYourFiles => "Select a folder to move the cleaned files to.";
        public static string ReflectionViewStatisticsFailed => "Changing the view option failed.";
        public static string SelectedFileIsCurrentlyInUseAndCannotBeDeletedDoYouWantToForceDeleteTheOperation => "The selected file is in use and cannot be removed. Delete it permanently instead?";
        public static string StatisticsFormat => "{0} files removed, {1}";
        public static string Warn => "Warning";
    }
}
