/*
 * Asks the user for a folder path, first with the Code Pack folder picker and, only when that
 * picker returns neither Ok nor Cancel, with the classic open-file dialog used as a folder
 * chooser. Both routes return an empty string when the user backs out, so callers test for ""
 * rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.Win32;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace DuplicateFileDeleter.Helper
{
    public class SelectFolderHelper
    {
        /// <summary>
        /// Folder the classic dialog starts in; the static constructor sets it to empty, which
        /// makes that dialog fall back to its fixed starting folder.
        /// </summary>
        private static string historySelectedFolder;

        public static string SelectFolder(string title, bool isScanPath, string titleText = "ID1")
        {
            var dlg = new CommonOpenFileDialog();
            dlg.Title = title;
            dlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            dlg.IsFolderPicker = true;
            // A scan path allows one folder only; other uses turn on multi-select.
            dlg.Multiselect = !isScanPath;
            // An Ok takes the first chosen name, so with Multiselect on, every extra folder is
            // dropped.
            var result = dlg.ShowDialog();
            if (result == CommonFileDialogResult.Ok)
            {
                return dlg.FileNames.First();
            }
            // Cancelling ends the selection (an empty path, as the classic dialog gives); only a
            // picker that gave no result falls through to the classic dialog.
            return result == CommonFileDialogResult.Cancel ? "" : SelectFolderWithOpenFileDlg(titleText);
        }

        public static string SelectFolderWithOpenFileDlg(string titleText)
        {
            var dialog = new OpenFileDialog();
            dialog.DefaultExt = "ID2";
            dialog.Filter = "|*.*";
            // Name and file-existence checks are off so the user can confirm a name that is not a
            // real file, while the folder part must still exist.
            dialog.ValidateNames = false;
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;
            dialog.Title = titleText;
            dialog.InitialDirectory = GetHistorySelectedFolder() == "" ? "ID3" : GetHistorySelectedFolder();
            var res = dialog.ShowDialog();
            if (res != true)
            {
                return "";
            }
            // A chosen name containing this marker is returned whole; otherwise everything from
            // the last marker onward is cut off.
            if (dialog.FileName.Contains("ID4"))
            {
                return dialog.FileName;
            }
            return dialog.FileName.Remove(dialog.FileName.LastIndexOf("ID5"));
        }

        public static bool IsCutOverRadioBtn()
        {
            return true;
        }

        public static string GetHistorySelectedFolder()
        {
            return historySelectedFolder == null ? "" : historySelectedFolder;
        }

        static SelectFolderHelper()
        {
            historySelectedFolder = "";
        }
    }
}
