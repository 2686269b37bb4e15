using System;
using System.Collections.Generic;
using System.Linq;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Excute;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.UserControls;
using DuplicateFileDeleter.Models.Scan;
using TS.MvvmLight.Command;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;
using ScanType = DuplicateFileDeleter.Enums.DuplicateFile.ScanType;

namespace DuplicateFileDeleter.ViewModels
{
    /// <summary>
    /// The duplicate search page (PageToken.ScanPath). It starts the search when it loads, shows the
    /// progress, can stop, then lists the groups with the per-category summary and the auto-select
    /// choices. A file is checked for removal when its FileStatus is Delete (ScanFileInfo.IsSelected);
    /// RootFileGroups.GetSelectedFiles() returns the checked files.
    /// </summary>
    public class ScanPageVM : PageVMBase
    {
        private ScanManager _scanManager;
        private ScanUpdateInfo _scanInfo = new ScanUpdateInfo();
        private RootFileGroups _rootFileGroups = new RootFileGroups();
        private AggregateInfo _aggregateInfo = new AggregateInfo();
        private List<string> _errorFolders = new List<string>();
        private bool _isScanning;

        public ScanPageVM()
        {
            StopCommand = new DelegateCommand(OnStop);
            AutoSelectCommand = new DelegateCommand<object>(OnAutoSelect);
            CategorySelectCommand = new DelegateCommand<object>(OnCategorySelect);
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
        #endregion

        /// <summary>
        /// Content (the default) or FileName.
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
        /// Folders and files the search could not read (a folder that does not exist among them).
        /// </summary>
        public List<string> ErrorFolders
        {
            get { return _errorFolders; }
            private set { _errorFolders = value; RaisePropertyChanged(nameof(ErrorFolders)); }
        }

        /// <summary>
        /// Starts the search once. The parameter: the folders (a path, paths or PathDataModels; none:
        /// the folders of Scan.ScanFolders), a FileCategory to limit it to (media: Photo | Video |
        /// Audio), or a ScanType.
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
                case string folder:
                    folders.Add(folder);
                    break;
                case IEnumerable<string> paths:
                    folders.AddRange(paths);
                    break;
                case IEnumerable<PathDataModel> paths:
                    folders.AddRange(paths.Select(path => path.Path));
                    break;
                case FileCategory category:
                    categories = category;
                    break;
                case ScanType scanType:
                    ScanType = scanType;
                    break;
                case Service.RunningState cloud:
                    ScanType = cloud.ScanType;
                    folders.AddRange(cloud.Folders);
                    break;
                case FolderSelectModel select:
                    folders.AddRange(select.Folders);
                    if (select.PathType == LocalPathSelectType.Media)
                        categories = FileCategory.Photo | FileCategory.Video | FileCategory.Audio;
                    break;
            }
            if (folders.Count == 0)
                folders.AddRange(Scan.ScanFolders.Select(path => path.Path));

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
    }
}
