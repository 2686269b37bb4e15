#region using

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using BugSplatDotNet;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Taskbar;
using TS.MvvmLight.Command;
using DuplicateFileDeleter.Helper.DiskHelper;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.DiskModels;
using DuplicateFileDeleter.Models.UserControls;
using DuplicateFileDeleter.Properties;
using DuplicateFileDeleter.BLL.FileClean;
using Util = DuplicateFileDeleter.Helper.Util;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Enums.DuplicateFile;
using System.Threading;
using DiskFileSystemItem = DuplicateFileDeleter.Models.DiskModels.DiskFileSystemItem;
using NLog;
using DuplicateFileDeleter.Enums.Base;

#endregion

namespace DuplicateFileDeleter.ViewModels.UserControls
{
    /// <summary>
    /// 磁盘清理主页面视图模型
    /// </summary>
    public class DiskScanVM : PageVMBase
    {
        #region 进度

        // 进度
        private double _progress;

        /// <summary>
        /// 进度
        /// </summary>
        public double Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;

                RaisePropertyChanged(() => Progress);
            }
        }

        #endregion

        #region CurrentFileType

        //执行中的文件类别
        private FileCategory _fileCategory;
        //执行中的自定义类别
        private CustomFileFilterType _customFileFilterType;

        /// <summary>
        /// 执行中的文件类别
        /// </summary>
        public FileCategory FileCategory
        {
            get { return _fileCategory; }
            set
            {
                _fileCategory = value;
                RaisePropertyChanged(() => FileCategory);
            }
        }

        /// <summary>
        /// 执行中的自定义类别
        /// </summary>
        public CustomFileFilterType CustomFileFilterType
        {
            get { return _customFileFilterType; }
            set
            {
                _customFileFilterType = value;
                RaisePropertyChanged(() => CustomFileFilterType);
            }
        }

        #endregion

        #region 清理状态

        /// <summary>
        /// 清理状态
        /// </summary>
        private DiskScanStatus _diskScanStatus;

        /// <summary>
        /// 清理状态
        /// </summary>
        public DiskScanStatus DiskScanStatus
        {
            get { return _diskScanStatus; }
            set
            {
                _diskScanStatus = value;
                RaisePropertyChanged(() => DiskScanStatus);
            }
        }

        #endregion

        #region SystemBuilder

        // 磁盘构建类
        private DiskFileSystemBuilder _systemBuilder;

        /// <summary>
        /// 磁盘构建类
        /// </summary>
        public DiskFileSystemBuilder SystemBuilder
        {
            get { return _systemBuilder; }
            set
            {
                _systemBuilder = value;
                RaisePropertyChanged(() => SystemBuilder);
            }
        }

        #endregion

        #region 大文件列表 FileBuilder

        // 磁盘构建类
        private DiskFileListBuilder _fileBuilder;

        /// <summary>
        /// 磁盘构建类
        /// </summary>
        public DiskFileListBuilder FileBuilder
        {
            get { return _fileBuilder; }
            set { _fileBuilder = value; }
        }

        #endregion

        #region TreemapMDiskFiles

        // 池集合
        private ObservableCollection<DiskFileSystemItem> _treemapDiskFiles;

        /// <summary>
        /// 池集合
        /// </summary>
        public ObservableCollection<DiskFileSystemItem> TreeMapDiskFiles
        {
            get { return _treemapDiskFiles; }
            set
            {
                _treemapDiskFiles = value;

                RaisePropertyChanged(() => TreeMapDiskFiles);
            }
        }

        #endregion

        #region OpMapDiskFiles

        // 池集合
        private ObservableCollection<DiskFileSystemItem> _opMapDiskFiles;

        /// <summary>
        /// 池集合
        /// </summary>
        public ObservableCollection<DiskFileSystemItem> OpMapDiskFiles
        {
            get { return _opMapDiskFiles; }
            set
            {
                _opMapDiskFiles = value;

                RaisePropertyChanged(() => OpMapDiskFiles);
            }
        }

        #endregion

        #region 拖动区域标识

        // 拖动区域标识
        private int _dragMoveAreaNum;

        /// <summary>
        /// 拖动区域标识
        /// </summary>
        public int DragMoveAreaNum
        {
            get { return _dragMoveAreaNum; }
            set
            {
                _dragMoveAreaNum = value;
                RaisePropertyChanged(() => DragMoveAreaNum);
            }
        }

        #endregion

        #region ManualDeleteNum

        // 手动删除区域标识
        private int _manualDeleteNum;

        /// <summary>
        /// 手动删除区域标识
        /// </summary>
        public int ManualDeleteNum
        {
            get { return _manualDeleteNum; }
            set
            {
                _manualDeleteNum = value;
                RaisePropertyChanged(() => ManualDeleteNum);
            }
        }

        #endregion

        #region DiskLevelItems

        // 磁盘权限模型列表
        private ObservableCollection<DiskLevelItem> _diskLevelItems;

        /// <summary>
        /// 磁盘权限模型列表
        /// </summary>
        public ObservableCollection<DiskLevelItem> DiskLevelItems
        {
            get { return _diskLevelItems; }
            set
            {
                _diskLevelItems = value;

                RaisePropertyChanged(() => DiskLevelItems);
            }
        }

        #endregion

        #region OpCount

        // 删除个数
        private int _opCount;

        /// <summary>
        /// 删除个数
        /// </summary>
        public int OpCount
        {
            get { return _opCount; }
            set
            {
                _opCount = value;
                RaisePropertyChanged(() => OpCount);
            }
        }

        #endregion

        #region OpSize

        // 大小
        private long _opSize;

        /// <summary>
        /// 大小
        /// </summary>
        public long OpSize
        {
            get { return _opSize; }
            set
            {
                _opSize = value;
                RaisePropertyChanged(() => OpSize);
            }
        }

        #endregion

        #region OpSizeStr

        // 大小
        private string _opSizeStr;

        /// <summary>
        /// 大小
        /// </summary>
        public string OpSizeStr
        {
            get
            {
                // The getter always builds the text from OpCount and OpSize. The setter only
                // stores the value and raises change notification so bindings re-read the getter.
                return string.Format(Lang.DeleteFileNumFormat, OpCount, Util.GetFileSizeString(OpSize));
            }
            set
            {
                _opSizeStr = value;
                RaisePropertyChanged(() => OpSizeStr);
            }
        }

        #endregion

        #region ScanCount

        // 扫描个数
        private int _scanCount;

        /// <summary>
        /// 扫描个数
        /// </summary>
        public int ScanCount
        {
            get
            {
                return _scanCount;
            }
            set
            {
                _scanCount = value;
                RaisePropertyChanged(() => ScanCount);
            }
        }

        #endregion

        #region ScanSizeStr

        // 扫描统计
        private string _scanSizeStr;

        /// <summary>
        /// 扫描统计
        /// </summary>
        public string ScanSizeStr
        {
            get
            {
                // Group items add 0 and directories are summed separately by Length, so each
                // top-level child is counted once.
                var fileSize = Traverse(SystemBuilder.Root?.Childes?.Where(a => !a.IsDirectory)?.Select(a => Convert.ToInt64(a.IsGroup ? 0 : a.Length))?.ToList(), (a, b) => a + b);
                var dirSize = SystemBuilder.Root?.Childes?.Where(a => a.IsDirectory)?.Sum(a => Convert.ToInt64(a.Length));
                var size = dirSize + fileSize;
                return string.Format(Lang.FileStatisticsFormat, ScanCount, Util.GetFileSizeString((long)size));
            }
            set
            {
                _scanSizeStr = value;
                RaisePropertyChanged(() => ScanSizeStr);
            }
        }

        #endregion

        #region IsUnLoaded

        // 窗体没关闭
        private bool _isUnLoaded;

        /// <summary>
        /// 窗体没关闭
        /// </summary>
        private bool IsUnLoaded
        {
            get { return _isUnLoaded; }
            set { _isUnLoaded = value; }
        }

        #endregion

        #region DiskType

        private DiskTypeStatus _diskType;

        /// <summary>
        /// 验证盘符
        /// </summary>
        public DiskTypeStatus DiskType
        {
            get { return _diskType; }
            set
            {
                _diskType = value;
                RaisePropertyChanged(() => DiskType);
            }
        }

        #endregion

        #region DiskFileDiskType

        private DiskFileDiskType _diskFileDiskType;

        /// <summary>
        /// 验证磁盘类型
        /// </summary>
        public DiskFileDiskType DiskFileDiskType
        {
            get { return _diskFileDiskType; }
            set
            {
                _diskFileDiskType = value;
                RaisePropertyChanged(() => DiskFileDiskType);
            }
        }

        #endregion

        #region DiskSelectType

        private DiskTypeStatus _diskSelectType;

        /// <summary>
        /// DiskSelectType
        /// </summary>
        public DiskTypeStatus DiskSelectType
        {
            get { return _diskSelectType; }
            set { _diskSelectType = value; }
        }

        #endregion

        #region IsClearEnd

        private bool _isClearEnd;

        /// <summary>
        /// IsClearEnd
        /// </summary>
        public bool IsClearEnd
        {
            get { return _isClearEnd; }
            set { _isClearEnd = value; }
        }

        #endregion

        #region CurrentDiskFile

        /// <summary>
        /// 当前编辑的文件夹
        /// </summary>
        private DiskFileSystemItem _currentDiskFile;

        /// <summary>
        /// 当前编辑的文件夹
        /// </summary>
        private DiskFileSystemItem CurrentDiskFile
        {
            get { return _currentDiskFile; }
            set
            {
                _currentDiskFile = value;
                RaisePropertyChanged(() => CurrentDiskFile);
            }
        }

        #endregion

        #region SelectedFile

        private DiskFileSystemItem _selectedFile;

        /// <summary>
        /// 当前选中对象（用于气泡提示或其他功能）
        /// </summary>
        public DiskFileSystemItem SelectedFile
        {
            get { return _selectedFile; }
            set
            {
                _selectedFile = value;
                RaisePropertyChanged(() => SelectedFile);
            }
        }

        #endregion

        #region SelectSize

        /// <summary>
        /// 所选大小
        /// </summary>
        private string _selectSize;

        /// <summary>
        /// 所选大小
        /// </summary>
        public string SelectSize
        {
            get { return _selectSize; }
            set
            {
                _selectSize = value;
                RaisePropertyChanged(() => SelectSize);
            }
        }

        #endregion

        #region SelectCount

        /// <summary>
        /// 所选个数
        /// </summary>
        private int _selectCount;

        /// <summary>
        /// 所选个数
        /// </summary>
        public int SelectCount
        {
            get { return _selectCount; }
            set
            {
                _selectCount = value;
                RaisePropertyChanged(() => SelectCount);
            }
        }

        #endregion

        #region SelectName

        /// <summary>
        /// 选中名称
        /// </summary>
        private string _selectName;

        /// <summary>
        /// 选中名称
        /// </summary>
        public string SelectName
        {
            get { return _selectName; }
            set
            {
                _selectName = value;
                RaisePropertyChanged(() => SelectName);
            }
        }

        #endregion

        #region CleanTypeUnit

        /// <summary>
        /// 清除类型
        /// </summary>
        private int _cleanTypeUnit;

        /// <summary>
        /// 清除类型
        /// </summary>
        public int CleanTypeUnit
        {
            get { return _cleanTypeUnit; }
            set
            {
                _cleanTypeUnit = value;
                RaisePropertyChanged(() => CleanTypeUnit);
            }
        }

        #endregion

        #region CleanType

        private CleanType _cleanType;

        /// <summary>
        /// 清除文件模式
        /// </summary>
        public CleanType CleanType
        {
            get { return _cleanType; }
            set
            {
                _cleanType = value;

                //清除模式写入配置
                if (IntPtr.Size == 8)
                {
                    Settings.Default.DiskCleanTypeX64 = (int)CleanType;
                }
                else
                {
                    Settings.Default.DiskCleanType = (int)CleanType;
                }

                RaisePropertyChanged(() => CleanType);
            }
        }

        #endregion

        #region CurrentView

        private ICollectionView _currentView;

        /// <summary>
        /// CurrentView
        /// </summary>
        public ICollectionView CurrentView
        {
            get { return _currentView; }
            private set
            {
                _currentView = value;
                RaisePropertyChanged(() => CurrentView);
            }
        }

        #endregion

        #region ComboBoxText

        /// <summary>
        /// 下拉选项
        /// </summary>
        private string _comboBoxText;

        /// <summary>
        /// 下拉选项
        /// </summary>
        public string ComboBoxText
        {
            get { return _comboBoxText; }
            set
            {
                _comboBoxText = value;
                RaisePropertyChanged(() => ComboBoxText);
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// 取消扫描的Command
        /// </summary>
        public DelegateCommand ExecuteCancelCommand { get; } = new DelegateCommand();

        /// <summary>
        /// 文件点击CommandCommand
        /// </summary>
        public DelegateCommand<DiskFileSystemItem> ExecuteFileClickCommand { get; } =
            new DelegateCommand<DiskFileSystemItem>();

        /// <summary>
        /// 文件夹修改
        /// </summary>
        public DelegateCommand<object> ExecuteFolderPathChanged
        {
            get;
        } = new DelegateCommand<object>();


        /// <summary>
        /// 重复文件集夹修改
        /// </summary>
        public DelegateCommand<object> ExecuteDoublePathChanged
        {
            get;
        } = new DelegateCommand<object>();

        /// <summary>
        /// 过滤ComboBox Team选项发生改变
        /// </summary>
        public DelegateCommand<object> ExecuteOptionChanged { get; } = new DelegateCommand<object>();

        /// <summary>
        /// TreeMap过滤ComboBox Team选项发生改变
        /// </summary>
        public DelegateCommand<object> ExecuteTreeMapOptionChanged
        {
            get;
        } = new DelegateCommand<object>();


        /// <summary>
        /// AppUpdataCommand 忽略复选框被修改
        /// </summary>
        public DelegateCommand<object> ExecuteIgnoreChanged
        {
            get;
        } = new DelegateCommand<object>();

        /// <summary>
        /// 打开文件被修改
        /// </summary>
        public DelegateCommand<object> ExecuteOpenChanged
        {
            get;
        } = new DelegateCommand<object>();

        /// <summary>
        /// 快速预览文件类型更改
        /// </summary>
        public DelegateCommand<object> ExecutePreviewChanged
        {
            get;
        } = new DelegateCommand<object>();


        /// <summary>
        /// 快速预览快捷键更改
        /// </summary>
        public DelegateCommand<object> ExecuteShortcutPreviewChanged
        {
            get;
        } = new DelegateCommand<object>();

        #endregion

        #region Command

        /// <summary>
        /// 回退扫描的Command
        /// </summary>
        public DelegateCommand ExecuteCallBackCommand { get; } = new DelegateCommand();

        #endregion

        #region Command

        /// <summary>
        /// 点击定向文件夹
        /// </summary>
        public DelegateCommand ExecuteOpenDialogCommand { get; } = new DelegateCommand();

        #endregion

        #region Command

        /// <summary>
        /// 删除右键更多选项
        /// </summary>
        public DelegateCommand<object> ExecuteDeleteOptionItem { get; } = new DelegateCommand<object>();

        #endregion

        #region Command

        /// <summary>
        /// 一键清除
        /// </summary>
        public DelegateCommand ExecuteAllDeleteCommand { get; } = new DelegateCommand();

        #endregion

        #region Command

        /// <summary>
        ///删除方式ComboBox Team选项发生改变
        /// </summary>
        public DelegateCommand<string> ExecuteCleanTypeCBChanged
        {
            get;
        } = new DelegateCommand<string>();

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public DiskScanVM()
        {
            IsClearEnd = true;

            DuplicateFileApi.Start();

            TaskbarManager.Instance.ApplicationId = ApplicationHelper.GetApplicationGuid().ToString();

            // The CleanType setter also writes to the setting for this process's bitness, so every
            // assignment here is persisted before the next line reads settings.
            CleanType = Settings.Default.CleanTypeDir == 1 ? CleanType.MoveTo : CleanType.RecycleFile;

            CleanTypeUnit = Settings.Default.CleanTypeDir;

            //是否为64位系统
            if (IntPtr.Size == 8)
            {
                CleanType = (CleanType)Settings.Default.DiskCleanTypeX64;
            }
            else
            {
                CleanType = (CleanType)Settings.Default.DiskCleanType;
            }

            //选择类型
            DiskSelectType = Settings.Default.DiskSelectType == (int)DiskTypeStatus.All
                ? DiskTypeStatus.All
                : DiskTypeStatus.Folder;

            //索引FireDb
            DuplicateFileApi.Statistics.IndexFile();

            //创建全局监控
            MonitorManager.GetInstance("OpenFileMonitor");
            OpenFileMonitorHelper.Instance.CreateOpenFileMonitor();

            RaisePropertyChanged(() => CleanType);

            //页面卸载
            IsUnLoaded = true;

            //删除主按钮
            ExecuteAllDeleteCommand.Subscribe(OnAllDelete);

            //加载页面
            PageLoadedCommand.Subscribe(OnPageLoaded);

            //取消扫描的Command
            ExecuteCancelCommand.Subscribe(OnOutCancelled);

            //点击带搜索框文件文件夹
            ExecuteOpenDialogCommand.Subscribe(OnOpenDialogClickCommand);

            //点击带搜索框或文件夹按钮Command
            ExecuteFileClickCommand.Subscribe(OnFileClick);

            //文件夹修改
            ExecuteFolderPathChanged.Subscribe(OnFolderPathChanged);

            //重复文件集修改
            ExecuteDoublePathChanged.Subscribe(OnDoublePathChanged);

            //过滤ComboBox Team选项发生改变
            ExecuteOptionChanged.Subscribe(OnOptionChanged);

            //TreeMap过滤ComboBox Team选项发生改变
            ExecuteTreeMapOptionChanged.Subscribe(OnTreeMapOptionChanged);

            //AppUpdataCommand 忽略复选框被修改
            ExecuteIgnoreChanged.Subscribe(OnIgnoreChanged);

            //打开文件被修改
            ExecuteOpenChanged.Subscribe(OnOpenChanged);

            //快速预览文件类型更改
            ExecutePreviewChanged.Subscribe(OnPreviewChanged);

            //快速预览快捷键更改
            ExecuteShortcutPreviewChanged.Subscribe(OnShortcutPreviewChanged);

            //回退扫描的Commad
            ExecuteCallBackCommand.Subscribe(OnCallBackClick);

            //删除上下文菜单点击
            ExecuteDeleteOptionItem.Subscribe(OnDeleteOptionItem);


            //删除方式CleanTypeCB Team选项发生改变
            ExecuteCleanTypeCBChanged.Subscribe(OnCleanTypeCBIndexChange);

            SystemBuilder = DiskFileSystemBuilder.GetInstance();
            FileBuilder = DiskFileListBuilder.GetInstance();

            //判断磁盘备份类型,加载
            DiskLevelItems = new ObservableCollection<DiskLevelItem>();
            LoadDiskLevelItems();

            //注册SIZE信息显示
            Util.OnSelectChanged += OnSelectChanged;
            Util.OnSizeUpdata += OnSizeUpdata;

            //执行清理和删除
            OnActionClear += UOnActionClear;
        }

        /// <summary>
        /// 磁盘选择变化时调用
        /// </summary>
        /// <param name="a"></param>
        /// <param name="e"></param>
        private void OnSelectChanged(object a, EventArgs e)
        {
            // Both the map list and all files have their selection state recomputed on the UI
            // thread, because the event can be raised from a worker.
            Action act = delegate
            {
                SetSelectionState(OpMapDiskFiles);
                SetSelectionState(FileBuilder.AllFiles);
            };
            UIDispatcher.EnvokeOnUIThreadAsync(act);
        }

        /// <summary>
        /// 集合有改变
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void OpMapDiskFilesOnCollectionChanged(object obj, NotifyCollectionChangedEventArgs e)
        {
            //获取选中文件个数和文件大小
            OpCount = Traverse(OpMapDiskFiles?.ToList(), (a, b) => Convert.ToInt32((a.IsChecked ?? false) ? (1 + b) : b));
            var size = Traverse(OpMapDiskFiles?.ToList(),
                (a, b) => ((a.IsChecked ?? false) ? a.Length : 0) + b);

            //假如主界面改变，手动选中的文件夹
            var manualList = SystemBuilder.ManualChooseDir.Where(a =>
                OpMapDiskFiles.Any(b => b.Id == a.Id)
            ).ToList();
            OpCount = OpCount + Traverse(manualList, (a, b) => Convert.ToInt32((a.IsChecked ?? false) ? (1 + b) : b));
            size = size + Traverse(manualList,
                (a, b) => ((a.IsChecked ?? false) ? a.Length : 0) + b);


            OpSize = (long)size;

            Action mAction = () =>
            {
                //清理本地list
                CurrentView = sorttmp(OpMapDiskFiles);
            };

            // The sorted view is rebuilt asynchronously on the UI thread; counts above are updated
            // at once on the calling thread.
            UIDispatcher.EnvokeOnUIThreadAsync(mAction);

            //删除按钮状态
            DiskDeleteAllCommandState();

            SetParentFolderState();
        }

        /// <summary>
        /// 父文件夹改变
        /// </summary>
        private void SetParentFolderState()
        {
            //需要反过来判断
            var reverseList = OpMapDiskFiles.Where(a => a.IsDirectory).OrderBy(a => a.ParentsReverse.Count)
                .Reverse()
                .ToList();
            // With only one directory there is no parent/child pair to reconcile.
            if (reverseList.Count == 1)
            {
                return;
            }

            //清除空选项
            reverseList.RemoveAll(a => !(a.IsChecked ?? false));

            //过滤掉子部分文件夹
            for (var index = 0; index < reverseList.Count; index++)
            {
                var reverseFile = reverseList[index];

                //遍历其所有孩子，所有文件存在则不取消
                //反向，如果测试文件夹下所有文件被选中，则选中文件夹，如果不是则取消文件夹
                var list = reverseFile.GetFilesFromLoopFolder();
                // A folder stays checked only if every non-directory file beneath it is checked;
                // one unchecked file unchecks the folder.
                if (list.Any(a => !a.IsDirectory && !(a.IsChecked ?? false)))
                {
                    reverseFile.IsChecked = false;
                    continue;
                }

                reverseFile.IsChecked = true;
            }
        }

        /// <summary>
        /// 当所选改变时调用
        /// </summary>
        public void UpdateOptionSize()
        {
            //选中文件个数
            OpCount = Traverse(OpMapDiskFiles?.ToList(),
                (a, b) => Convert.ToInt32((a.IsChecked ?? false) ? (1 + b) : b));
            var size = Traverse(OpMapDiskFiles?.ToList(),
                (a, b) => ((a.IsChecked ?? false) ? a.Length : 0) + b);


            //获取手动选择的文件信息
            var manualList = SystemBuilder.ManualChooseDir.Where(a =>
                OpMapDiskFiles.Any(b => b.Id == a.Id) &&
                !OpMapDiskFiles.Any(c => (c.IsChecked ?? false) && c.IsDirectory &&
                                         Directory.Exists(c.FullName) && c.ParentsReverse.Contains(a))
            ).ToList();

            // Here each checked manual dir adds exactly 1. The collection-changed handler instead
            // adds 1 to the running value.
            OpCount = OpCount + Traverse(manualList,
                          (a, b) => Convert.ToInt32((a.IsChecked ?? false) ? 1 : 0) + b);
            size = size + Traverse(manualList,
                       (a, b) => ((a.IsChecked ?? false) ? a.Length : 0) + b);

            OpSize = (long)size;
        }

        /// <summary>
        /// 删除上下文菜单点击，IDeleteOption
        /// </summary>
        /// <param name="obj"></param>
        private void OnDeleteOptionItem(object obj)
        {
            // The argument must be a string that parses to an index inside DeleteOptions; anything
            // else, including null, is ignored.
            if (obj == null ||
                ((string)obj).ToInt32() < 0 ||
                ((string)obj).ToInt32() >= DeleteOptions.Count)
            {
                return;
            }

            // The chosen option's delegate runs synchronously on the caller's thread.
            var act = DeleteOptions[((string)obj).ToInt32()].DeleteOption;
            act();
        }

        #endregion

        #region 选择磁盘

        /// <summary>
        /// UpdateProgress
        /// </summary>
        private void LoadDiskLevelItems()
        {
            LoadComputerFriendlyName();
            LoadDriveInfo();
        }

        /// <summary>
        /// LoadComputerFriendlyName 获取真的电脑型号
        /// </summary>
        private void LoadComputerFriendlyName()
        {
            var computerFriendlyItem = new DiskLevelItem
            {
                DiskTypeStatus = DiskTypeStatus.All,
                IsChecked = DiskType == DiskTypeStatus.All || DiskType == DiskTypeStatus.Null,
                Header = Lang.AllDisk,
                FontPath = "/ImagesPng;Component/Images/tongyongtubiao2.png",
                Width = 15,
                Height = 15
            };
            DiskLevelItems.Add(computerFriendlyItem);
        }

        /// <summary>
        /// LoadDriveInfo
        /// </summary>
        private void LoadDriveInfo()
        {
            // Only fixed, CD-ROM, removable and RAM drives pass the first filter. Optical,
            // not-ready, network and zero-size drives are then dropped one by one.
            var drives = DriveInfo.GetDrives().Where(RemoteDriveInfo).ToArray();
            for (var i = 0; i < drives.Length; i++)
            {
                //不是光卡，CDRor DVD
                if (!WindowsApi.IsNotOptodrive(drives[i].RootDirectory + drives[i].Name))
                {
                    continue;
                }

                //不可用
                if (!WindowsApi.IsDriveReady(drives[i].RootDirectory + drives[i].Name))
                {
                    continue;
                }

                //不是网盘
                if (IsNetworkDrive(drives[i]))
                {
                    continue;
                }

                //磁盘大小为0
                if (drives[i].TotalSize == 0)
                {
                    continue;
                }

                DriveInfo drive = drives[i];
                var driveItem = new DiskLevelItem
                {
                    Drive = drive,
                    DiskTypeStatus = DiskTypeStatus.Personal,
                    IsChecked = drive.Name == DiskType.ToString(),
                    Header = drive.Name,
                    FontPath = "/ImagesPng;Component/Images/hzi.png",
                    Width = 15,
                    Height = 15,
                };

                DiskLevelItems.Add(driveItem);
            }
        }

        /// <summary>
        /// 是否是远程盘
        /// 也可能是因为没有连接到网络上而不可用，也会对应为远程盘。
        /// </summary>
        /// <param name="driveInfo"></param>
        /// <returns></returns>
        private bool RemoteDriveInfo(DriveInfo driveInfo)
        {
            try
            {
                // Reading DriveType can throw for a drive that is unavailable; such a drive is
                // treated as not local and left out.
                return driveInfo.DriveType == DriveType.Fixed || DriveType.CDRom == driveInfo.DriveType ||
                       driveInfo.DriveType == DriveType.Removable || DriveType.Ram == driveInfo.DriveType;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region 清理函数

        #region 加载页面

        protected override void OnPageLoaded(object obj)
        {
            // The constructor already subscribes these handlers. Removing them before adding keeps
            // exactly one subscription however many times the page is loaded.
            Util.OnSelectChanged -= OnSelectChanged;
            Util.OnSizeUpdata -= OnSizeUpdata;
            Util.OnSelectChanged += OnSelectChanged;
            Util.OnSizeUpdata += OnSizeUpdata;

            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                IsUnLoaded = true;
                // The scan animation is shown again only if a scan or delete analysis was running
                // when the page came back.
                if (DiskScanStatus != DiskScanStatus.Analysising && DiskScanStatus != DiskScanStatus.DeleteAnalysising)
                {
                    return;
                }

                ScanViewFlashVisibility = Visibility.Visible;
                ScanViewAnimationFlashVisibility = Visibility.Visible;
            });
        }

        #endregion

        #region 取消

        /// <summary>
        /// 取消正在进行清理
        /// </summary>
        public async void OnOutCancelled()
        {
            DiskScanStatus = DiskScanStatus.Loading;
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Indeterminate);
            // Both the scan and delete tokens are cancelled before the UI reset is queued.
            CancellationDelScan.Cancel();
            _cancellationDel.Cancel();
            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                ScanViewFlashVisibility = Visibility.Visible;
                ScanView_Back_Visibility = Visibility.Collapsed;
                ScanViewAnimationFlashVisibility = Visibility.Visible;
                ScanView_Previous_Visibility = Visibility.Visible;
                OpView_State = OpViewState.Main;
                UIGridMain_Visibility = Visibility.Collapsed;
                UIGridTreeMap_Visibility = Visibility.Visible;
                TreeMapDiskFiles = new ObservableCollection<DiskFileSystemItem>();
                // The process-scan finish handler is detached before stopping, so a late finish
                // does not update this page.
                OpenFileStatisticsToken.OnProcessScanFinish -= OnProcessScanFinish;
                StopProcessScan();
            });
        }
        #endregion

        #region 扫描

        /// <summary>
        /// 开始磁盘扫描
        /// </summary>
        private void StartDiskScan()
        {
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Indeterminate);
            DiskScanStatus = DiskScanStatus.Analysising;

            //加载定向文件夹
            DiskFileSystemPoolWindowStart();

            // A fixed 25 marks that the folder pool has started, before preview data and
            // background indexing load.
            Progress = 25;

            //加载快速预览基数据库
            LoadPreViewQuick();

            //异步构建文件目录ThreadBackground(和文件db)
            ThreadBackgroundDB();

            // Delete-all stays disabled while the scan runs.
            DiskDeleteAllCommandIsEnabled = false;

            //加载系统目录
            StartSystemFileScan();
        }

        /// <summary>
        /// 加载系统文件扫描
        /// </summary>
        private void StartSystemFileScan()
        {
            //执行清除的线程列表
            var taskActionList =
                new ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>>();

            Task systemTaskActionList = null;
            if (!Settings.Default.DiskIsDirSelect)
            {
                systemTaskActionList = Task.Factory.StartNew(
                    delegate
                    {
                        try
                        {
                            var ignoreDir = Settings.Default.DiskIgnoreDir.OfType<string>().ToHashSet();
                            // The move-to folder is always ignored, so files moved there by an
                            // earlier clean are not found again as candidates.
                            ignoreDir.Add(Settings.Default.CleanMoveToPath);
                            var lsp = UAdjustIgnoreDir(ignoreDir);

                            //加载DirRoot，所有磁盘 DiskFileSystemItem
                            taskActionList = RefreshTask(lsp);
                        }
                        catch (Exception e)
                        {
                            LogHitHelper.Instance.Error(e.Message + e.StackTrace);
                        }

                        // A directory whose SubMemorySize is still 0 but whose Length is not a
                        // zero directory has not been sized yet, so FastCountFile runs once over
                        // the whole set before the totals are built.
                        if (taskActionList.SelectMany(a => a.Value.Select(b => new { a.Key, b.SubMemorySize, b.Length }))
                            .Any(a => a.SubMemorySize == 0 && a.Length.IsNotNoZeroDirectory()))
                        {
                            var disManager = new DiskFileSystemPoolUnSequenceManager(taskActionList);
                            disManager.FastCountFile();
                        }

                        //统计总数
                        InitFileDic(taskActionList);
                        // haveFinished marks that StopProcessScan has already been requested. It
                        // is set inside StopLock together with the call, so the competing
                        // completion paths share one gate.
                        if (!haveFinished)
                        {
                            lock (StopLock)
                            {
                                haveFinished = true;
                                StopProcessScan();
                            }
                        }
                    },
                    CancellationDel.Token, TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
            }
            else
            {
                //数据库
                DefinedFileSystemItem = new DiskFileSystemItem { Childes = new List<DiskFileSystemItem>() };
                SetTotalSize = DefinedFileSystemItem.SetTotalSize;

                //自定义文件集合建立
                LoadFolderList = new ObservableCollection<DiskFileSystemItem>();

                var projectFiles = Settings.Default.DiskSelectedDirs.OfType<string>().Where(a => a.IsNotNullOrEmpty())
                    .ToList();

                //单线程添加
                systemTaskActionList = StartTask(projectFiles);
                if (systemTaskActionList != null)
                {
                    // This continuation runs on the captured UI synchronization context, so the
                    // ignore list is read and the follow-up task is queued from the UI thread.
                    systemTaskActionList.ContinueWith(
                        delegate
                        {
                            // This is chained to the same task as the outer continuation, so the
                            // task has already completed here. It queues the stop step right away
                            // and does not wait for the DirRoot work started below.
                            systemTaskActionList.ContinueWith(delegate
                            {
                                if (!haveFinished)
                                {
                                    lock (StopLock)
                                    {
                                        haveFinished = true;

                                        StopProcessScan();
                                    }
                                }
                            });

                            // Unlike the all-drives branch, entries are trimmed here before they
                            // enter the ignore set.
                            var ignoreDir = Settings.Default.DiskIgnoreDir.OfType<string>().Select(a => a.Trim())
                                .ToHashSet();
                            ignoreDir.Add(Settings.Default.CleanMoveToPath);
                            var lsp = UAdjustIgnoreDir(ignoreDir);

                            //加载DirRoot，提取重复文件夹 DiskFileSystemItem
                            var cancellationToken = CancellationDel.Token;

                            // DirRoot and the counting pass run as a long-running task under
                            // CancellationDel's token, so cancelling before it starts keeps it
                            // from running.
                            Task.Factory.StartNew(
                                delegate
                                {
                                    var actionList = DirRoot(lsp, true);
                                    if (actionList.SelectMany(a =>
                                        a.Value.Select(b => new { a.Key, b.SubMemorySize, b.Length }))
                                        .Any(a => a.SubMemorySize == 0 && a.Length.IsNotNoZeroDirectory()))
                                    {
                                        var disManager = new DiskFileSystemPoolUnSequenceManager(actionList);
                                        disManager.FastCountFile();
                                    }

                                    //统计总数
                                    InitFileDic(actionList);
                                },
                                cancellationToken, TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
                        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    if (!haveFinished)
                    {
                        lock (StopLock)
                        {
                            haveFinished = true;

                            StopProcessScan();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 停止扫描,执行扫描/消除都是独立线程
        /// </summary>
        private void StopProcessScan()
        {
            //退出全局
            var mThread = new Thread(delegate ()
            {
                try
                {
                    //等待队列已完成
                    SystemreItemChanneling.CompleteAdding();

                    //退出文件监控
                    DiskFileSystemPoolWindowStop();

                    UIDispatcher.EnvokeOnUIThreadAsync(delegate
                    {
                        UiProgressBarControl.Value = 100;
                        TaskbarManager.Instance.SetProgressValue(100, 100);

                        ScanViewAnimationFlashVisibility = Visibility.Collapsed;
                        ScanViewTextVisibility = Visibility.Visible;
                        ScanViewFlashVisibility = Visibility.Collapsed;
                        // The back button appears only while the main grid is hidden and at least
                        // one file was found.
                        if (UIGridMain_Visibility == Visibility.Collapsed)
                        {
                            if (FileBuilder.AllFiles.Count > 0)
                            {
                                ScanView_Back_Visibility = Visibility.Visible;
                            }
                            else
                            {
                                ScanView_Back_Visibility = Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            ScanView_Back_Visibility = Visibility.Collapsed;
                        }
                        // Main stays Main; every other state becomes Secondary.
                        OpView_State = OpView_State == OpViewState.Main
                            ? OpViewState.Main
                            : OpViewState.Secondary;
                    });
                }
                catch (Exception e)
                {
                    LogHitHelper.Instance.Error($@"磁盘清理扫描执行线程停止失败！", e);
                }
            }) { };

            mThread.Start();
        }

        #endregion

        #endregion

        #region 状态更改

        #region 一键选中状态

        /// <summary>
        /// 一键选中状态
        /// </summary>
        private void DiskDeleteAllCommandState()
        {
            ////一键选中
            var fileLists = (from item in OpMapDiskFiles
                             where !item.IsDirectory && (item.IsChecked ?? false)
                             select item);

            var dirList = from item in OpMapDiskFiles
                          where item.ChildFiles.Any() && (item.IsChecked ?? false)
                          select item;

            //包含手动选择的文件夹
            var manualList = SystemBuilder.ManualChooseDir.Where(a =>
                OpMapDiskFiles.Any(b => b.Id == a.Id)
                );

            var res = fileLists.Count();
            var resDir = dirList.Count();
            var resSave = manualList.Count();

            // Delete-all is enabled when there is at least one checked file, checked folder with
            // children, or listed manual directory.
            DiskDeleteAllCommandIsEnabled = !((res == 0) && (resDir == 0) && (resSave == 0));
        }

        #endregion

        #endregion

        private long _removeNum;
        public ulong _removeSize;
        public string _removeSizeStr;

        public long RemoveNum
        {
            get { return _removeNum; }
            set { _removeNum = value; }
        }

        public ulong RemoveSize
        {
            get { return _removeSize; }
            set { _removeSize = value; }
        }

        public string RemoveSizeStr
        {
            get { return _removeSizeStr; }
            set { _removeSizeStr = value; }
        }

        private FileMoveToRecycleBin<DiskFileSystemItem> RemoveRecycle { get; } = new FileMoveToRecycleBin<DiskFileSystemItem>();
        private FileMoveDire<DiskFileSystemItem> RemoveDic { get; } = new FileMoveDire<DiskFileSystemItem>();
        private FileDelete<DiskFileSystemItem> RemoveDelete { get; } = new FileDelete<DiskFileSystemItem>();

        /// <summary>
        /// 删除文件夹，不用检测文件是否在使用，快速删除dir.......
        /// </summary>
        /// <param name="file"></param>
        /// <param name="count"></param>
        public async Task RemoveDirectoryOption(DiskFileSystemItem file, int count)
        {
            // The clean mode is captured before the background work, so changing the combo box
            // mid-operation does not change how this item is removed.
            var cleanType = CleanType;

            await Task.Run(async delegate
            {
                SaveTreeMapItem(file);
                try
                {
                    // Any playing video inside the folder is stopped first so the player releases
                    // its handle before the folder is moved or deleted.
                    var files = file.GetFilesFromLoopFolder().Where(a => !a.IsDirectory).ToList();
                    //释放文件的锁
                    if (VideoViewer != null && VideoViewer.IsPlaying())
                    {
                        var videoFile =
                            files.FirstOrDefault(a => a.FullName == VideoViewer.ONowPlayingItem.sDirOrFullFileName);
                        if (videoFile != null)
                        {
                            await UIDispatcher.EnvokeOnUIThreadAsync(delegate { VideoViewer?.Stop(); });
                        }
                    }

                    //清除文件在FileBuilder.AllFiles集合中的个数
                    FileBuilder.RemoveSizeCount(files);

                    switch (cleanType)
                    {
                        case CleanType.MoveTo:
                            RemoveDic.Clean(file);
                            break;

                        case CleanType.RecycleFile:
                            RemoveRecycle.Clean(file);
                            break;

                        case CleanType.FastDel:
                            RemoveDelete.Clean(file);
                            break;
                    }

                    //统计文件s大小
                    RemoveNum = count + RemoveNum;
                    // Example: a folder with SubMemorySize 300 after 1,000 already removed makes
                    // RemoveSize 1,300; RemoveNum grows by count, not by the folder's file total.
                    RemoveSize = (ulong)file.SubMemorySize + RemoveSize;
                    RemoveSizeStr =
                        string.Format(Lang.StatisticsFormat, RemoveNum, Util.GetFileSizeString(RemoveSize));

                    InCallBackDiskFile(file);
                }
                catch (Exception e)
                {
                    string stack = $@"{e.Message}{Environment.NewLine}{e.StackTrace}";
                    try
                    {
                        BugSplatApi.getInstance().postError(stack, string.Empty, string.Empty, Version);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    LogHitHelper.Instance.Error($@"执行清理，遍历出现未处理异常！", e);
                }

                // This runs whether or not the clean threw, so item bookkeeping is always updated.
                RemoveSizeOrDeleteItemLock(file);
            });

            // Only the current SelectedFile is removed here, which may not be the folder passed
            // in.
            await UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                //执行右键删除
                if (SelectedFile == null)
                {
                    return;
                }

                //清理需要修改选中文件的值
                OpMapDiskFiles.Remove(SelectedFile);
            });

            ActionClearShowProgress(file, true);
        }

        /// <summary>
        /// 删除文件,不用检测文件是否在使用，快速删除........
        /// </summary>
        /// <param name="file"></param>
        /// <param name="count"></param>
        /// <param name="isIntoDir"></param>
        /// <returns></returns>
        public async Task RemoveFileOption(DiskFileSystemItem file, int count,
            bool isIntoDir = false)
        {
            var cleanType = CleanType;

            var task = Task.Run(async delegate
            {
                SaveTreeMapItem(file);
                try
                {
                    //释放文件的锁
                    if (VideoViewer != null && VideoViewer.IsPlaying())
                    {
                        var videoFile =
                            file.ChildFiles.FirstOrDefault(a => a.FullName == VideoViewer.ONowPlayingItem.sDirOrFullFileName);
                        if (videoFile != null)
                        {
                            await UIDispatcher.EnvokeOnUIThreadAsync(delegate { VideoViewer?.Stop(); });
                        }
                    }

                    //从FileBuilder.AllFiles中清除文件
                    FileBuilder.RemoveSizeCount(new List<DiskFileSystemItem>() { file });

                    //清理文件
                    switch (cleanType)
                    {
                        //剪切
                        case CleanType.MoveTo:
                            RemoveDic.Clean(file);
                            break;
                        //回收站
                        case CleanType.RecycleFile:
                            RemoveRecycle.Clean(file);
                            break;
                        //强制删除
                        case CleanType.FastDel:
                            RemoveDelete.Clean(file);
                            break;
                    }

                    //统计文件s大小
                    RemoveNum = count + RemoveNum;
                    RemoveSize = (ulong)file.SubMemorySize + RemoveSize;
                    RemoveSizeStr =
                        string.Format(Lang.StatisticsFormat, RemoveNum, Util.GetFileSizeString(RemoveSize));

                    InCallBackDiskFile(file);
                }
                catch (Exception e)
                {
                    var stack = $@"{e.Message}{Environment.NewLine}{e.StackTrace}";
                    try
                    {
                        BugSplatApi.getInstance().postError(stack, string.Empty, string.Empty, Version);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    LogHitHelper.Instance.Error($@"执行清理，遍历出现未处理异常！", e);
                }

                RemoveSizeOrDeleteItemLock(file);
            });

            await UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                // The selection is re-pointed at the list entry with the same Id as the removed
                // file; if none exists, the previous selection is kept.
                SelectedFile = OpMapDiskFiles.FirstOrDefault(a => a.Id == file.Id) ?? SelectedFile;
                //执行右键删除
                if (SelectedFile == null)
                {
                    return;
                }

                //清理需要修改选中文件的值
                OpMapDiskFiles.Remove(SelectedFile);
            });

            //计算打开文件夹的进度条
            ActionClearShowProgress(file, !isIntoDir);
        }

        private DiskFileSystemItem CleanTask { get; set; }

        /// <summary>
        /// 开始清理文件
        /// </summary>
        private async void Action_Clear()
        {
            try
            {
                //计算磁盘大小
                SetProcessSizeOrFileCount(CleanTask);

                var cleanType = CleanType;
                booleanUseLockedByMonitor.TransitionState.BooleanValue = true;
                var t = booleanUseLockedByMonitor.GetFileLockProcessTokenAsync(CleanTask.GetFilesFromLoopFolder());
                bool? isUseLockedByMonitor = false;
                // The lock check races the cancellation token. Its result is used only if it
                // finished first; otherwise the file is treated as not locked.
                await Task.WhenAny(CancellationDel.Token.BToTask(), t.BToTask());
                if (t.IsCompleted)
                {
                    isUseLockedByMonitor = await t;
                }

                booleanUseLockedByMonitor.TransitionState.BooleanValue = false;

                SaveTreeMapItem(CleanTask);

                //文件还被打开占用时.
                if (isUseLockedByMonitor ?? false)
                {
                    // For a locked file in move-to mode with lock handling on, the owning
                    // processes are killed via Handle64.exe next to the executable. If that fails,
                    // a hold-and-rename is tried, and only if both fail is the item dropped from
                    // the list with an error.
                    if (Settings.Default.IsUseLockException &&
                        cleanType == CleanType.MoveTo)
                    {
                        var runtimeAssembly = Assembly.GetExecutingAssembly().Location;
                        var fileDir = Path.GetDirectoryName(runtimeAssembly);
                        var exeFile = CleanTask.FullName;
                        if (DuplicateFileApi.Process.KillProcessUsingFiles(
                            Path.Combine(fileDir ?? string.Empty, @"Handle64.exe"), new[] { exeFile }))
                        {
                            RemoveDic.Clean(CleanTask);
                        }
                        else
                        {
                            if (DuplicateFileApi.Process.HoldFileToDelete(CleanTask.FullName, out string newFileName))
                            {
                                RemoveDic.Clean(CleanTask);
                            }
                            else
                            {
                                Procedure.Show(Lang.CantTouchThisProgramBecauseItIsInUse,
                                    Lang.IntelligentlyCleanTheFile, MessageBoxButton.OK, MessageBoxImage.Error);

                                //执行解锁失败，刷新界面
                                await UIDispatcher.EnvokeOnUIThreadAsync(delegate
                                {
                                    OpMapDiskFiles.Remove(CleanTask);
                                });

                                return;
                            }
                        }
                    }
                    else
                    {
                        // In other modes the user must confirm; OK forces a fast delete, and
                        // Cancel drops the item without touching the file.
                        if (MessageBoxResult.OK != Procedure.Show(CleanTask.FullName + Environment.NewLine +
                            Lang.SelectedFileIsCurrentlyInUseAndCannotBeDeletedDoYouWantToForceDeleteTheOperation,
                            Lang.IntelligentlyCleanTheFile, MessageBoxButton.OKCancel, MessageBoxImage.Information))
                        {
                            //执行解锁失败，刷新界面
                            await UIDispatcher.EnvokeOnUIThreadAsync(delegate
                            {
                                OpMapDiskFiles.Remove(CleanTask);
                            });

                            return;
                        }

                        cleanType = CleanType.FastDel;
                    }
                }

                //执行文件操作
                switch (cleanType)
                {
                    case CleanType.MoveTo:
                        RemoveDic.Clean(CleanTask);
                        break;
                    case CleanType.RecycleFile:
                        RemoveRecycle.Clean(CleanTask);
                        break;
                    case CleanType.FastDel:
                        RemoveDelete.Clean(CleanTask);
                        break;
                }

                InCallBackDiskFile(CleanTask);
            }
            catch (Exception e)
            {
                var stack = $@"{e.Message}{Environment.NewLine}{e.StackTrace}";
                try
                {
                    BugSplatApi.getInstance().postError(stack, string.Empty, string.Empty, Version);
                }
                catch (Exception)
                {
                    // ignored
                }

                LogHitHelper.Instance.Error($@"执行清理，出现未处理异常！", e);
            }

            //加锁确保元数据准确
            RemoveSizeOrDeleteItemLock(CleanTask);

            //执行右键删除
            await UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                //清理需要修改选中文件的值
                OpMapDiskFiles.Remove(CleanTask);
            });

            //清除进度条
            ActionClearShowProgress(CleanTask);
        }

        /// <summary>
        /// 清理文件
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        private CleanResult Clean(DiskFileSystemItem fileInfo)
        {
            //清除文件
            switch (CleanType)
            {
                case CleanType.MoveTo:
                    // Comparing with true treats a false or null result from the cleaner as
                    // Failed.
                    return RemoveDic.Clean(fileInfo) == true
                        ? CleanResult.OK
                        : CleanResult.Failed;
                case CleanType.RecycleFile:
                    return RemoveRecycle.Clean(fileInfo) == true ? CleanResult.OK : CleanResult.Failed;
                case CleanType.FastDel:
                    return RemoveDelete.Clean(fileInfo) == true ? CleanResult.OK : CleanResult.Failed;
                default:
                    return CleanResult.Failed;
            }
        }

        #region 慢写入

        /// <summary>
        /// 清除大文件
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <param name="remove"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private void RemoveBigFile(DiskFileSystemItem fileInfo, long remove, int index)
        {
            var cleanType = CleanType;
            var removeCount = 0;
            var remove_Size = 0.ToUlong();
            switch (cleanType)
            {
                case CleanType.MoveTo:
                    RemoveDic.Clean(fileInfo);
                    break;

                case CleanType.RecycleFile:
                    RemoveRecycle.Clean(fileInfo);
                    break;

                case CleanType.FastDel:
                    RemoveDelete.Clean(fileInfo);
                    break;
            }

            //统计文件大小
            while (remove_Size != (ulong)fileInfo.SubMemorySize)
            {
                remove += (long)fileInfo.SubMemorySize;
                OpCount += fileInfo.ChildFiles.Count;
                OpSize = OpSize + (long)fileInfo.SubMemorySize;

                remove_Size = (ulong)fileInfo.SubMemorySize + remove_Size;

                removeCount = fileInfo.ChildFiles.Count + removeCount;
                ActionClearBigFileShowProgress(removeCount, index);

                RemoveSizeOrDeleteItemLock(fileInfo);
            }

            // Totals are added after the loop even when the loop did not run.
            RemoveNum = fileInfo.ChildFiles.Count + RemoveNum;
            RemoveSize = (ulong)fileInfo.SubMemorySize + RemoveSize;
            RemoveSizeStr =
                string.Format(Lang.StatisticsFormat, RemoveNum,
                    Util.GetFileSizeString(RemoveSize));
        }

        #endregion

        #region Utility Action

        private void UpdateTotalRemoveCount(DiskFileSystemItem fileInfo)
        {
            OpCount += fileInfo.ChildFiles.Count;
            OpSize += (long)fileInfo.SubMemorySize;
        }

        /// <summary>
        /// A null list returns -1 rather than 0, so callers can tell no list from an empty one.
        /// Otherwise the result is the sum of each item's ChildFiles count.
        /// </summary>
        private int Traverse(System.Collections.ObjectModel.ObservableCollection<DiskFileSystemItem> list)
        {
            if (list == null)
            {
                return -1;
            }

            var sum = 0;
            list.Select(a => a.ChildFiles).ToList().ForEach(a => { sum = sum + a.Count; });
            return sum;
        }


        /// <summary>
        /// 是否为网盘
        /// </summary>
        /// <param name="drive"></param>
        /// <returns></returns>
        private bool IsNetworkDrive(DriveInfo drive)
        {
            try
            {
                // A "normal" drive is type "Fixed"
                if ((drive.DriveType == DriveType.Fixed) | (drive.DriveType == DriveType.CDRom))
                {
                    return false; // the root is a single hard drive (don't check for mapping)
                }
                // UNC drives are always type "Network"
                if (!(drive.RootDirectory.Name.StartsWith("\\\\")) & (drive.DriveType == DriveType.Network))
                {
                    return false; // the drive is "locally attached" (ie mapped to a legit drive letter)
                }

                return true;
            }
            catch (Exception err)
            {
                LogHitHelper.Instance.Error(err.Message + err.Source + err.StackTrace);
            }

            return false;
        }

        #endregion

        #region 事件整理

        #region 右键命令

        /// <summary>
        /// InOpMapFileSelected
        /// </summary>
        /// <param name="file"></param>
        private void DiskFileOpSelected(DiskFileSystemItem file)
        {
            if (file == null)
            {
                return;
            }

            var listFiles = CurrentView.Cast<DiskFileSystemItem>();
            var hasList = listFiles.Where(a => !a.IsDirectory && (a.IsChecked ?? false)).ToList();
            var noList = listFiles.Except(hasList).ToList();
            foreach (var o in hasList)
            {
                o.IsChecked = false;
            }

            //取消上次
            foreach (var o in noList)
            {
                if (string.IsNullOrWhiteSpace(o.FullName))
                {
                    continue;
                }

                //执行打开文件
                StartExplorer(file);
            }
        }

        /// <summary>
        /// InOpMapFileSelectedPath
        /// </summary>
        /// <param name="file"></param>
        private void DiskFileOpSelectedPath(DiskFileSystemItem file)
        {
            if (file == null)
            {
                return;
            }

            var listFiles = CurrentView.Cast<DiskFileSystemItem>();
            var noList = listFiles.ToList();

            //取消上次
            foreach (var o in noList)
            {
                if (string.IsNullOrWhiteSpace(o.FullName))
                {
                    continue;
                }

                if (o.ParentFolder != null && o.IsChecked.IsNotTrue())
                {
                    o.ParentFolder.IsChecked = false;
                }

                if (string.IsNullOrWhiteSpace(o.FullName))
                {
                    continue;
                }

                //执行打开文件
                StartExplorer(file);
            }
        }

        /// <summary>
        /// 静态方式启动，直连Process执行
        /// </summary>
        /// <param name="file"></param>
        private void StartExplorer(DiskFileSystemItem file)
        {
            //文件替换/符号为"\"
            var path = Path.GetDirectoryName(file.FullName).Replace("/", "\\");
            if (file.IsDirectory)
            {
                // explorer.exe /select opens the containing folder with the item highlighted; a
                // directory's path is rebuilt from its parent and short name.
                Process.Start(@"explorer.exe", "/select,\"" + (path + "\\" + file.NameShort) + "\"");
                return;
            }

            Process.Start(@"explorer.exe", "/select,\"" + file.FullName + "\"");
        }

        #endregion

        #region 复选框变更

        /// <summary>
        /// 忽略复选框被修改
        /// </summary>
        /// <param name="obj"></param>
        private void OnIgnoreChanged(object obj)
        {
            //更新下拉框内容,更改云配置
            var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
            var type = presentationFramework?.GetType("TS.UI.GridManager");

            // The GridManager type is looked up by reflection in PresentationFramework; if it is
            // not found or the sender is not a CheckBox, nothing is changed.
            if (!(obj is CheckBox checkBox) || type == null)
            {
                return;
            }

            //状态
            var changeState = checkBox.IsChecked;

            if (!(checkBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }
            // Change notification is raised for the setting before the reflected call so bindings
            // refresh even if that call fails.
            RaisePropertyChanged(() => Settings.Default.ThumbTipsIsOpen);
            switch (changeState)
            {
                case true:
                    //反射快速预览
                    try
                    {
                        if (!vm.TheInformationStatisticsIsEnabled && vm.TheFastViewIsEnabled)
                        {
                            //提示
                            Procedure.Show(
                                Lang.ManagerLowFrequencySoftwaresWillBeDoubledRapidProceViewingHasAlreadyBeenOpened,
                                Lang.Warn, MessageBoxButton.OK, MessageBoxImage.Information);
                        }

                        var cobFastViewEvent =
                            type.InvokeMember("ChangeStatistics",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.TheInformationStatisticsIsEnabled });
                    }
                    catch (Exception exception)
                    {
                        LogHitHelper.Instance.Error(Lang.ReflectionViewStatisticsFailed, null, exception);
                    }

                    break;
                case false:
                    //反射快速预览
                    try
                    {
                        var cobFastViewEvent =
                            type.InvokeMember("ChangeStatistics",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.TheInformationStatisticsIsEnabled });
                    }
                    catch (Exception exception)
                    {
                        LogHitHelper.Instance.Error(Lang.ReflectionViewStatisticsFailed, null, exception);
                    }

                    break;
            }
        }

        /// <summary>
        /// 打开文件被修改
        /// </summary>
        /// <param name="obj"></param>
        private void OnOpenChanged(object obj)
        {
            //更改
            Settings.Default.CleanIsExplore = !Settings.Default.CleanIsExplore;

            var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
            var type = presentationFramework?.GetType("TS.UI.GridManager");

            if (!(obj is Control checkBox) || type == null)
            {
                return;
            }

            if (!(checkBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }

            switch (vm.ExploreIsChecked)
            {
                case true:
                    //反射快速预览
                    try
                    {
                        var cobFastViewEvent =
                            type.InvokeMember("ChangeExploreChanged",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.ExploreIsChecked });
                    }
                    catch (Exception e)
                    {
                        LogHitHelper.Instance.Error(Lang.ReflectionViewStatisticsFailed, null, e);
                    }

                    break;
                case false:
                    //反射快速预览
                    try
                    {
                        var cobFastViewEvent =
                           type.InvokeMember("ChangeExploreChanged",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.ExploreIsChecked });
                    }
                    catch (Exception e)
                    {
                        LogHitHelper.Instance.Error(Lang.ReflectionViewStatisticsFailed, null, e);
                    }

                    break;
            }
        }

        /// <summary>
        /// 快速预览打开关闭
        /// </summary>
        /// <param name="obj"></param>
        private void OnPreviewChanged(object obj)
        {
            //更改
            Settings.Default.DiskIsPreviewOpen = !Settings.Default.DiskIsPreviewOpen;

            //UI线程下获取
            var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
            var type = presentationFramework?.GetType("TS.UI.GridManager");

            if (!(obj is Control textBox) || type == null)
            {
                return;
            }

            if (!(textBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }

            switch (Settings.Default.DiskIsPreviewOpen)
            {
                case true:
                    //反射快速预览
                    try
                    {
                        if (!vm.TheInformationStatisticsIsEnabled && vm.TheFastViewIsEnabled)
                        {
                            //提示
                            Procedure.Show(
                                Lang.ManagerLowFrequencySoftwaresWillBeDoubledRapidProceViewingHasAlreadyBeenOpened,
                                Lang.Warn, MessageBoxButton.OK, MessageBoxImage.Information);
                        }

                        var cobFastViewEvent =
                            type.InvokeMember("ChangeFastViewChanged",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.TheFastViewIsEnabled });

                        RaisePropertyChanged(() => Settings.Default.DiskIsPreviewOpen);
                    }
                    catch (Exception e)
                    {
                        LogHitHelper.Instance.Error(Lang.ReflectionViewStatisticsFailed, null, e);
                    }

                    break;
                // Turning preview off calls ChangeStatistics, not ChangeFastViewChanged.
                case false:
                    //反射快速预览
                    try
                    {
                        var cobFastViewEvent =
                            type.InvokeMember("ChangeStatistics",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.TheInformationStatisticsIsEnabled });
                    }
                    catch (Exception e)
                    {
                        LogHitHelper.Instance.Error(Lang.ReflectionViewStatisticsFailed, null, e);
                    }

                    break;
            }
        }

        /// <summary>
        /// 快速预览快捷键更改
        /// </summary>
        /// <param name="obj"></param>
        private void OnShortcutPreviewChanged(object obj)
        {
            if (!(obj is Control textBox) ||
                !(textBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }

            //统计快捷键
            try
            {
                //UI线程下获取
                var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
                var type = presentationFramework?.GetType("TS.UI.GridManager");

                //反射执行统计
                var cobST = type.InvokeMember("ChangeRapidProceViewingHotKey",
                    BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                    null, null, new object[] { vm, Settings.Default.DiskPreviewHotKey }, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                LogHitHelper.Instance.Info("磁盘清理：" + Lang.FastViewPageCommandTypeChangeChangeChanged);
                // ignored
            }
        }

        /// <summary>
        /// CleanTypeCB_Changed
        /// </summary>
        /// <param name="p"></param>
        private void OnCleanTypeCBIndexChange(string p)
        {
            if (string.IsNullOrWhiteSpace(p))
            {
                return;
            }

            //是否为64位系统
            var number = CleanTypeUnit > 1 ? (int)CleanType.RecycleFile : CleanTypeUnit;
            // On 64-bit only the setting is written; the 32-bit branch also updates CleanType,
            // whose setter writes the same setting again.
            if (IntPtr.Size == 8)
            {
                Settings.Default.DiskCleanTypeX64 = number;
            }
            else
            {
                Settings.Default.DiskCleanType = number;
                //更新清除类型
                CleanType = (CleanType)number;
            }
        }
        #endregion

        #region 取消事件

        /// <summary>
        /// 回退扫描
        /// </summary>
        private void OnCallBackClick()
        {
            //判断是否没有head则还原
            if (FileBuilder.AllFiles.All(a => a.NameShort != @"此电脑"))
            {
                UIGridMain_Visibility = Visibility.Collapsed;
                UIGridTreeMap_Visibility = Visibility.Visible;
                ScanView_Back_Visibility = Visibility.Collapsed;

                //清空移除
                UIProgressBar_Visibility = Visibility.Collapsed;
                AnimateHelper.AlphaShow(ScanViewAnimationFlashOpacity, 0);
                ScanViewAnimationTextVisibility = Visibility.Collapsed;
                ScanViewTextVisibility = Visibility.Visible;

                UIFileOpCount_Visibility = Visibility.Collapsed;
                DiskDeleteAllCommand_Visibility = Visibility.Collapsed;
                OpView_State = OpViewState.Main;
                return;
            }

            //返回上一层
            SetTreeMapFile(OpMapDiskFiles);

            //关闭视频播放器
            if (VideoViewer != null)
            {
                UIDispatcher.EnvokeOnUIThreadAsync(delegate { VideoViewer?.Stop(); });
            }
        }

        /// <summary>
        /// 判断是否删除
        /// </summary>
        /// <returns></returns>
        private bool InIsCallBack()
        {
            //判断模式
            switch (CleanType)
            {
                case CleanType.MoveTo:
                    // Move-to counts as available when some drive letter matches the first
                    // character of CleanMoveToPath, ignoring case. Recycle and fast delete always
                    // pass.
                    return DriveInfo.GetDrives().Any(
                        aDrive => CleanType == CleanType.MoveTo &&
                                  string.Equals(aDrive.Name[0].ToString(),
                                      Settings.Default.CleanMoveToPath[0].ToString(),
                                      StringComparison.CurrentCultureIgnoreCase));
                case CleanType.RecycleFile:
                case CleanType.FastDel:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region shellfileview

        /// <summary>
        /// 文件夹修改
        /// </summary>
        /// <param name="obj">需要返回ComboxBox选中Item 和 是否Item改变的Bool值的集合</param>
        private async void OnFolderPathChanged(object obj) { await DiskOpMapFolderPathChangedFromDialog(obj); }


        /// <summary>
        /// 重复文件集夹修改
        /// </summary>
        /// <param name="obj"></param>
        private void OnDoublePathChanged(object obj) { DiskOpMapDoubleFolderPathChanged(obj); }

        /// <summary>
        /// 过滤ComboBox Team选项发生改变
        /// </summary>
        /// <param name="p"></param>
        private void OnOptionChanged(object p)
        {
            if (!(p is Dictionary<object, object> para))
            {
                return;
            }

            if (para.TryGetValue(SelectedTextIndex, out object changedValue) == false)
            {
                return;
            }

            var changed = changedValue as bool?;

            ComboBoxIndex = (int)ComboBoxType.Badge;

            ((DiskLevelItem)para[ComboBoxTextKey])?.OparetionFilter(changed ?? false, CurrentView.SourceCollection);
        }

        /// <summary>
        /// TreeMap过滤ComboBox Team选项发生改变
        /// </summary>
        /// <param name="p"></param>
        private void OnTreeMapOptionChanged(object p)
        {
            if (!(p is Dictionary<object, object> para))
            {
                return;
            }

            if (para.TryGetValue(SelectedTextIndex, out object changedValue) == false)
            {
                return;
            }

            var changed = changedValue as bool?;
            ComboBoxIndex = (int)ComboBoxType.Badge;
            ((DiskLevelItem)para[ComboBoxTextKey])?.TreeMapOparetionFilter(changed ?? false, CurrentView.SourceCollection);
        }

        #endregion

        #region 点击文件大小

        /// <summary>
        /// 点击文件大小
        /// </summary>
        /// <param name="obj"></param>
        private void OnFileClick(DiskFileSystemItem obj)
        {
            if (obj == null)
            {
                return;
            }

            //设置显示文件夹
            SetTreeMapFile(obj);
        }

        #endregion

        #region 点击带搜索框文件文件夹

        /// <summary>
        /// 点击带搜索框或文件夹按钮
        /// </summary>
        private void OnOpenDialogClickCommand()
        {
            var folderDialog = new System.Windows.Forms.FolderBrowserDialog
            {
                //获取选定的路径
                SelectedPath = Settings.Default.CleanSelectPath,
                Description = $"{Lang.PleaseSelectALocationToBackUpYourFiles}\r\n{Lang.DragToSidebarCanBeSelected}",

                ShowNewFolderButton = true
            };

            if (folderDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(folderDialog.SelectedPath))
            {
                return;
            }
        }
        #endregion

        #region 拖动

        /// <summary>
        /// 拖进Tab文件中
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private void BgraSort_DropStickFileEnter(object obj, DragDropEventArgs e)
        {
            //获取结果集：拖动的文件 直接添加忽略文件夹
            var data = e.Data as DataObject;
            if (!(data?.GetData(DataFormats.FileDrop) is string[] str))
            {
                return;
            }

            //提示
            ConflictHint(str.ToList());
        }

        /// <summary>
        /// 按钮点击点击,store
        /// </summary>
        private void CheckStore() { ComboBoxIndex = (int)ComboBoxType.Badge; }

        /// <summary>
        /// 按钮点击T点击,right 透明区域点击
        /// </summary>
        private void CheckHomeRight()
        {
            //确认状态
            var currentFile = CurrentView.OfType<DiskFileSystemItem>();
            var noDirView = currentFile.Where(a => !a.IsDirectory);
            var ct1 = noDirView.Count(a => a.IsChecked == null);
            var haveCheckView = noDirView.Count(a => a.IsChecked ?? false);
            var currentCheck = haveCheckView + ct1;

            var viewCount = noDirView.Count();

            // Indeterminate (null) files count as checked. Example: 3 files, 2 checked and 1 null
            // gives 3 of 3, so Badge; an empty view gives All.
            Settings.Default.IgnoreColsedImage = currentCheck != 0 && currentCheck == viewCount ? (int)ComboBoxType.Badge : (int)ComboBoxType.All;

            //切换图片
            RaisePropertyChanged(() => Settings.Default.IgnoreColsedImage);

            ComboBoxIndex = Settings.Default.IgnoreColsedImage == (int)ComboBoxType.Badge
                ? (int)ComboBoxType.Badge
                : (int)ComboBoxType.All;
        }

        /// <summary>
        /// 结束转场动画，高光模糊
        /// </summary>
        private void HighLightEndAnimation()
        {
            if (ClipStateMaskOpacity == 1.0)
            {
                return;
            }

            ClipStateMaskOpacity = 1.0;
        }

        #endregion

        #region 删除

        /// <summary>
        /// 一键清除
        /// </summary>
        public async void OnAllDelete()
        {
            await Task.Run(async delegate
            {
                //将xml数据载入，确保赋删除值存在
                if (Settings.Default.CleanShortFormatCount > 0)
                {
                    var getRe = XmlConfigModel.Current?.Data?.Where(a => a.DownLoadDic == @"Window7\Programs\")
                        .SelectMany(a => a.DownLoadTab).Where(a =>
                        {
                            var lst = a.VersionType?.Split('.');
                            if (lst?.Length == 2)
                            {
                                // An entry qualifies when its VersionType contains "20" or its
                                // VersionNumber parses greater than Version. Parsing uses the
                                // current culture.
                                return a.VersionType?.Contains("20") == true ||
                                       double.Parse(a.VersionNumber) > double.Parse(a.Version);
                            }

                            return a.VersionType?.Contains("20") == true ||
                                   double.Parse(a.VersionNumber) > double.Parse(a.Version);
                        }).ToList();

                    getRe = getRe?.Where(a => SelectedDirs.Any(b => b.NameShort.Contains(a.Version))).ToList();
                    if (getRe == null || getRe.Count <= 0)
                    {
                        //无处理项，退出
                    }
                    else
                    {
                        //处理开始
                        var now = DateTime.Now;
                        foreach (var tag in getRe)
                        {
                            var ani = SelectedDirs.First(a => a.NameShort.Contains(tag.Version));
                            var lstDir = ani.Childes.Where(a => a.IsDirectory && Date(a.NameShort) <= now)
                                .ToList();
                            // A product with a single dated folder is left alone; otherwise every
                            // folder dated up to now is checked.
                            if (lstDir.Count == 1)
                            {
                                continue;
                            }

                            //非最后个目录全部移除
                            foreach (var dir in lstDir)
                            {
                                dir.IsChecked = true;
                            }
                        }
                    }
                }

                CallBackDiskFile();
            });
        }

        #endregion

        #region 下拉框执行

        /// <summary>
        /// 下拉框执行
        /// </summary>
        /// <param name="files"></param>
        private void IntelligentCleanSelectd(List<DiskFileSystemItem> files)
        {
            if (files.Count == 0)
            {
                return;
            }

            //检查磁盘空间
            if (Settings.Default.CleanCheckCapacityIsOpen &&
                InIsCallBack())
            {
                object miniCapacity = Settings.Default.MiniCapacity;
                // Items are cleaned one at a time only when space checking is on, the target is
                // usable, MiniCapacity is positive and IsSatisfy accepts the total. Otherwise the
                // whole list goes to the batch path.
                if (miniCapacity.ToLong() > 0L)
                {
                    //当空间大于最小存储空间则不提示
                    if (IsSatisfy(files.Sum(a => (long)a.SubMemorySize)))
                    {
                        //清理
                        foreach (var file in files)
                        {
                            // Any status other than SelectDelete is cleaned here, but the batch
                            // path below acts only on SelectRubbish and SelectDelete.
                            switch (DiskScanStatus)
                            {
                                case DiskScanStatus.SelectRubbish:
                                    ActionClear(file);
                                    break;
                                case DiskScanStatus.SelectDelete:
                                    ActionDelete(file);
                                    break;
                                default:
                                    ActionClear(file);
                                    break;
                            }
                        }

                        return;
                    }
                }
            }

            switch (DiskScanStatus)
            {
                case DiskScanStatus.SelectRubbish:
                    ActionClear(files);
                    break;
                case DiskScanStatus.SelectDelete:
                    ActionDelete(files);
                    break;
            }
        }

        #endregion

        #endregion

        #region 变量

        /// <summary>
        /// 取消标记
        /// </summary>
        private readonly AutoResetEvent obAutoResetEvent = new AutoResetEvent(false);

        protected readonly object _diskDataLock = new object();

        #endregion

        private void UnloadCode()
        {
            ScanViewAnimationFlashVisibility = Visibility.Collapsed;
            UIProgressBar_Visibility = Visibility.Collapsed;
            DiskDeleteAllCommand_Visibility = Visibility.Collapsed;
            BorderIntelligentDelete_Visibility = Visibility.Collapsed;

            //以下任务
            IsUnLoaded = false;
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);

            //取消获取磁盘删除项目
            obAutoResetEvent.Set();
            ExecuteCancelCommand.Execute(null);

            //取消磁盘重复文件
            obAutoResetEvent.Set();
            ExecuteCancelCommand.Execute(null);

            // 回收
            OpMapDiskFiles.Clear();
            LevelLeftVMs.Clear();
            TreeMapDiskFiles.Clear();
            // The shared last selection is cleared so a later page does not reuse an item from
            // this one.
            Util.LastSelectItem = null;

            _diskLevelItems.Clear();
        }
    }
}
