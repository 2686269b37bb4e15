using System.Collections.ObjectModel;
using DuplicateFileDeleter.Enums.Base;
using Microsoft.WindowsAPICodePack.Dialogs;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.Models.UserControls
{
    /// <summary>
    /// The folders picked on a selection page and the kind of scan; the page hands this model to
    /// the scan page as the parameter of PageToken.ScanPath.
    /// </summary>
    public class FolderSelectModel
    {
        public FolderSelectModel(LocalPathSelectType pathType)
        {
            PathType = pathType;
            AddFolderCmd = new DelegateCommand(AddFolder);
            RemoveFolderCmd = new DelegateCommand<object>(o => Folders.Remove(o as string));
        }

        /// <summary>
        /// Normal scans every file, Media only music and photos.
        /// </summary>
        public LocalPathSelectType PathType { get; }

        public ObservableCollection<string> Folders { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Adds the folders chosen in the folder picker, each once.
        /// </summary>
        public DelegateCommand AddFolderCmd { get; }

        /// <summary>
        /// Removes the folder given as the parameter.
        /// </summary>
        public DelegateCommand<object> RemoveFolderCmd { get; }

        private void AddFolder()
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            dialog.Multiselect = true;
            if (dialog.ShowDialog() != CommonFileDialogResult.Ok)
            {
                return;
            }
            foreach (string folder in dialog.FileNames)
            {
                if (!Folders.Contains(folder))
                {
                    Folders.Add(folder);
                }
            }
        }
    }
}
