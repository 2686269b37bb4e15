/*
 * Holds the page state where the user picks the folders to scan. Folders arrive through a folder
 * dialog or by drag and drop, where shortcuts are resolved through Shell32 and a dropped file
 * stands for its folder. AddPath turns each accepted folder into a DiskPathDataModel in
 * UIPathList. Blocked folders and duplicate path strings are rejected at each entry point, and
 * AddPath checks both again. Directory sizes are computed on a background task, and an
 * UnauthorizedAccessException is shown in a message box. StartScan passes the collected path
 * strings to the DiskScanPath page.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Helper.DiskHelper;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Properties;
using TS.ControlLibV2.Interfaces;
using TS.MvvmLight.Command;
using IOPath = System.IO.Path;
using MessageBox = System.Windows.MessageBox;
using DataGrid = System.Windows.Controls.DataGrid;

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    public class DiskHomeVM : PageVMBase, IDragDropFiles
    {
        ObservableCollection<PathDataModel> excludeList;
        ObservableCollection<DiskPathDataModel> uiPathList;

        #region Commands

        /// <summary>
        /// Each getter builds a new command instance that wraps its handler method.
        /// </summary>
        public DelegateCommand StartBtnCommand => new DelegateCommand(Start);
        public DelegateCommand ExecuteAddDirPath => new DelegateCommand(AddDirectoryPath);
        public DelegateCommand ExecuteStartScan => new DelegateCommand(StartScan);
        public DelegateCommand ExecuteBackBtnCommand => new DelegateCommand(RefreshLastPath);
        public DelegateCommand<object> ExecuteDeleteSelectPath => new DelegateCommand<object>(DeleteSelectedPaths);
        public DelegateCommand<object> ExecuteSelectedCellsChangedCommand => new DelegateCommand<object>(OnSelectedCellsChanged);

        #endregion

        #region IndividualProperty

        public ObservableCollection<PathDataModel> ExcludeList
        {
            get { return excludeList; }
            set { Set(ref excludeList, value); }
        }

        public ObservableCollection<DiskPathDataModel> UIPathList
        {
            get { return uiPathList; }
            set { Set(ref uiPathList, value); }
        }

        bool isEnableSearch;
        public bool IsEnableSearch
        {
            get => isEnableSearch;
            set => Set(ref isEnableSearch, value);
        }

        #endregion

        public DiskHomeVM()
        {
            UIPathList = new ObservableCollection<DiskPathDataModel>();

            // When no settings instance exists, search defaults to enabled.
            if (SettingVM.Ins !=null)
                IsEnableSearch = SettingVM.Ins.IsEnableSearch;
            else
                IsEnableSearch = true;
        }

        void Start()
        {
            // An empty list stops here with a message, so StartScan never navigates with no
            // targets from this button.
            if (UIPathList.Count <= 0)
            {
                // 検索パスなし
                MessageBox.Show(Resource.Message_NoSearchTarget);
                return;
            }

            //スキャン画面へ
            StartScan();
        }

        void AddDirectoryPath()
        {
            using (var folderBrowser = new FolderBrowserDialog
            {
                Description = Resource.Description_SelectFolder,
                ShowNewFolderButton = true
            })
            {
                if (folderBrowser.ShowDialog() != DialogResult.OK) return;

                // フォルダ選択ダイアログで選択されたフォルダのパス
                if (UIPathList.Any(p => p.Path == folderBrowser.SelectedPath)) return;

                // AddPath repeats the duplicate check and also rejects blocked folders.
                AddPath(folderBrowser.SelectedPath);
            }
        }

        void StartScan()
        {
            // RefreshLastPath is async void and is not awaited. Navigation therefore goes ahead
            // while the last entry's size may still be computing, and only path strings are handed
            // on.
            RefreshLastPath();
            Navigate.NavigateTo(PageToken.DiskScanPath, UIPathList.Select(p => p.Path).ToList());
        }

        /// <summary>
        /// Only the last entry's Size is recomputed. The other rows keep the values they got when
        /// they were added.
        /// </summary>
        async void RefreshLastPath()
        {
            if (UIPathList.Count <= 0) { return; }

            var item = UIPathList.Last();
            // The path string is captured before the await so the background lambda does not read
            // the model object.
            var path = item.Path;
            try
            {
                item.Size = await Task.Run(() => GetDirectorySize(path));
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #region File

        public void DropFiles(string name, string[] files)
        {
            // The drag source name is ignored.
            DropFiles(files.ToList());
        }

        public async void DropFiles(List<string> files)
        {
            string[] shortcutlist = { ".LNK", ".URL" };
            foreach (var file in files)
            {
                // A shortcut is replaced by its target. Any other path passes through unchanged.
                var path = ResolveShortcut(file);

                // A folder is added directly unless it is already listed or blocked.
                if (Directory.Exists(path))
                {
                    if (UIPathList.Any(p => p.Path == path)) continue;

                    //フォルダの場合
                    if (!BlockFolderList.IsBlockFolder(path))
                        AddPath(path);
                    continue;
                }

                if (!File.Exists(path)) continue;

                // If the resolved path still ends in .LNK or .URL, it is resolved once more.
                // Otherwise the file's parent folder is used, so dropping C:\a\b.txt adds C:\a.
                var folder = shortcutlist.Contains(IOPath.GetExtension(path).ToUpper()) ?
                    ResolveShortcut(path) : IOPath.GetDirectoryName(path);

                if (UIPathList.Any(p => p.Path == folder)) continue;

                if (!BlockFolderList.IsBlockFolder(folder))
                    AddPath(folder);
            }
            // AddPath has already started a size computation, so the last entry's size is computed
            // a second time here.
            RefreshLastPath();
        }

        /// <summary>
        /// ショートカットかどうか判定
        /// ショートカットならパスを返す
        /// </summary>
        string ResolveShortcut(string path)
        {
            // Returns the input unchanged for a non-shortcut extension, a missing file, an
            // unusable shell folder, or an item that is not a link.
            if (!IOPath.GetExtension(path).ToUpper().Contains(".LNK") && !IOPath.GetExtension(path).ToUpper().Contains(".URL")) return path;
            if (!File.Exists(path)) return path;

            var shell = new Shell32.Shell();
            var folder = shell.NameSpace(IOPath.GetDirectoryName(path));
            if (folder == null) return path;

            // ショートカットファイルプロパティ取得
            var item = folder.ParseName(IOPath.GetFileName(path));
            if (item == null || !item.IsLink) return path;

            var link = (Shell32.ShellLinkObject)item.GetLink;

            // The link target may be a file or a folder, and callers handle both cases.
            return link.Path;
        }

        #endregion

        #region Method
        /// <summary>
        /// 削除する対象のパスリストを消す
        /// </summary>
        void DeleteSelectedPaths(object parameter)
        {
            // The command parameter is expected to be the grid itself. Any other value does
            // nothing.
            var dataGrid = parameter as DataGrid;
            if (dataGrid == null) return;

            var selectedItems = dataGrid.SelectedItems;
            if (selectedItems == null) return;

            // The paths are copied into a list first. Removing rows from UIPathList changes the
            // grid's SelectedItems, which would otherwise be enumerated during the removals.
            var paths = selectedItems.Cast<DiskPathDataModel>().Select(p => p.Path).ToList();
            foreach (var path in paths)
            {
                // Rows are matched by path string, and only the first match is removed.
                var target = UIPathList.FirstOrDefault(p => p.Path == path);
                if (target == null) continue;
                UIPathList.Remove(target);
            }
        }

        void OnSelectedCellsChanged(object parameter)
        {
            // Blank rows are cleared before the selection is read.
            RemoveEmptyPaths();
            var dataGrid = parameter as DataGrid;
            if (dataGrid == null) return;

            var selected = dataGrid.SelectedItem as DiskPathDataModel;
            if (selected == null) return;
            UpdatePathInfo(selected);
        }

        void RemoveEmptyPaths()
        {
            var removedCount = 0;
            // Each pass removes one blank row. The loop stops when a single row remains or after
            // six removals, because the counter is tested before it is incremented, at values 0
            // through 5 and then 6.
            while (UIPathList.Any(p => string.IsNullOrEmpty(p.Path)))
            {
                if (UIPathList.Count == 1) break;
                if (removedCount > 5) break;
                removedCount++;
                var first = UIPathList.First(p => string.IsNullOrEmpty(p.Path));
                UIPathList.Remove(first);
            }
        }

        /// <summary>
        /// Unlike AddPath, this runs on the calling thread, so a large tree blocks until its size
        /// is summed.
        /// </summary>
        void UpdatePathInfo(DiskPathDataModel pathData)
        {
            try
            {
                pathData.Size = GetDirectorySize(pathData.Path);

                pathData.FileCount = CountFiles(pathData.Path);
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Counts only top-level files, plus immediate subdirectories when CommonFc.IsFolder
        /// accepts the path. For example, 3 files and 2 subfolders give 5. A missing directory
        /// gives 0.
        /// </summary>
        int CountFiles(string directory)
        {
            if (!Directory.Exists(directory)) return 0;

            var numberOfFiles = Directory.GetFiles(directory).Length;

            if (CommonFc.IsFolder(directory))
            {
                numberOfFiles += Directory.GetDirectories(directory).Length;
            }

            return numberOfFiles;
        }


        /// <summary>
        /// Sums the lengths of all files recursively, in parallel. A missing directory returns 0.
        /// An access error from GetFiles propagates to the caller's catch.
        /// </summary>
        long GetDirectorySize(string directory)
        {
            if (!Directory.Exists(directory)) return 0;

            return Directory.GetFiles(
                            directory, "*", SearchOption.AllDirectories
                            ).AsParallel().Select(file =>
                            {
                                try
                                {
                                    return new FileInfo(file).Length;
                                }
                                catch (FileNotFoundException)
                                {
                                    // A file that disappears between the listing and the length
                                    // read counts as zero bytes.
                                    return 0L;
                                }
                            }).Sum();
        }

        async void AddPath(string directory)
        {
            if (directory == null) return;

            if (BlockFolderList.IsBlockFolder(directory))
            {
                // A blocked path is reported with the path on its own line and is not added.
                MessageBox.Show($"{Environment.NewLine}{directory}{Environment.NewLine}{Resource.StrProgramFile}");
                return;
            }

            if (UIPathList.Any(p => p.Path == directory)) return;

            //選択したパスをUI側のリストに表示し見えるようにする
            var path = new DiskPathDataModel(
                Directory.Exists(directory) ? new DirectoryInfo(directory).Name : new FileInfo(directory).Name, directory);

            // The row is added before its counts are filled in so it shows at once. FileCount is
            // computed synchronously. Size is set after the background sum, when the await resumes
            // on the UI context.
            UIPathList.Add(path);

            try
            {
                path.FileCount = CountFiles(directory);
                path.Size = await Task.Run(() => GetDirectorySize(directory));
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show(e.Message);
            }
        }
        #endregion
    }
}
