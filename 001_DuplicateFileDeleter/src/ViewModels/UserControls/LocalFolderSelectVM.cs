using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Resources.Strings.Menu;
using TS.MvvmLight.Command;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Common.GA;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Resources.Strings;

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
