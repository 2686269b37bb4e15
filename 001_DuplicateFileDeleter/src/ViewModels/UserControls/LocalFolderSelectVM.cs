using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Common.Language;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Helpers;
using DuplicateFileDeleter.Resources.Strings.Menu;
using DuplicateFileDeleter.ViewModels.Popup;
using LogLib;
using TS.MvvmLight.Command;
using BravoDor.MainWindow;
using BravoDor.MainWindow.PageMgr;
using DuplicateFileDeleter.Const;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Resources.Strings;
using DuplicateFileDeleter.Extensions;
using DuplicateFileDeleter.Helpers.FileNodes;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// Page model for the local-folder page; it defines no commands or state of its own beyond the
    /// base page model.
    /// </summary>
    public class LocalFolderSelectVM:PageVMBase
    {
        /// <summary>
        /// Empty constructor; everything else comes from PageVMBase.
        /// </summary>
        public LocalFolderSelectVM()
        {
        }
    }
}
