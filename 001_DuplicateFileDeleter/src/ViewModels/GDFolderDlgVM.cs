using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using DuplicateFileApi;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.GoogleDrive;
using TS.GoogleDrive.Model;
using TS.MvvmLight.Command;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The Google Drive folder dialog (PageToken.GDFolderDlg, GoogleDriveFolderDlg): waits for the
    /// sign-in the authorisation dialog started, shows the drive's folders as a tree with check boxes,
    /// and on OK keeps the ids of the ticked ones.
    /// </summary>
    public class GDFolderDlgVM : PageVMBase
    {
        private GDDlgEnum _dlgState = GDDlgEnum.Authing;
        private ObservableCollection<GoogleDriveFolder> _folders = new ObservableCollection<GoogleDriveFolder>();

        public GDFolderDlgVM()
        {
            OkCommand = new DelegateCommand(o => OnOk(), o => DlgState == GDDlgEnum.Normal);
            CancelCommand = new DelegateCommand(() => Close(false));
        }

        public DelegateCommand OkCommand { get; }

        public DelegateCommand CancelCommand { get; }

        /// <summary>
        /// Authing, then Loading, then Normal; NoAuth when the sign-in failed, NoNet when the folders
        /// could not be read.
        /// </summary>
        public GDDlgEnum DlgState
        {
            get { return _dlgState; }
            private set { _dlgState = value; RaisePropertyChanged(nameof(DlgState)); }
        }

        /// <summary>
        /// The drive's top folders.
        /// </summary>
        public ObservableCollection<GoogleDriveFolder> Folders
        {
            get { return _folders; }
            private set { _folders = value; RaisePropertyChanged(nameof(Folders)); }
        }

        /// <summary>
        /// After OK: the ids of the ticked folders ("root", the whole drive, when none is ticked);
        /// null when the dialog was closed otherwise.
        /// </summary>
        public List<string> SelectedFolderIds { get; private set; }

        protected override async void OnPageLoaded(object obj)
        {
            base.OnPageLoaded(obj);
            DlgState = GDDlgEnum.Authing;
            if (!await GoogleAuthChecker.CheckAccessTokenAsync())
            {
                DlgState = GDDlgEnum.NoAuth;
                return;
            }
            DlgState = GDDlgEnum.Loading;
            var folders = await Task.Run(() => GoogleAuthChecker.Client.GetFolders());
            if (folders == null)
            {
                DlgState = GDDlgEnum.NoNet;
                return;
            }
            Folders = BuildTree(folders);
            DlgState = GDDlgEnum.Normal;
            // OK may be pressed now, without waiting for the user's next input.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        private void OnOk()
        {
            var ticked = PathTidyHelper.GetSelectedFolderInfos(AllFolders(Folders).ToList());
            SelectedFolderIds = ticked.Count > 0 ? ticked.Select(folder => folder.Id).ToList() : new List<string> { "root" };
            Close(true);
        }

        /// <summary>
        /// The folders under their parents, by name; a folder whose parent is no listed folder is a top one.
        /// </summary>
        private static ObservableCollection<GoogleDriveFolder> BuildTree(List<GoogleDriveFile> folders)
        {
            var files = folders.GroupBy(folder => folder.Id).Select(same => same.First()).OrderBy(folder => folder.Name).ToList();
            var nodes = files.ToDictionary(file => file.Id, file => new GoogleDriveFolder { Id = file.Id, Name = file.Name, Children = new ObservableCollection<GoogleDriveFolder>() });
            var top = new ObservableCollection<GoogleDriveFolder>();
            foreach (var file in files)
            {
                if (file.ParentId != null && nodes.TryGetValue(file.ParentId, out var parent))
                {
                    nodes[file.Id].Parent = parent;
                    parent.Children.Add(nodes[file.Id]);
                    parent.IsHasChildItems = true;
                }
                else
                {
                    top.Add(nodes[file.Id]);
                }
            }
            return top;
        }

        private static IEnumerable<GoogleDriveFolder> AllFolders(IEnumerable<GoogleDriveFolder> folders)
        {
            return folders.SelectMany(folder => new[] { folder }.Concat(AllFolders(folder.Children)));
        }
    }
}
