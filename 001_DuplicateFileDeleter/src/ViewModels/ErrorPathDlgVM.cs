using System.Collections.Generic;
using System.Linq;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The dialog listing the folders a search could not read or the files a removal could not
    /// handle (PageToken.ErrorPathDlg); the navigation parameter is the list of their paths.
    /// </summary>
    public class ErrorPathDlgVM : PageVMBase
    {
        private List<string> _errorPaths = new List<string>();

        public List<string> ErrorPaths
        {
            get { return _errorPaths; }
            private set { _errorPaths = value; RaisePropertyChanged(nameof(ErrorPaths)); }
        }

        protected override void OnPageLoaded(object obj)
        {
            base.OnPageLoaded(obj);
            ErrorPaths = (obj as IEnumerable<string>)?.ToList() ?? new List<string>();
        }
    }
}
