// Stand-in for Microsoft.WindowsAPICodePack's open dialog (package not served): hands on to the
// Windows Forms FolderBrowserDialog (folder picker) or OpenFileDialog (files).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        private string[] _fileNames = new string[0];

        public string Title { get; set; }

        /// <summary>The folder shown first; DefaultDirectory is used when this is empty.</summary>
        public string InitialDirectory { get; set; }

        public string DefaultDirectory { get; set; }

        public bool IsFolderPicker { get; set; }

        public bool Multiselect { get; set; }

        /// <summary>
        /// Only stored: neither dialog here is given AddToMostRecentlyUsedList,
        /// AllowNonFileSystemItems or ShowPlacesList, while the Code Pack dialog applies all three
        /// to the shell dialog.
        /// </summary>
        public bool AddToMostRecentlyUsedList { get; set; } = true;

        public bool AllowNonFileSystemItems { get; set; }

        public bool EnsureFileExists { get; set; }

        public bool EnsurePathExists { get; set; }

        public bool EnsureReadOnly { get; set; }

        public bool EnsureValidNames { get; set; }

        public bool ShowPlacesList { get; set; } = true;

        /// <summary>The first name chosen, or null before a choice.</summary>
        public string FileName => _fileNames.FirstOrDefault();

        /// <summary>Every name chosen; the folder picker gives one folder.</summary>
        public IEnumerable<string> FileNames => _fileNames;

        public CommonFileDialogResult ShowDialog()
        {
            string start = string.IsNullOrEmpty(InitialDirectory) ? DefaultDirectory : InitialDirectory;
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog { Description = Title ?? "", SelectedPath = start ?? "" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    _fileNames = new[] { dialog.SelectedPath };
                }
            }
            else
            {
                using (var dialog = new OpenFileDialog())
                {
                    dialog.Title = Title;
                    dialog.InitialDirectory = start;
                    dialog.Multiselect = Multiselect;
                    dialog.CheckFileExists = EnsureFileExists;
                    dialog.CheckPathExists = EnsurePathExists;
                    dialog.ValidateNames = EnsureValidNames;
                    dialog.ReadOnlyChecked = EnsureReadOnly;
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    _fileNames = dialog.FileNames;
                }
            }
            return CommonFileDialogResult.Ok;
        }
    }
}
