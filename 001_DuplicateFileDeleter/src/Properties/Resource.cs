namespace DuplicateFileDeleter.Properties
{
    /// <summary>
    /// Texts of the disk analysis home page.
    /// </summary>
    public static class Resource
    {
        public static string Message_NoSearchTarget => "Add at least one folder to analyse.";

        public static string Description_SelectFolder => "Select a folder to analyse.";

        public static string StrProgramFile => "is a program or system folder and cannot be analysed.";
    }
}
