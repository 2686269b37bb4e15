using System;
using System.Collections.Generic;
using DuplicateFileDeleter.Helper;
using TS.ControlLibV2.Extends;

namespace DuplicateFileDeleter.Models.Scan
{
    /// <summary>
    /// The folder lists the scan reads: the excluded folders as the dialogs list them (ExceptFolders)
    /// and as they were last saved (ExceptFolderName, the list the scan skips).
    /// </summary>
    public static class Scan
    {
        public static BindableCollection<PathDataModel> ExceptFolders { get; } = new BindableCollection<PathDataModel>();

        public static List<string> ExceptFolderName { get; } = new List<string>();

        /// <summary>
        /// Reads the excluded folders the dialogs saved (SQLite key ExcludePath, "A;B;") into both lists.
        /// </summary>
        public static void LoadExceptFolders()
        {
            ExceptFolders.Clear();
            ExceptFolderName.Clear();
            foreach (var path in (SQLiteConfigHelper.GetValue("ExcludePath") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ExceptFolders.Add(new PathDataModel(path));
                ExceptFolderName.Add(path);
            }
        }
    }
}
