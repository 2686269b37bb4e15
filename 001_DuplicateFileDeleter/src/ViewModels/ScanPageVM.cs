using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.UserControls;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Resources;
using Microsoft.WindowsAPICodePack.Dialogs;
using TS.MvvmLight.Command;
using CleanTypeModel = DuplicateFileDeleter.Models.Clean.CleanTypeModel;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;
using FileStatus = DuplicateFileDeleter.Enums.DuplicateFile.FileStatus;
using MessageIcon = DuplicateFileDeleter.Dialogs.MessageIcon;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;
using YesNoDialogResult = DuplicateFileDeleter.Dialogs.YesNoDialogResult;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The duplicate search page (PageToken.ScanPath). It starts the search when it loads, shows the
    /// progress, can stop, then lists the groups with the per-category summary and the auto-select
    /// choices. A file is checked for removal when its FileStatus is Delete (ScanFileInfo.IsSelected);
    /// RootFileGroups.GetSelectedFiles() returns the checked files; RemoveCommand removes them the
    /// chosen way (CleanType).
    /// </summary>
    public class ScanPageVM : PageVMBase
    {
        private ScanManager _scanManager;
        private ScanUpdateInfo _scanInfo = new ScanUpdateInfo();
        private RootFileGroups _rootFileGroups = new RootFileGroups();
        private AggregateInfo _aggregateInfo = new AggregateInfo();
        private List<string> _errorFolders = new List<string>();
        private bool _isScanning;
        private CleanType _cleanType = CleanType.MoveToRecycleBin;
        private string _moveToPath;
        private bool _isCleaning;
        private CleanUpdateInfo _cleanInfo = new CleanUpdateInfo();
        /// <summary>
        /// The tips the user asked not to see again.
        /// </summary>
        private readonly HashSet<TipsDialogType> _noRemindTips = new HashSet<TipsDialogType>();

        public ScanPageVM()
        {
            StopCommand = new DelegateCommand(OnStop);
            AutoSelectCommand = new DelegateCommand<object>(OnAutoSelect);
            CategorySelectCommand = new DelegateCommand<object>(OnCategorySelect);
            RemoveCommand = new DelegateCommand(OnRemove);
            SelectMoveToPathCommand = new DelegateCommand(OnSelectMoveToPath);
            OpenFileCommand = new DelegateCommand<object>(file => Navigate.NavigateTo(PageToken.OpenSelectFile, file), file => file != null);
        }

        #region ICommand
        /// <summary>
        /// Stops the search; the groups found so far are listed.
        /// </summary>
        public DelegateCommand StopCommand { get; }

        /// <summary>
        /// The auto-select choices; parameter: an AutoSelectTypeModel (or its name).
        /// </summary>
        public DelegateCommand<object> AutoSelectCommand { get; }

        /// <summary>
        /// Parameter: the CategoryInfo whose check box changed; the list then shows the checked
        /// categories.
        /// </summary>
        public DelegateCommand<object> CategorySelectCommand { get; }

        /// <summary>
        /// Removes the checked files the chosen way.
        /// </summary>
        public DelegateCommand RemoveCommand { get; }

        /// <summary>
        /// Picks the folder MoveToDirectory moves the files into.
        /// </summary>
        public DelegateCommand SelectMoveToPathCommand { get; }

        /// <summary>
        /// Opens the preview and the details of the scanned file (parameter) in the file dialog.
        /// </summary>
        public DelegateCommand<object> OpenFileCommand { get; }
        #endregion

        /// <summary>
        /// The ways the page offers to remove the checked files; a cloud scan offers only what the
        /// drive's cleaners do (its trash, or removal for good), no move to a folder.
        /// </summary>
        public List<CleanTypeModel> CleanTypes { get; private set; } = new List<CleanTypeModel>
        {
            new CleanTypeModel { CleanTypeEnum = CleanType.MoveToRecycleBin, ShowText = Strings.CleanTypeMoveToRecycleBin },
            new CleanTypeModel { CleanTypeEnum = CleanType.Delete, ShowText = Strings.CleanTypeDelete },
            new CleanTypeModel { CleanTypeEnum = CleanType.MoveToDirectory, ShowText = Strings.CleanTypeMoveToDirectory },
        };

        /// <summary>
        /// The folder to move the files into is asked for only where moving is offered.
        /// </summary>
        public bool CanMoveToDirectory => CleanTypes.Any(type => type.CleanTypeEnum == CleanType.MoveToDirectory);

        public CleanType CleanType
        {
            get { return _cleanType; }
            set { _cleanType = value; RaisePropertyChanged(nameof(CleanType)); }
        }

        /// <summary>
        /// The folder MoveToDirectory moves the files into.
        /// </summary>
        public string MoveToPath
        {
            get { return _moveToPath; }
            set { _moveToPath = value; RaisePropertyChanged(nameof(MoveToPath)); }
        }

        public bool IsCleaning
        {
            get { return _isCleaning; }
            private set { _isCleaning = value; RaisePropertyChanged(nameof(IsCleaning)); }
        }

        /// <summary>
        /// The progress of the removal.
        /// </summary>
        public CleanUpdateInfo CleanInfo
        {
            get { return _cleanInfo; }
            private set { _cleanInfo = value; RaisePropertyChanged(nameof(CleanInfo)); }
        }

        /// <summary>
        /// Content (the default), or the cloud drive's scan.
        /// </summary>
        public ScanType ScanType { get; set; } = ScanType.Content;

        public ScanUpdateInfo ScanInfo
        {
            get { return _scanInfo; }
            private set { _scanInfo = value; RaisePropertyChanged(nameof(ScanInfo)); }
        }

        public bool IsScanning
        {
            get { return _isScanning; }
            private set { _isScanning = value; RaisePropertyChanged(nameof(IsScanning)); }
        }

        /// <summary>
        /// The groups: FileGroups is the list shown, AllFileGroups every group.
        /// </summary>
        public RootFileGroups RootFileGroups
        {
            get { return _rootFileGroups; }
            private set { _rootFileGroups = value; RaisePropertyChanged(nameof(RootFileGroups)); }
        }

        public AggregateInfo AggregateInfo
        {
            get { return _aggregateInfo; }
            private set { _aggregateInfo = value; RaisePropertyChanged(nameof(AggregateInfo)); }
        }

        /// <summary>
        /// Folders and files the search could not read (a folder that does not exist among them);
        /// ErrorPathDlg lists them when the search ends.
        /// </summary>
        public List<string> ErrorFolders
        {
            get { return _errorFolders; }
            private set { _errorFolders = value; RaisePropertyChanged(nameof(ErrorFolders)); }
        }

        /// <summary>
        /// Starts the search once. The parameter: the folders (paths), the folder page's choice
        /// (media: Photo | Video | Audio only) or the cloud drive's state.
        /// </summary>
        protected override void OnPageLoaded(object obj)
        {
            base.OnPageLoaded(obj);
            if (_scanManager != null)
                return;
            var folders = new List<string>();
            var categories = FileCategory.All;
            switch (obj)
            {
                case IEnumerable<string> paths:
                    folders.AddRange(paths);
                    break;
                case Service.RunningState cloud:
                    ScanType = cloud.ScanType;
                    folders.AddRange(cloud.Folders);
                    CleanTypes = CleanTypes.Where(type => type.CleanTypeEnum != CleanType.MoveToDirectory).ToList();
                    RaisePropertyChanged(nameof(CleanTypes));
                    RaisePropertyChanged(nameof(CanMoveToDirectory));
                    break;
                case FolderSelectModel select:
                    folders.AddRange(select.Folders);
                    if (select.PathType == LocalPathSelectType.Media)
                        categories = FileCategory.Photo | FileCategory.Video | FileCategory.Audio;
                    break;
            }

            _scanManager = new ScanManager(ScanType, folders, categories);
            _scanManager.UpdateInfo += info => Invoke(() => ScanInfo = info);
            _scanManager.ScanFinished += OnScanFinished;
            IsScanning = true;
            _scanManager.Start();
        }

        private void OnScanFinished(List<string> errorFolders)
        {
            Invoke(() =>
            {
                ErrorFolders = errorFolders;
                _scanManager.RootFileGroups.UpdateExpand();
                RootFileGroups = _scanManager.RootFileGroups;
                AggregateInfo = _scanManager.AggregateInfo;
                IsScanning = false;
                if (errorFolders.Count > 0)
                    Navigate.NavigateTo(PageToken.ErrorPathDlg, errorFolders);
            });
        }

        private void OnStop()
        {
            _scanManager?.Stop();
        }

        private void OnAutoSelect(object obj)
        {
            if (Enum.TryParse(obj?.ToString(), out AutoSelectTypeModel type))
                RootFileGroups.CheckAll(type);
        }

        private void OnCategorySelect(object obj)
        {
            if (obj is CategoryInfo changed && changed.IsCategoryAll)
            {
                foreach (var category in AggregateInfo.CategoryInfos)
                {
                    if (category != changed)
                        category.ApplyAllCategorySelect(changed);
                }
            }
            var selected = AggregateInfo.CategoryInfos.Where(category => category.IsSelected).Select(category => category.FileCategory).ToList();
            RootFileGroups.FilterCategorys = selected.Count > 0 ? selected : new List<FileCategory> { FileCategory.None };
            RootFileGroups.UpdateExpand();
        }

        private void OnSelectMoveToPath()
        {
            var dialog = new CommonOpenFileDialog { IsFolderPicker = true, Title = Strings.SelectMoveToPath, InitialDirectory = MoveToPath };
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                MoveToPath = dialog.FileName;
        }

        /// <summary>
        /// After the confirmation and the tips (a whole group checked, a locked file checked), removes
        /// the checked files in the background; the progress shows meanwhile, then the summary, the
        /// files that failed, and the results without the removed files.
        /// </summary>
        private void OnRemove()
        {
            var files = RootFileGroups.GetSelectedFiles();
            if (files.Count == 0 || IsCleaning)
                return;
            if (CleanType == CleanType.MoveToDirectory && string.IsNullOrEmpty(MoveToPath))
                OnSelectMoveToPath();
            if (CleanType == CleanType.MoveToDirectory && string.IsNullOrEmpty(MoveToPath))
                return;
            var text = string.Format(Strings.RemoveConfirm, files.Count, files.Sum(f => (decimal)f.Size), CleanTypes.First(t => t.CleanTypeEnum == CleanType).ShowText);
            if (YesNoDialog.ShowDialog(text, Strings.RemoveConfirmOk, Strings.RemoveConfirmCancel, MessageIcon.Warning) != YesNoDialogResult.OK)
                return;
            var wholeGroup = RootFileGroups.AllFileGroups.FirstOrDefault(g => g.Files.All(f => f.FileStatus == FileStatus.Delete));
            if (wholeGroup != null && !ShowTips(wholeGroup.FileName, TipsDialogType.SelectAllTip))
                return;
            var locked = files.FirstOrDefault(f => f.FileDirLock);
            if (locked != null && !ShowTips(locked.FileName, TipsDialogType.LockedTips))
                return;

            IsCleaning = true;
            CleanInfo = new CleanUpdateInfo();
            var manager = CleanManager<IScanFileInfo>.Instance;
            manager.UpdateInfo += OnCleanUpdate;
            manager.CleanFinished += OnCleanFinished;
            manager.Clean(DriveCleanType(), files, MoveToPath);
        }

        /// <summary>
        /// A cloud drive's files go to that drive's trash, or are removed there for good.
        /// </summary>
        private CleanType DriveCleanType()
        {
            bool trash = CleanType != CleanType.Delete;
            switch (ScanType)
            {
                case ScanType.OneDrive: return trash ? CleanType.ODMoveToTrash : CleanType.ODFileRemove;
                case ScanType.Dropbox: return trash ? CleanType.DbMoveToTrash : CleanType.DbFileRemove;
                case ScanType.GoogleDriver: return trash ? CleanType.GDMoveToTrash : CleanType.GDFileRemove;
                default: return CleanType;
            }
        }

        /// <summary>
        /// Shows the tip unless the user asked not to see it again; true to go on.
        /// </summary>
        private bool ShowTips(string fileName, TipsDialogType type)
        {
            if (_noRemindTips.Contains(type))
                return true;
            var tips = new UnSelectAllTips(fileName, type) { Owner = Application.Current.MainWindow };
            bool goOn = tips.ShowDialog() == true;
            if (goOn && tips.IsNotNeedRemindTips)
                _noRemindTips.Add(type);
            return goOn;
        }

        private void OnCleanUpdate(CleanUpdateInfo info)
        {
            Invoke(() =>
            {
                // The timer reports the path and the time, the cleaner the file it handled: each
                // keeps what the other showed.
                info.CurrentPath = info.CurrentPath ?? info.Info;
                info.HaveScannedComputedHour = info.HaveScannedComputedHour ?? CleanInfo.HaveScannedComputedHour;
                CleanInfo = info;
            });
        }

        private void OnCleanFinished(string statistic)
        {
            var manager = CleanManager<IScanFileInfo>.Instance;
            manager.UpdateInfo -= OnCleanUpdate;
            manager.CleanFinished -= OnCleanFinished;
            View.Dispatcher.BeginInvoke(new Action(() =>
            {
                IsCleaning = false;
                RemoveCleanedFiles(manager.CleanedFiles);
                ScanCompleteDialog.ShowDialog(manager.CleanedSize + " bytes", manager.CleanedFiles.Count.ToString(), manager.CleanTime.ToString(@"hh\:mm\:ss"));
                if (manager.ErrorPaths.Count > 0)
                    Navigate.NavigateTo(PageToken.ErrorPathDlg, manager.ErrorPaths);
                else if (RootFileGroups.AllFileGroups.IsEmpty)
                    new ScanSuccessDlg { Owner = Application.Current.MainWindow }.ShowDialog();
            }));
        }

        /// <summary>
        /// Takes the removed files out of their groups, drops the groups left with fewer than two
        /// files and sums up what is left per category (the rows keep their checks).
        /// </summary>
        private void RemoveCleanedFiles(List<IScanFileInfo> removed)
        {
            foreach (var group in removed.Select(f => f.OwnerGroup).Distinct().ToList())
            {
                foreach (var file in removed.Where(f => f.OwnerGroup == group))
                    group.Files.Remove(file);
                group.Update();
            }
            RootFileGroups.AllFileGroups = new ConcurrentBag<FileGroupInfo>(RootFileGroups.AllFileGroups.Where(g => g.Files.Count > 1));
            RootFileGroups.UpdateExpand();
            var hidden = AggregateInfo.CategoryInfos.Where(category => !category.IsSelected).Select(category => category.FileCategory).ToList();
            AggregateInfo = _scanManager.GetAggregateInfo();
            foreach (var category in AggregateInfo.CategoryInfos)
                category.IsSelected = !hidden.Contains(category.FileCategory);
        }
    }
}
