/*
 * Drives the disk-space page. It scans the checked drives, or folders handed in on load, into the
 * shared file tree, then shows one folder level at a time as a treemap and a size-sorted list
 * whose checked items are summed and can be cleaned. A scan resets state, builds the tree on
 * worker tasks, prunes ignored folders, works out sizes and totals, and ends in a stop step
 * guarded by StopLock and haveFinished. Cleaning moves, recycles or deletes each item, then under
 * _diskDataLock drops what is gone from the tree and the big-file list and refreshes the totals.
 * The clean mode is saved separately for 32-bit and 64-bit processes.
 */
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
using System.Windows.Data;
using System.Windows.Threading;
using BugSplatDotNet;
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
using TS.Monitor;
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
            // Scan progress in percent. It is 0 at reset and 25 when scanning starts, then rises
            // to 75 as roots are added (25 + 50 × added ÷ total). It reads 90 once totals are
            // built and 100 when the stop step runs.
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
            // StartDiskScan sets Scanning, a cancel sets Loading, the stop step sets Complete and
            // one-click clean sets SelectRubbish. None means no scan has run, which OnPageLoaded
            // uses to start the first drive scan. IntelligentCleanSelectd reads it to choose
            // between cleaning and permanent delete.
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
            // The shared builder from DiskFileSystemBuilder.GetInstance. It holds the scanned tree
            // (Root) and the folders checked by hand (ManualChooseDir). This class edits its tree
            // only under _diskDataLock.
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
            // The shared big-file list builder; the count of its AllFiles becomes ScanCount.
            // Unlike the other setters here, this one raises no PropertyChanged.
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
            // Items of the level shown, drawn as the treemap. ShowLevel fills it and
            // OpMapDiskFiles from the same sorted items but as two separate collections. A removal
            // from one therefore leaves the other unchanged, which is why InCallBackDiskFile
            // removes from both.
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
            // Items of the level shown, as the checkable list behind CurrentView. Only a
            // collection set by ShowLevel gets the CollectionChanged handler that recounts checked
            // items; the empty one set at scan start has none.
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
            // Drive choices: the all-disks entry first, then one entry per usable drive.
            // RefreshTask scans the checked drive entries, or every drive entry when none is
            // checked.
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
            // Number of checked items on the level shown, plus checked hand-chosen folders there.
            // UpdateOptionSize and the collection-changed handler work it out.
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
                // The getter ignores the backing field and formats OpCount and OpSize at each
                // read. Callers refresh it by raising its change notice after those two change; a
                // value set here is never read back.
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
            // Number of entries in the big-file list, set after a scan and again after each clean.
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
                // Totals the top level of the tree. Files add their Size, except group items,
                // which add 0; folders add their Size. For example, folders of 3000 and 7000
                // bytes, a 500-byte file and a 900-byte group item give 10500 bytes, shown next to
                // ScanCount.
                var fileSize = Traverse(SystemBuilder.Root?.Children?.Where(a => !a.IsDirectory)?.Select(a => Convert.ToInt64(a.IsGroup ? 0 : a.Size))?.ToList(), (a, b) => a + b);
                var dirSize = SystemBuilder.Root?.Children?.Where(a => a.IsDirectory)?.Sum(a => Convert.ToInt64(a.Size));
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
            // True while the page is loaded; OnPageLoaded sets it again on the UI thread.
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
            // The drive to preselect. LoadComputerFriendlyName checks the all-disks entry when
            // this is All or None. LoadDriveInfo checks a drive whose Name equals this value's
            // ToString().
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
            // The folder whose children are shown. It is null at the top level, where the scanned
            // places are listed. The back button and the one-level-up step read its Parent.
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
            // The item the context menu and the preview act on. A click on a file item sets it,
            // and RemoveFileOption moves it to the list entry of the file just deleted.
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
            // Index of the clean-mode combo box; it follows CleanType's numbering.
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
                // The setter saves the mode to the setting for this process's bitness. IntPtr.Size
                // is 8 in a 64-bit process and 4 in a 32-bit one, so each bitness keeps its own
                // saved mode.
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
            // A ListCollectionView over OpMapDiskFiles, sorted by Size with the biggest first.
            // ShowLevel rebuilds it, and so does each change of that collection.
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

        /// <summary>
        /// The user asked to preview the selected file the way the parameter (a DiskPreviewMode) names.
        /// </summary>
        public DelegateCommand<DiskPreviewMode> ExecutePreviewFileCommand { get; } = new DelegateCommand<DiskPreviewMode>();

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
            // Set-up order: read the settings, start the file index and the open-file monitor,
            // wire the commands, fetch the shared builders and build the drive list. Only then are
            // the Util and clean events subscribed.
            IsClearEnd = true;

            // The taskbar progress calls in this class go through TaskbarManager.Instance, which
            // receives the application's id here first.
            TaskbarManager.Instance.ApplicationId = ApplicationHelper.GetApplicationGuid().ToString();

            // The field is set here, not the CleanType setter (which writes the setting for this
            // process's bitness), so the saved mode read below is not overwritten first.
            _cleanType = Settings.Default.CleanTypeDir == 1 ? CleanType.MoveToDirectory : CleanType.MoveToRecycleBin;

            // CleanTypeUnit is set again further down, from the final CleanType.
            CleanTypeUnit = Settings.Default.CleanTypeDir;

            //是否为64位系统
            if (IntPtr.Size == 8)
            {
                // Assigning through the setter writes the value just read back into the same
                // setting, so the saved mode does not change. A saved number that matches no
                // CleanType member is kept as it is, and Action_Clear's switch then does nothing
                // for it.
                CleanType = (CleanType)Settings.Default.DiskCleanTypeX64;
            }
            else
            {
                CleanType = (CleanType)Settings.Default.DiskCleanType;
            }
            // The clean-type box shows the mode in use (its items are in CleanType's order).
            CleanTypeUnit = (int)CleanType;

            //选择类型
            DiskSelectType = Settings.Default.DiskSelectType == (int)DiskTypeStatus.All
                ? DiskTypeStatus.All
                : DiskTypeStatus.Directory;

            //索引FireDb
            DuplicateFileApi.Statistics.IndexFile();

            //创建全局监控
            MonitorManager.GetInstance("OpenFileMonitor");
            OpenFileMonitorHelper.Instance.CreateOpenFileMonitor();

            // Raised once more after the assignments from settings, so bindings read the final
            // mode.
            RaisePropertyChanged(() => CleanType);

            //页面卸载
            IsUnLoaded = true;

            //删除主按钮
            ExecuteAllDeleteCommand.Subscribe(OnAllDelete);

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
            // OnPreviewFile previews SelectedFile only when the mode the view sends equals the
            // saved DiskPreviewHotKey.
            ExecutePreviewFileCommand.Subscribe(OnPreviewFile);

            //回退扫描的Commad
            ExecuteCallBackCommand.Subscribe(OnCallBackClick);

            //删除上下文菜单点击
            ExecuteDeleteOptionItem.Subscribe(OnDeleteOptionItem);
            // Menu entries are chosen by position. OnDeleteOptionItem receives the index as a
            // string, so "0" cleans, "1" deletes permanently and "2" shows the item in the file
            // manager. Each entry acts on SelectedFile and does nothing while it is null.
            // Reordering this list changes what each menu index does.
            DeleteOptions = new List<DeleteOptionItem>
            {
                new DeleteOptionItem { Header = "Clean", DeleteOption = () => { if (SelectedFile != null) ActionClear(SelectedFile); } },
                new DeleteOptionItem { Header = "Delete permanently", DeleteOption = () => { if (SelectedFile != null) ActionDelete(SelectedFile); } },
                new DeleteOptionItem { Header = "Show in folder", DeleteOption = () => { if (SelectedFile != null) StartExplorer(SelectedFile); } },
            };


            //删除方式CleanTypeCB Team选项发生改变
            ExecuteCleanTypeCBChanged.Subscribe(OnCleanTypeCBIndexChange);

            // Both builders are shared instances, so the tree and the big-file list outlive this
            // view model; each new scan starts by clearing them.
            SystemBuilder = DiskFileSystemBuilder.GetInstance();
            FileBuilder = DiskFileListBuilder.GetInstance();

            //判断磁盘备份类型,加载
            DiskLevelItems = new ObservableCollection<DiskLevelItem>();
            // Fills the drive list once, before any scan; RefreshTask later reads which entries
            // are checked.
            LoadDiskLevelItems();

            //注册SIZE信息显示
            Util.OnSelectChanged += OnSelectChanged;
            // OnPageLoaded removes and re-adds these two handlers, so each keeps exactly one
            // subscription however often the page loads.
            Util.OnSizeUpdata += OnSizeUpdata;

            //执行清理和删除
            OnActionClear += UOnActionClear;
        }

        /// <summary>
        /// 磁盘选择变化时调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectChanged(object sender, EventArgs e)
        {
            // A checked state changed somewhere. The change is applied to whichever list holds
            // Util.LastSelectItem (the level shown or the big-file list), and the sums follow. The
            // work is queued on the UI thread because both lists are bound to the view.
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
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpMapDiskFilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            //获取选中文件个数和文件大小
            OpCount = Traverse(OpMapDiskFiles?.ToList(), (a, b) => Convert.ToInt32((a.IsFlag ?? false) ? (1 + b) : b));
            // Traverse folds over the list starting from 0, passing each item and the running
            // value. For three items that are checked, unchecked and checked, the count goes 1, 1,
            // 2. Sizes fold the same way, adding Size only for checked items.
            var size = Traverse(OpMapDiskFiles?.ToList(),
                (a, b) => ((a.IsFlag ?? false) ? a.Size : 0) + b);

            //假如主界面改变，手动选中的文件夹
            var manualList = SystemBuilder.ManualChooseDir.Where(a =>
                OpMapDiskFiles.Any(b => b.Id == a.Id)
            ).ToList();
            // Hand-chosen folders that appear on this level add their checked count and size on
            // top of what the list gave.
            OpCount = OpCount + Traverse(manualList, (a, b) => Convert.ToInt32((a.IsFlag ?? false) ? (1 + b) : b));
            size = size + Traverse(manualList,
                (a, b) => ((a.IsFlag ?? false) ? a.Size : 0) + b);


            OpSize = (long)size;

            // The sorted view is rebuilt on the UI thread after each add or remove, so the list
            // shown follows the collection.
            Action refreshView = () =>
            {
                //清理本地list
                CurrentView = SortedView(OpMapDiskFiles);
            };

            UIDispatcher.EnvokeOnUIThreadAsync(refreshView);

            //删除按钮状态
            DiskDeleteAllCommandState();

            // Runs after the sums, so the counts above reflect folder states from before this pass
            // changes them.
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
            if (reverseList.Count == 1)
            {
                return;
            }

            //清除空选项
            reverseList.RemoveAll(a => !(a.IsFlag ?? false));

            //过滤掉子部分文件夹
            for (var index = 0; index < reverseList.Count; index++)
            {
                var reverseFile = reverseList[index];

                //遍历其所有孩子，所有文件存在则不取消
                //反向，如果测试文件夹下所有文件被选中，则选中文件夹，如果不是则取消文件夹
                var list = reverseFile.GetFilesFromLoopFolder();
                // A checked folder stays checked only while every file anywhere beneath it is
                // checked. One unchecked or undecided file (IsFlag false or null) unchecks it.
                // Only files are tested, not subfolders.
                if (list.Any(a => !a.IsDirectory && !(a.IsFlag ?? false)))
                {
                    reverseFile.IsFlag = false;
                    continue;
                }

                reverseFile.IsFlag = true;
            }
        }

        /// <summary>
        /// 当所选改变时调用
        /// </summary>
        public void UpdateOptionSize()
        {
            //选中文件个数
            OpCount = Traverse(OpMapDiskFiles?.ToList(),
                (a, b) => Convert.ToInt32((a.IsFlag ?? false) ? (1 + b) : b));
            // Recomputes the checked count and size of the level shown, like the
            // collection-changed handler. The difference is that a hand-chosen folder counts only
            // when no checked, existing folder of the list has it among its ParentsReverse.
            var size = Traverse(OpMapDiskFiles?.ToList(),
                (a, b) => ((a.IsFlag ?? false) ? a.Size : 0) + b);


            //获取手动选择的文件信息
            var manualList = SystemBuilder.ManualChooseDir.Where(a =>
                OpMapDiskFiles.Any(b => b.Id == a.Id) &&
                !OpMapDiskFiles.Any(c => (c.IsFlag ?? false) && c.IsDirectory &&
                                         Directory.Exists(c.FullPath) && c.ParentsReverse.Contains(a))
            ).ToList();

            // Each checked hand-chosen folder adds 1 to the count and its Size to the size;
            // unchecked ones add nothing. Example: if the list gives 4 items and 2 GB, one checked
            // hand-chosen folder of 1 GB makes it 5 items and 3 GB.
            OpCount = OpCount + Traverse(manualList,
                          (a, b) => Convert.ToInt32((a.IsFlag ?? false) ? 1 : 0) + b);
            size = size + Traverse(manualList,
                       (a, b) => ((a.IsFlag ?? false) ? a.Size : 0) + b);

            OpSize = (long)size;
        }

        /// <summary>
        /// 删除上下文菜单点击，IDeleteOption
        /// </summary>
        /// <param name="index"></param>
        private void OnDeleteOptionItem(object index)
        {
            // The command parameter is the menu index as a string. A null index, or one outside 0
            // to Count − 1, does nothing; with three entries, "3" is ignored.
            if (index == null ||
                ((string)index).ToInt32() < 0 ||
                ((string)index).ToInt32() >= DeleteOptions.Count)
            {
                return;
            }

            DeleteOptions[((string)index).ToInt32()].DeleteOption();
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
            // The all-disks entry is always added first, so drive entries follow it in the list.
            var computerFriendlyItem = new DiskLevelItem
            {
                DiskTypeStatus = DiskTypeStatus.All,
                IsChecked = DiskType == DiskTypeStatus.All || DiskType == DiskTypeStatus.None,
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
            // RemoteDriveInfo keeps fixed, optical, removable and RAM drives. The loop then drops
            // optical drives, drives not ready, network drives and drives reporting a TotalSize of
            // 0.
            var drives = DriveInfo.GetDrives().Where(RemoteDriveInfo).ToArray();
            for (var i = 0; i < drives.Length; i++)
            {
                //不是光卡，CDRor DVD
                if (!WindowsApi.IsNotOptodrive(drives[i].Name))
                {
                    continue;
                }

                //不可用
                if (!WindowsApi.IsDriveReady(drives[i].Name))
                {
                    // The readiness test comes before TotalSize is read, because
                    // DriveInfo.TotalSize throws for a drive that is not ready.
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
                // An entry is checked when the drive's Name equals DiskType.ToString().
                // RefreshTask scans only checked entries whenever at least one is checked.
                var driveItem = new DiskLevelItem
                {
                    Drive = drive,
                    DiskTypeStatus = DiskTypeStatus.Disk,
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
            // Returns true for fixed, optical, removable and RAM drives, so network, unknown and
            // rootless drives are dropped from the list. Reading DriveType can throw, and such a
            // drive is dropped too.
            try
            {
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

        /// <summary>
        /// Called each time the page loads, with either the folders to analyse or nothing.
        /// </summary>
        protected override void OnPageLoaded(object obj)
        {
            // Removing before adding keeps exactly one subscription of each handler, whether the
            // constructor or an earlier load added them.
            Util.OnSelectChanged -= OnSelectChanged;
            Util.OnSizeUpdata -= OnSizeUpdata;
            Util.OnSelectChanged += OnSelectChanged;
            Util.OnSizeUpdata += OnSizeUpdata;

            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                IsUnLoaded = true;
                // Only a scan or delete analysis that is still running brings the scan animation
                // back; a finished page keeps its results on screen.
                if (DiskScanStatus != DiskScanStatus.Scanning && DiskScanStatus != DiskScanStatus.DeleteAnalysising)
                {
                    return;
                }

                ScanViewFlashVisibility = Visibility.Visible;
                ScanViewAnimationFlashVisibility = Visibility.Visible;
            });

            // DiskHome passes the folders to analyse; with none, a page never scanned analyses all
            // drives of its drive list.
            var folders = (obj as IEnumerable<string>)?.ToList();
            if (folders != null && folders.Count > 0)
            {
                // The folders replace the saved selection, because StartSystemFileScan reads them
                // from the settings. DiskIsDirSelect then selects folder mode over drive mode.
                Settings.Default.DiskSelectedDirs = new System.Collections.Specialized.StringCollection();
                Settings.Default.DiskSelectedDirs.AddRange(folders.ToArray());
                Settings.Default.DiskIsDirSelect = true;
                StartDiskScan();
            }
            else if (DiskScanStatus == DiskScanStatus.None)
            {
                // Drive mode. A revisited page that gets no folders and whose status is not None
                // keeps its last result.
                Settings.Default.DiskIsDirSelect = false;
                StartDiskScan();
            }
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
            // Cancelling both sources stops the root-adding loops before their next root. It also
            // ends the lock-check waits and the tasks tied to CancellationDel.
            CancellationDelScan.Cancel();
            _cancellationDel.Cancel();
            // On the UI thread the page returns to the treemap view with an empty treemap.
            // OnProcessScanFinish is detached so the monitor no longer ends this scan, and the
            // stop step runs.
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
            // Order matters. The reset below replaces the cancellation sources and lists first, so
            // the scan tasks started afterwards take the new tokens. Progress 25 is set only after
            // the reset has put it to 0.
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Indeterminate);
            DiskScanStatus = DiskScanStatus.Scanning;

            //加载定向文件夹
            DiskFileSystemPoolWindowStart();

            Progress = 25;

            //加载快速预览基数据库
            LoadPreViewQuick();

            //异步构建文件目录ThreadBackground(和文件db)
            ThreadBackgroundDB();

            // The clean button stays disabled until a level is shown and something on it is
            // checked.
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

            // Drive mode runs on one long-running task. Folder mode first adds the chosen folders
            // on a worker, then a continuation starts a second long-running task for the rest.
            // Both paths end in the same totals step and the guarded stop.
            Task scanTask = null;
            if (!Settings.Default.DiskIsDirSelect)
            {
                // If CancellationDel is already cancelled when this task is scheduled, the task
                // never runs.
                scanTask = Task.Factory.StartNew(
                    delegate
                    {
                        try
                        {
                            var ignoreDir = Settings.Default.DiskIgnoreDir.OfType<string>().ToHashSet();
                            // The move-to folder joins the ignored folders, so files an earlier
                            // clean moved there are not scanned again.
                            ignoreDir.Add(Settings.Default.CleanMoveToPath);
                            var ignoredDirs = UAdjustIgnoreDir(ignoreDir);

                            //加载DirRoot，所有磁盘 DiskFileSystemItem
                            taskActionList = RefreshTask(ignoredDirs);
                        }
                        catch (Exception e)
                        {
                            // A failure is only logged. The steps below then run with whatever
                            // entries were gathered, possibly none, so the scan still ends.
                            LogHitHelper.Instance.Error(e.Message + e.StackTrace);
                        }

                        // A directory whose Size is still 0 but which is not an empty directory
                        // has not been sized yet, so FastCountFile runs once over the whole set
                        // before the totals are built.
                        if (taskActionList.SelectMany(a => a.Value)
                            .Any(a => a.Size == 0 && a.IsNotNoZeroDirectory()))
                        {
                            var disManager = new DiskFileSystemPoolUnSequenceManager(taskActionList);
                            disManager.FastCountFile();
                        }

                        //统计总数
                        InitFileDic(taskActionList);
                        // The finisher sets haveFinished under StopLock before calling
                        // StopProcessScan. OnProcessScanFinish takes the same lock.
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
                DefinedFileSystemItem = new DiskFileSystemItem { Children = new List<DiskFileSystemItem>() };
                // A placeholder root for folder mode; DirRoot replaces it with the builder's real
                // root once the folders are in the tree.
                SetTotalSize = DefinedFileSystemItem.SetTotalSize;

                //自定义文件集合建立
                LoadFolderList = new ObservableCollection<DiskFileSystemItem>();

                // Empty entries are dropped here. StartTask also drops folders that do not exist
                // and duplicates that differ only by case.
                var chosenDirs = Settings.Default.DiskSelectedDirs.OfType<string>().Where(a => a.IsNotNullOrEmpty())
                    .ToList();

                //单线程添加
                scanTask = StartTask(chosenDirs);
                if (scanTask != null)
                {
                    // The continuation runs whether the folder task finished, failed or was
                    // cancelled. It runs on the synchronization context of the thread calling this
                    // method, and TaskScheduler.FromCurrentSynchronizationContext throws when that
                    // thread has none. It only starts the worker below.
                    scanTask.ContinueWith(
                        delegate
                        {
                            var ignoreDir = Settings.Default.DiskIgnoreDir.OfType<string>().Select(a => a.Trim())
                                .ToHashSet();
                            ignoreDir.Add(Settings.Default.CleanMoveToPath);
                            var ignoredDirs = UAdjustIgnoreDir(ignoreDir);

                            //加载DirRoot，提取重复文件夹 DiskFileSystemItem
                            var cancellationToken = CancellationDel.Token;

                            Task.Factory.StartNew(
                                delegate
                                {
                                    // isFolder true makes DirRoot point DefinedFileSystemItem and
                                    // SetTotalSize at the builder's root.
                                    var actionList = DirRoot(ignoredDirs, true);
                                    if (actionList.SelectMany(a => a.Value)
                                        .Any(a => a.Size == 0 && a.IsNotNoZeroDirectory()))
                                    {
                                        var disManager = new DiskFileSystemPoolUnSequenceManager(actionList);
                                        disManager.FastCountFile();
                                    }

                                    //统计总数
                                    InitFileDic(actionList);

                                    // The stop step follows the DirRoot work and the totals.
                                    if (!haveFinished)
                                    {
                                        lock (StopLock)
                                        {
                                            haveFinished = true;

                                            StopProcessScan();
                                        }
                                    }
                                },
                                cancellationToken, TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
                        }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                }
                else
                {
                    // None of the chosen folders exists, so nothing is scanned and the stop step
                    // runs at once.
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
            var stopThread = new Thread(delegate ()
            {
                // CompleteAdding first marks the item queue finished for adding; then the scan
                // state ends and the page updates are queued on the UI thread.
                try
                {
                    //等待队列已完成
                    ItemQueue.CompleteAdding();

                    //退出文件监控
                    DiskFileSystemPoolWindowStop();

                    UIDispatcher.EnvokeOnUIThreadAsync(delegate
                    {
                        Progress = 100;
                        TaskbarManager.Instance.SetProgressValue(100, 100);

                        ScanViewAnimationFlashVisibility = Visibility.Collapsed;
                        ScanViewTextVisibility = Visibility.Visible;
                        ScanViewFlashVisibility = Visibility.Collapsed;
                        // The back button shows only while the list grid is hidden and the
                        // big-file list holds something. While the list is shown, the button stays
                        // hidden.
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
                        // Main stays Main; any other state becomes Secondary.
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

            // Start returns at once, so a caller holding StopLock releases it without waiting for
            // the stop work.
            stopThread.Start();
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
                             where !item.IsDirectory && (item.IsFlag ?? false)
                             select item);

            // Checked items that have files below them count too, alongside checked files.
            var dirList = from item in OpMapDiskFiles
                          where item.ChildFiles.Any() && (item.IsFlag ?? false)
                          select item;

            //包含手动选择的文件夹
            var manualList = SystemBuilder.ManualChooseDir.Where(a =>
                OpMapDiskFiles.Any(b => b.Id == a.Id)
                );

            var checkedFileCount = fileLists.Count();
            var checkedDirCount = dirList.Count();
            var manualDirCount = manualList.Count();

            // Enabled when any of the three counts is above 0. Hand-chosen folders on this level
            // count whether checked or not, so a level holding one keeps the button enabled.
            DiskDeleteAllCommandIsEnabled = !((checkedFileCount == 0) && (checkedDirCount == 0) && (manualDirCount == 0));
        }

        #endregion

        #endregion

        /// <summary>
        /// Running totals of the permanent deletes: items, bytes and the formatted line. They add
        /// up across deletes.
        /// </summary>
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
        /// <summary>
        /// Built anew at each read, so a move uses whatever CleanMoveToPath holds at that moment.
        /// The recycle and delete helpers are created once.
        /// </summary>
        private FileMoveDire<DiskFileSystemItem> RemoveDic => new FileMoveDire<DiskFileSystemItem> { MoveToPath = Settings.Default.CleanMoveToPath };
        private FileDelete<DiskFileSystemItem> RemoveDelete { get; } = new FileDelete<DiskFileSystemItem>();

        /// <summary>
        /// 删除文件夹，不用检测文件是否在使用，快速删除dir.......
        /// </summary>
        /// <param name="file"></param>
        /// <param name="count"></param>
        public async Task RemoveDirectoryOption(DiskFileSystemItem file, int count)
        {
            // Runs on a pool thread. The folder is always deleted permanently, whatever CleanType
            // says. count is the number of files it held, added to RemoveNum only when the folder
            // is gone; a folder of 12 files and 30 MB adds 12 and 30 MB.
            await Task.Run(async delegate
            {
                SaveTreeMapItem(file);
                try
                {
                    // A video playing from inside the folder is stopped first, so the player
                    // releases the file before the delete.
                    var files = file.GetFilesFromLoopFolder().Where(a => !a.IsDirectory).ToList();
                    //释放文件的锁
                    if (VideoViewer != null && VideoViewer.IsPlaying())
                    {
                        var videoFile =
                            files.FirstOrDefault(a => a.FullPath == VideoViewer.ONowPlayingItem.sDirOrFullFileName);
                        if (videoFile != null)
                        {
                            await UIDispatcher.EnvokeOnUIThreadAsync(delegate { VideoViewer?.Stop(); });
                        }
                    }

                    RemoveDelete.ExcuteClean(file);

                    //统计文件s大小
                    if (IsRemoved(file))
                    {
                        RemoveNum = count + RemoveNum;
                        RemoveSize = file.Size + RemoveSize;
                        RemoveSizeStr =
                            string.Format(Lang.StatisticsFormat, RemoveNum, Util.GetFileSizeString(RemoveSize));
                    }

                    InCallBackDiskFile(file);
                }
                catch (Exception e)
                {
                    string stack = $@"{e.Message}{Environment.NewLine}{e.StackTrace}";
                    try
                    {
                        // The error goes to BugSplat with the program version. A failure to report
                        // is swallowed, so the logging below still runs.
                        BugSplatApi.getInstance().postError(stack, string.Empty, string.Empty, Version);
                    }
                    catch (Exception)
                    {
                        // ignored
                    }

                    LogHitHelper.Instance.Error($@"执行清理，遍历出现未处理异常！", e);
                }

                // Outside the try, so it also runs after an exception; it acts only when the
                // folder itself is gone.
                RemoveSizeOrDeleteItemLock(file);
            });

            // The folder passed in leaves the list once it is gone.
            await UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                //清理需要修改选中文件的值
                if (IsRemoved(file))
                    OpMapDiskFiles?.Remove(file);
            });

            // refresh true redraws the level shown, so the folders above the deleted one show
            // their new sizes.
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
            // The same steps as RemoveDirectoryOption, for one file. If the player is playing this
            // file it is stopped; the file is deleted permanently and counted once gone; then the
            // tree and lists are updated.
            await Task.Run(async delegate
            {
                SaveTreeMapItem(file);
                try
                {
                    //释放文件的锁
                    if (VideoViewer != null && VideoViewer.IsPlaying())
                    {
                        var videoFile =
                            file.FullPath == VideoViewer.ONowPlayingItem.sDirOrFullFileName ? file : null;
                        if (videoFile != null)
                        {
                            await UIDispatcher.EnvokeOnUIThreadAsync(delegate { VideoViewer?.Stop(); });
                        }
                    }

                    //清理文件
                    RemoveDelete.ExcuteClean(file);

                    //统计文件s大小
                    if (IsRemoved(file))
                    {
                        RemoveNum = count + RemoveNum;
                        RemoveSize = file.Size + RemoveSize;
                        RemoveSizeStr =
                            string.Format(Lang.StatisticsFormat, RemoveNum, Util.GetFileSizeString(RemoveSize));
                    }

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
                // The list entry with the file's Id becomes SelectedFile, falling back to the
                // current selection. It is removed from the list only when the file is gone.
                SelectedFile = OpMapDiskFiles.FirstOrDefault(a => a.Id == file.Id) ?? SelectedFile;
                //执行右键删除
                if (SelectedFile == null || !IsRemoved(file))
                {
                    return;
                }

                //清理需要修改选中文件的值
                OpMapDiskFiles.Remove(SelectedFile);
            });

            //计算打开文件夹的进度条
            ActionClearShowProgress(file, !isIntoDir);
        }

        /// <summary>
        /// Each clean request sets CleanTask and calls Action_Clear without waiting for it. An
        /// async void method keeps the execution context it started with, so each run reads its own
        /// item across awaits, even when several cleans overlap.
        /// </summary>
        private readonly System.Threading.AsyncLocal<DiskFileSystemItem> _cleanTask = new System.Threading.AsyncLocal<DiskFileSystemItem>();

        /// <summary>
        /// The item a clean works on; each clean started keeps its own across its awaits.
        /// </summary>
        private DiskFileSystemItem CleanTask { get => _cleanTask.Value; set => _cleanTask.Value = value; }

        /// <summary>
        /// 开始清理文件
        /// </summary>
        private async void Action_Clear()
        {
            try
            {
                //计算磁盘大小
                SetProcessSizeOrFileCount(CleanTask);

                // The mode is read once, so the whole clean of this item uses it even if the user
                // switches mode during the lock check. The forced-delete path below changes only
                // this copy.
                var cleanType = CleanType;
                // TransitionState is on only while the lock check runs.
                fileLockMonitor.TransitionState.BooleanValue = true;
                // The lock check covers everything under the item and the item itself.
                var lockCheck = fileLockMonitor.GetFileLockProcessTokenAsync(CleanTask.GetFilesFromLoopFolder().Append(CleanTask));
                bool? isUseLockedByMonitor = false;
                // Waits for either the lock check or a cancel of CancellationDel. After a cancel
                // the result is not awaited and isUseLockedByMonitor stays false, so the clean
                // goes ahead as if nothing were locked. A null result also counts as not locked.
                await Task.WhenAny(CancellationDel.Token.BToTask(), lockCheck.BToTask());
                if (lockCheck.IsCompleted)
                {
                    isUseLockedByMonitor = await lockCheck;
                }

                fileLockMonitor.TransitionState.BooleanValue = false;

                SaveTreeMapItem(CleanTask);

                //文件还被打开占用时.
                if (isUseLockedByMonitor ?? false)
                {
                    // For a locked file in move-to mode with lock handling on, the owning
                    // processes are killed via Handle64.exe next to the executable. If that fails,
                    // a hold-and-rename is tried, and only if both fail is an error shown; the
                    // item stays listed. Once freed, the switch below moves it.
                    if (Settings.Default.IsUseLockException &&
                        cleanType == CleanType.MoveToDirectory)
                    {
                        var assemblyPath = Assembly.GetExecutingAssembly().Location;
                        var exeDir = Path.GetDirectoryName(assemblyPath);
                        // For a folder item this is the folder's own path.
                        var lockedFile = CleanTask.FullPath;
                        if (!DuplicateFileApi.Process.KillProcessUsingFiles(
                            Path.Combine(exeDir ?? string.Empty, @"Handle64.exe"), new[] { lockedFile }))
                        {
                            // When holding the file works, newFileName is where it went. Moving it
                            // back under its own name lets the switch below find it at FullPath.
                            if (DuplicateFileApi.Process.HoldFileToDelete(CleanTask.FullPath, out string newFileName))
                            {
                                // The held file takes its own name back, so it is moved under it.
                                File.Move(newFileName, CleanTask.FullPath);
                            }
                            else
                            {
                                Procedure.Show(Lang.CantTouchThisProgramBecauseItIsInUse,
                                    Lang.IntelligentlyCleanTheFile, MessageBoxButton.OK, MessageBoxImage.Error);

                                // Returning here leaves the whole method. The tree update, list
                                // removal and progress after the try do not run, so the item stays
                                // listed.
                                return;
                            }
                        }
                    }
                    else
                    {
                        // In other modes the user must confirm; OK forces a fast delete, and
                        // Cancel leaves the item, still listed, as it is.
                        if (MessageBoxResult.OK != Procedure.Show(CleanTask.FullPath + Environment.NewLine +
                            Lang.SelectedFileIsCurrentlyInUseAndCannotBeDeletedDoYouWantToForceDeleteTheOperation,
                            Lang.IntelligentlyCleanTheFile, MessageBoxButton.OKCancel, MessageBoxImage.Information))
                        {
                            return;
                        }

                        // Only this run's copy of the mode changes; CleanType and the saved
                        // setting stay as chosen.
                        cleanType = CleanType.Delete;
                    }
                }

                //执行文件操作
                switch (cleanType)
                {
                    // A mode outside these three cases does nothing, and the item stays listed
                    // because IsRemoved then returns false.
                    case CleanType.MoveToDirectory:
                        RemoveDic.ExcuteClean(CleanTask);
                        break;
                    case CleanType.MoveToRecycleBin:
                        RemoveRecycle.ExcuteClean(CleanTask);
                        break;
                    case CleanType.Delete:
                        RemoveDelete.ExcuteClean(CleanTask);
                        break;
                }

                // Queues the item's removal from both collections once it is gone. Whichever of
                // this and the UI removal below runs second finds nothing left to remove.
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
                if (IsRemoved(CleanTask))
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
                case CleanType.MoveToDirectory:
                    // The item counts as cleaned once its file has left its place.
                    RemoveDic.ExcuteClean(fileInfo);
                    return !File.Exists(fileInfo.FullPath) ? CleanResult.Success : CleanResult.Faild;
                case CleanType.MoveToRecycleBin:
                    RemoveRecycle.ExcuteClean(fileInfo);
                    return !File.Exists(fileInfo.FullPath) ? CleanResult.Success : CleanResult.Faild;
                case CleanType.Delete:
                    RemoveDelete.ExcuteClean(fileInfo);
                    return !File.Exists(fileInfo.FullPath) ? CleanResult.Success : CleanResult.Faild;
                default:
                    return CleanResult.Faild;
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
            var removedSize = 0.ToUlong();
            switch (cleanType)
            {
                case CleanType.MoveToDirectory:
                    RemoveDic.ExcuteClean(fileInfo);
                    break;

                case CleanType.MoveToRecycleBin:
                    RemoveRecycle.ExcuteClean(fileInfo);
                    break;

                case CleanType.Delete:
                    RemoveDelete.ExcuteClean(fileInfo);
                    break;
            }

            //统计文件大小
            while (removedSize != fileInfo.Size)
            {
                remove += (long)fileInfo.Size;
                OpCount += fileInfo.ChildFiles.Count;
                OpSize = OpSize + (long)fileInfo.Size;

                removedSize = fileInfo.Size + removedSize;

                removeCount = fileInfo.ChildFiles.Count + removeCount;
                ActionClearBigFileShowProgress(removeCount, index);

                RemoveSizeOrDeleteItemLock(fileInfo);
            }

            RemoveNum = fileInfo.ChildFiles.Count + RemoveNum;
            RemoveSize = fileInfo.Size + RemoveSize;
            RemoveSizeStr =
                string.Format(Lang.StatisticsFormat, RemoveNum,
                    Util.GetFileSizeString(RemoveSize));
        }

        #endregion

        #region Utility Action

        private void UpdateTotalRemoveCount(DiskFileSystemItem fileInfo)
        {
            OpCount += fileInfo.ChildFiles.Count;
            OpSize += (long)fileInfo.Size;
        }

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
        /// Folds the items of a list into one number (count or size), starting from 0; a null
        /// list gives 0.
        /// </summary>
        private int Traverse(List<DiskFileSystemItem> list, Func<DiskFileSystemItem, int, int> func)
        {
            // Aggregate starts at 0 and calls func with each item and the running value. With func
            // (a, b) => b + 1 over a two-item list, the steps give 1, then 2.
            return list == null ? 0 : list.Aggregate(0, (b, a) => func(a, b));
        }

        private ulong Traverse(List<DiskFileSystemItem> list, Func<DiskFileSystemItem, ulong, ulong> func)
        {
            // The size fold; a null list gives 0.
            return list == null ? 0UL : list.Aggregate(0UL, (b, a) => func(a, b));
        }

        private long Traverse(List<long> list, Func<long, long, long> func)
        {
            // ScanSizeStr folds the top level's file sizes with this; a null list (no Root or no
            // Children) gives 0.
            return list == null ? 0L : list.Aggregate(0L, (b, a) => func(a, b));
        }

        /// <summary>
        /// 是否为网盘
        /// </summary>
        /// <param name="drive"></param>
        /// <returns></returns>
        private bool IsNetworkDrive(DriveInfo drive)
        {
            // Local drive types count as not network. A Network drive counts as network only when
            // its root starts with two backslashes (a UNC path); a lettered network drive does
            // not. Any other type, such as unknown or rootless, counts as network. A failure is
            // logged and counts as not network.
            try
            {
                // A "normal" drive is type "Fixed"
                if ((drive.DriveType == DriveType.Fixed) | (drive.DriveType == DriveType.CDRom) |
                    (drive.DriveType == DriveType.Removable) | (drive.DriveType == DriveType.Ram))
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
            var checkedFiles = listFiles.Where(a => !a.IsDirectory && (a.IsFlag ?? false)).ToList();
            var otherItems = listFiles.Except(checkedFiles).ToList();
            foreach (var item in checkedFiles)
            {
                item.IsFlag = false;
            }

            //取消上次
            foreach (var item in otherItems)
            {
                if (string.IsNullOrWhiteSpace(item.FullPath))
                {
                    continue;
                }

                //执行打开文件
                StartExplorer(file);
                break;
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
            var files = listFiles.ToList();

            //取消上次
            foreach (var item in files)
            {
                if (string.IsNullOrWhiteSpace(item.FullPath))
                {
                    continue;
                }

                if (item.Parent != null && item.IsFlag.IsNotTrue())
                {
                    item.Parent.IsFlag = false;
                }
            }

            //执行打开文件
            StartExplorer(file);
        }

        /// <summary>
        /// 静态方式启动，直连Process执行
        /// </summary>
        /// <param name="file"></param>
        private void StartExplorer(DiskFileSystemItem file)
        {
            //文件替换/符号为"\"
            var path = Path.GetDirectoryName(file.FullPath).Replace("/", "\\");
            // A folder is selected as its parent path plus its Name, and a file by its FullPath.
            // The /select switch opens the parent folder in Windows Explorer with the item
            // highlighted.
            if (file.IsDirectory)
            {
                Process.Start(@"explorer.exe", "/select,\"" + (path + "\\" + file.Name) + "\"");
                return;
            }

            Process.Start(@"explorer.exe", "/select,\"" + file.FullPath + "\"");
        }

        #endregion

        #region 复选框变更

        /// <summary>
        /// 忽略复选框被修改
        /// </summary>
        /// <param name="control"></param>
        private void OnIgnoreChanged(object control)
        {
            //更新下拉框内容,更改云配置
            var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
            // The target type is looked up by name in the assembly loaded here. When the control
            // is not a CheckBox, or the type is not found, nothing happens.
            var type = presentationFramework?.GetType("TS.UI.GridManager");

            if (!(control is CheckBox checkBox) || type == null)
            {
                return;
            }

            //状态
            var changeState = checkBox.IsChecked;

            // The ignore area's view model travels in the CheckBox's Tag.
            if (!(checkBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }
            RaisePropertyChanged(() => Settings.Default.ThumbTipsIsOpen);
            // Both cases call the static ChangeStatistics with the view model and its
            // TheInformationStatisticsIsEnabled. Turning on first warns when statistics are off
            // and fast view is on. Reflection errors are logged, not thrown, and an undecided
            // (null) check state calls nothing.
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
        /// <param name="control"></param>
        private void OnOpenChanged(object control)
        {
            //更改
            Settings.Default.CleanIsExplore = !Settings.Default.CleanIsExplore;

            // The setting above flips before any check, so it changes even when the control or
            // type test below returns early.
            var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
            var type = presentationFramework?.GetType("TS.UI.GridManager");

            if (!(control is Control checkBox) || type == null)
            {
                return;
            }

            if (!(checkBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }

            // Both cases pass ExploreIsChecked to the static ChangeExploreChanged; a failure is
            // logged.
            switch (vm.ExploreIsChecked)
            {
                case true:
                    //反射快速预览
                    try
                    {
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
        /// <param name="control"></param>
        private void OnPreviewChanged(object control)
        {
            //更改
            Settings.Default.DiskIsPreviewOpen = !Settings.Default.DiskIsPreviewOpen;

            //UI线程下获取
            var presentationFramework = Assembly.LoadWithPartialName("PresentationFramework");
            // As in OnOpenChanged, the preview setting has already flipped before these checks.
            var type = presentationFramework?.GetType("TS.UI.GridManager");

            if (!(control is Control textBox) || type == null)
            {
                return;
            }

            if (!(textBox.Tag is UserControlMainIgnoreAreaVM vm))
            {
                return;
            }

            // The switch reads the new value. Turning preview on may warn, then calls
            // ChangeFastViewChanged and raises a change notice; turning it off only calls
            // ChangeFastViewChanged.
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
                case false:
                    //反射快速预览
                    try
                    {
                        type.InvokeMember("ChangeFastViewChanged",
                                BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Static,
                                null, null,
                                new object[] { vm, vm.TheFastViewIsEnabled });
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
        /// <param name="control"></param>
        private void OnShortcutPreviewChanged(object control)
        {
            // Needs a Control whose Tag is the ignore-area view model. Any exception from the type
            // lookup or the call is logged at info level and swallowed.
            if (!(control is Control textBox) ||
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
                type.InvokeMember("ChangeRapidProceViewingHotKey",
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
        /// With quick preview on, the selected file previews when the user asked for it the way
        /// DiskPreviewHotKey names (double click, right click or V).
        /// </summary>
        private void OnPreviewFile(DiskPreviewMode mode)
        {
            // mode.ToString() gives the enum member's name, so DiskPreviewHotKey must hold exactly
            // that name; the == comparison is case-sensitive. Nothing happens while preview is off
            // or nothing is selected.
            if (Settings.Default.DiskIsPreviewOpen && SelectedFile != null && Settings.Default.DiskPreviewHotKey == mode.ToString())
            {
                PreviewHelper.TryPreviewFile(SelectedFile.FullPath, mode);
            }
        }

        /// <summary>
        /// CleanTypeCB_Changed
        /// </summary>
        /// <param name="index"></param>
        private void OnCleanTypeCBIndexChange(string index)
        {
            // A blank index is ignored.
            if (string.IsNullOrWhiteSpace(index))
            {
                return;
            }

            //是否为64位系统
            // index is the index chosen in the combo box, in CleanType's order.
            CleanTypeUnit = index.ToInt32();
            // Indexes above MoveToDirectory's value, or below 0, fall back to MoveToRecycleBin;
            // "-1", for example, gives MoveToRecycleBin. CleanTypeUnit keeps the raw index even
            // when it was replaced.
            var number = CleanTypeUnit > (int)CleanType.MoveToDirectory || CleanTypeUnit < 0 ? (int)CleanType.MoveToRecycleBin : CleanTypeUnit;
            // Both branches update CleanType, whose setter writes the same setting again.
            if (IntPtr.Size == 8)
            {
                Settings.Default.DiskCleanTypeX64 = number;
                CleanType = (CleanType)number;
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
            if (CurrentDiskFile?.Parent == null || CurrentDiskFile.Parent == SystemBuilder.Root)
            {
                // At the top, or one level below the tree's root, the back button returns to the
                // treemap view. The list grid, progress bar, counts and clean button are hidden,
                // and the scan totals are shown.
                UIGridMain_Visibility = Visibility.Collapsed;
                UIGridTreeMap_Visibility = Visibility.Visible;
                ScanView_Back_Visibility = Visibility.Collapsed;

                //清空移除
                UIProgressBar_Visibility = Visibility.Collapsed;
                ScanViewAnimationFlashOpacity = 0;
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
                // Otherwise the page has gone up one level, and a playing video is stopped on the
                // UI thread.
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
                // Move-to mode needs a target path whose first letter matches the first letter of
                // a present drive, ignoring case; a target starting "D:" passes while a D drive is
                // present. Recycle bin and delete always pass, and any other value fails.
                case CleanType.MoveToDirectory:
                    return !string.IsNullOrEmpty(Settings.Default.CleanMoveToPath) && DriveInfo.GetDrives().Any(
                        aDrive => CleanType == CleanType.MoveToDirectory &&
                                  string.Equals(aDrive.Name[0].ToString(),
                                      Settings.Default.CleanMoveToPath[0].ToString(),
                                      StringComparison.CurrentCultureIgnoreCase));
                case CleanType.MoveToRecycleBin:
                case CleanType.Delete:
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
        /// <param name="item">需要返回ComboxBox选中Item 和 是否Item改变的Bool值的集合</param>
        private async void OnFolderPathChanged(object item) { await DiskOpMapFolderPathChangedFromDialog(item); }


        /// <summary>
        /// 重复文件集夹修改
        /// </summary>
        /// <param name="item"></param>
        private void OnDoublePathChanged(object item) { DiskOpMapDoubleFolderPathChanged(item); }

        /// <summary>
        /// 过滤ComboBox Team选项发生改变
        /// </summary>
        /// <param name="parameter"></param>
        private void OnOptionChanged(object parameter)
        {
            // The filter box sends a Dictionary<object, object>. Under SelectedTextIndex it holds
            // the new check state, under ComboBoxTextKey the DiskLevelItem that changed. A missing
            // state returns; a state that is not a bool counts as false.
            if (!(parameter is Dictionary<object, object> para))
            {
                return;
            }

            if (para.TryGetValue(SelectedTextIndex, out object changedValue) == false)
            {
                return;
            }

            var changed = changedValue as bool?;

            // The check-all box shows Badge after any filter change; then the entry applies its
            // filter to the items behind the list view.
            ComboBoxIndex = (int)ComboBoxType.Badge;

            ((DiskLevelItem)para[ComboBoxTextKey])?.OparetionFilter(changed ?? false, CurrentView.SourceCollection);
        }

        /// <summary>
        /// TreeMap过滤ComboBox Team选项发生改变
        /// </summary>
        /// <param name="parameter"></param>
        private void OnTreeMapOptionChanged(object parameter)
        {
            if (!(parameter is Dictionary<object, object> para))
            {
                return;
            }

            if (para.TryGetValue(SelectedTextIndex, out object changedValue) == false)
            {
                return;
            }

            var changed = changedValue as bool?;
            // Same as OnOptionChanged, but the entry's treemap filter runs over the same source
            // collection.
            ComboBoxIndex = (int)ComboBoxType.Badge;
            ((DiskLevelItem)para[ComboBoxTextKey])?.TreeMapOparetionFilter(changed ?? false, CurrentView.SourceCollection);
        }

        #endregion

        #region 点击文件大小

        /// <summary>
        /// 点击文件大小
        /// </summary>
        /// <param name="file"></param>
        private void OnFileClick(DiskFileSystemItem file)
        {
            // A click on a folder goes into it; a click on a file makes it SelectedFile.
            if (file == null)
            {
                return;
            }

            //设置显示文件夹
            SetTreeMapFile(file);
        }

        #endregion

        #region 点击带搜索框文件文件夹

        /// <summary>
        /// 点击带搜索框或文件夹按钮
        /// </summary>
        private void OnOpenDialogClickCommand()
        {
            // The dialog opens at CleanSelectPath. The folder picked becomes CleanMoveToPath,
            // which StartSystemFileScan also adds to the ignored folders. Cancel or an empty
            // choice keeps the setting.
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

            Settings.Default.CleanMoveToPath = folderDialog.SelectedPath;
        }
        #endregion

        #region 拖动

        /// <summary>
        /// 拖进Tab文件中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BgraSort_DropStickFileEnter(object sender, DragDropEventArgs e)
        {
            //获取结果集：拖动的文件 直接添加忽略文件夹
            var data = e.Data as DataObject;
            if (!(data?.GetData(DataFormats.FileDrop) is string[] files))
            {
                return;
            }

            AddToIgnoreDirs(files.ToList());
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
            var indeterminateCount = noDirView.Count(a => a.IsFlag == null);
            var checkedCount = noDirView.Count(a => a.IsFlag ?? false);
            var currentCheck = checkedCount + indeterminateCount;

            var viewCount = noDirView.Count();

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
            // Runs on a pool thread. When CleanShortFormatCount is above 0, the dated version
            // folders of matching products are checked first; then every checked item is cleaned.
            await Task.Run(async delegate
            {
                //将xml数据载入，确保赋删除值存在
                if (Settings.Default.CleanShortFormatCount > 0)
                {
                    // Products come from the XML config entries under one fixed download folder. A
                    // product is kept when its VersionType contains "20" or its VersionNumber is
                    // above its Version, both parsed by double.Parse in the current culture.
                    var products = XmlConfigModel.Current?.Data?.Where(a => a.DownLoadDic == @"Window7\Programs\")
                        .SelectMany(a => a.DownLoadTab).Where(a =>
                        {
                            var versionParts = a.VersionType?.Split('.');
                            if (versionParts?.Length == 2)
                            {
                                return a.VersionType?.Contains("20") == true ||
                                       double.Parse(a.VersionNumber) > double.Parse(a.Version);
                            }

                            return a.VersionType?.Contains("20") == true ||
                                   double.Parse(a.VersionNumber) > double.Parse(a.Version);
                        }).ToList();

                    // Only products whose Version appears in the name of a scanned place stay, so
                    // First below always finds one.
                    products = products?.Where(a => SelectedDirs.Any(b => b.Name.Contains(a.Version))).ToList();
                    if (products == null || products.Count <= 0)
                    {
                        //无处理项，退出
                    }
                    else
                    {
                        //处理开始
                        var now = DateTime.Now;
                        foreach (var tag in products)
                        {
                            var productDir = SelectedDirs.First(a => a.Name.Contains(tag.Version));
                            // Children whose names parse as a date up to now. Names that are not
                            // dates give DateTime.MaxValue and drop out. With three such folders
                            // the two oldest are checked and the newest is kept; with none,
                            // Take(−1) takes nothing.
                            var datedDirs = productDir.Children.Where(a => a.IsDirectory && Date(a.Name) <= now)
                                .ToList();
                            // A product with a single dated folder is left alone; otherwise every
                            // folder dated up to now but the newest is checked.
                            if (datedDirs.Count == 1)
                            {
                                continue;
                            }

                            //非最后个目录全部移除
                            foreach (var dir in datedDirs.OrderBy(a => Date(a.Name)).Take(datedDirs.Count - 1))
                            {
                                dir.IsFlag = true;
                            }
                        }
                    }
                }

                // Cleans everything checked in the tree, including the folders just checked above.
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
            // An empty selection does nothing.
            if (files.Count == 0)
            {
                return;
            }

            //检查磁盘空间
            if (Settings.Default.CleanCheckCapacityIsOpen &&
                InIsCallBack())
            {
                // The space test applies only when the capacity check is on, InIsCallBack accepts
                // the clean mode and MiniCapacity is above 0.
                object miniCapacity = Settings.Default.MiniCapacity;
                if (miniCapacity.ToLong() > 0L)
                {
                    //当空间大于最小存储空间则不提示
                    if (IsSatisfy(files.Sum(a => (long)a.Size)))
                    {
                        //清理
                        foreach (var file in files)
                        {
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

        /// <summary>
        /// Guards edits of the shared tree. DirRoot's pruning and sizing and
        /// RemoveSizeOrDeleteItemLock's removals both take it, so they never run at once.
        /// </summary>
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
            Util.LastSelectItem = null;

            _diskLevelItems.Clear();
        }

        #region 页面状态

        /// <summary>
        /// Starting values: of these visibilities, only the treemap, the progress bar, the clean
        /// button and the intelligent-delete border start visible.
        /// </summary>
        private Visibility _scanViewFlashVisibility = Visibility.Collapsed;
        private Visibility _scanViewAnimationFlashVisibility = Visibility.Collapsed;
        private Visibility _scanViewTextVisibility = Visibility.Collapsed;
        private Visibility _scanViewAnimationTextVisibility = Visibility.Collapsed;
        private Visibility _scanViewBackVisibility = Visibility.Collapsed;
        private Visibility _scanViewPreviousVisibility = Visibility.Collapsed;
        private Visibility _uiGridMainVisibility = Visibility.Collapsed;
        private Visibility _uiGridTreeMapVisibility = Visibility.Visible;
        private Visibility _uiProgressBarVisibility = Visibility.Visible;
        private Visibility _uiFileOpCountVisibility = Visibility.Collapsed;
        private Visibility _diskDeleteAllCommandVisibility = Visibility.Visible;
        private Visibility _borderIntelligentDeleteVisibility = Visibility.Visible;
        private bool _diskDeleteAllCommandIsEnabled;
        private OpViewState _opViewState = OpViewState.Main;
        private double _clipStateMaskOpacity = 1.0;
        private double _scanViewAnimationFlashOpacity = 1.0;
        /// <summary>
        /// The check-all filter starts at All.
        /// </summary>
        private int _comboBoxIndex = (int)ComboBoxType.All;

        /// <summary>Scan animation shown while scanning.</summary>
        public Visibility ScanViewFlashVisibility { get => _scanViewFlashVisibility; set => Set(ref _scanViewFlashVisibility, value); }
        public Visibility ScanViewAnimationFlashVisibility { get => _scanViewAnimationFlashVisibility; set => Set(ref _scanViewAnimationFlashVisibility, value); }
        /// <summary>Scan totals shown when the scan ended.</summary>
        public Visibility ScanViewTextVisibility { get => _scanViewTextVisibility; set => Set(ref _scanViewTextVisibility, value); }
        public Visibility ScanViewAnimationTextVisibility { get => _scanViewAnimationTextVisibility; set => Set(ref _scanViewAnimationTextVisibility, value); }
        /// <summary>Back (one level up) button.</summary>
        public Visibility ScanView_Back_Visibility { get => _scanViewBackVisibility; set => Set(ref _scanViewBackVisibility, value); }
        public Visibility ScanView_Previous_Visibility { get => _scanViewPreviousVisibility; set => Set(ref _scanViewPreviousVisibility, value); }
        /// <summary>List of the current folder.</summary>
        public Visibility UIGridMain_Visibility { get => _uiGridMainVisibility; set => Set(ref _uiGridMainVisibility, value); }
        /// <summary>Treemap of the current level.</summary>
        public Visibility UIGridTreeMap_Visibility { get => _uiGridTreeMapVisibility; set => Set(ref _uiGridTreeMapVisibility, value); }
        public Visibility UIProgressBar_Visibility { get => _uiProgressBarVisibility; set => Set(ref _uiProgressBarVisibility, value); }
        /// <summary>The "N files, size" line of the checked items.</summary>
        public Visibility UIFileOpCount_Visibility { get => _uiFileOpCountVisibility; set => Set(ref _uiFileOpCountVisibility, value); }
        public Visibility DiskDeleteAllCommand_Visibility { get => _diskDeleteAllCommandVisibility; set => Set(ref _diskDeleteAllCommandVisibility, value); }
        public Visibility BorderIntelligentDelete_Visibility { get => _borderIntelligentDeleteVisibility; set => Set(ref _borderIntelligentDeleteVisibility, value); }
        /// <summary>One-click clean is enabled while something is checked.</summary>
        public bool DiskDeleteAllCommandIsEnabled { get => _diskDeleteAllCommandIsEnabled; set => Set(ref _diskDeleteAllCommandIsEnabled, value); }
        public OpViewState OpView_State { get => _opViewState; set => Set(ref _opViewState, value); }
        public double ClipStateMaskOpacity { get => _clipStateMaskOpacity; set => Set(ref _clipStateMaskOpacity, value); }
        public double ScanViewAnimationFlashOpacity { get => _scanViewAnimationFlashOpacity; set => Set(ref _scanViewAnimationFlashOpacity, value); }
        /// <summary>State of the check-all filter box (ComboBoxType).</summary>
        public int ComboBoxIndex { get => _comboBoxIndex; set => Set(ref _comboBoxIndex, value); }

        /// <summary>Keys of the dictionary the filter boxes pass: the changed check state and the entry.</summary>
        public object SelectedTextIndex { get; } = nameof(SelectedTextIndex);
        /// <summary>
        /// Both keys are strings equal to their property names. The dictionary compares keys by
        /// string equality, so the view may build it with the same strings.
        /// </summary>
        public object ComboBoxTextKey { get; } = nameof(ComboBoxTextKey);

        /// <summary>Levels passed on the way down, the topmost first.</summary>
        public ObservableCollection<DiskLevelItem> LevelLeftVMs { get; } = new ObservableCollection<DiskLevelItem>();

        /// <summary>The items of the delete context menu.</summary>
        public List<DeleteOptionItem> DeleteOptions { get; }

        /// <summary>The program's version, for crash reports.</summary>
        public string Version => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        #endregion

        #region 扫描状态

        /// <summary>
        /// Cancels lock-check waits and the post-scan workers; a new source replaces it at each
        /// scan start.
        /// </summary>
        private CancellationTokenSource _cancellationDel = new CancellationTokenSource();
        private CancellationTokenSource CancellationDel => _cancellationDel;
        /// <summary>
        /// Stops the root-adding loops between roots; the builder is given its token too.
        /// </summary>
        private CancellationTokenSource CancellationDelScan { get; set; } = new CancellationTokenSource();
        private readonly object StopLock = new object();
        /// <summary>
        /// Set under StopLock by whichever part ends the scan first, and reset to false at scan
        /// start.
        /// </summary>
        private bool haveFinished;
        /// <summary>
        /// A new queue replaces it each scan; the stop step marks it complete for adding.
        /// </summary>
        private BlockingCollection<DiskFileSystemItem> ItemQueue = new BlockingCollection<DiskFileSystemItem>();
        /// <summary>
        /// Shared by all cleans; its TransitionState is on while a lock check runs.
        /// </summary>
        private readonly FileLockMonitor fileLockMonitor = new FileLockMonitor();

        /// <summary>Root of the folder scan; SetTotalSize works out its sizes.</summary>
        private DiskFileSystemItem DefinedFileSystemItem { get; set; }
        /// <summary>
        /// Holds the root's own SetTotalSize delegate, bound to the root it was read from.
        /// </summary>
        private Action SetTotalSize { get; set; }
        /// <summary>The folders the folder scan analyses.</summary>
        private ObservableCollection<DiskFileSystemItem> LoadFolderList { get; set; } = new ObservableCollection<DiskFileSystemItem>();
        /// <summary>The places scanned (drives or folders), as tree items.</summary>
        private List<DiskFileSystemItem> SelectedDirs { get; set; } = new List<DiskFileSystemItem>();

        /// <summary>The media preview's player (the preview page sets it); null while none plays.</summary>
        public IVideoViewer VideoViewer { get; set; }

        /// <summary>Asks for one item to be cleaned with the locked-file handling of Action_Clear.</summary>
        private event Action<DiskFileSystemItem> OnActionClear;

        #endregion

        #region 扫描引擎

        /// <summary>
        /// Readies a new scan: fresh cancellation, empty lists, the scan animation shown.
        /// </summary>
        private void DiskFileSystemPoolWindowStart()
        {
            // Runs first in each scan. It creates new cancellation sources (the builder takes the
            // new scan token) and a new queue, resets haveFinished, zeroes counts and progress,
            // empties the hand-chosen folders and all lists, and shows the scan animation.
            _cancellationDel = new CancellationTokenSource();
            CancellationDelScan = new CancellationTokenSource();
            SystemBuilder.CancellationToken = CancellationDelScan.Token;
            ItemQueue = new BlockingCollection<DiskFileSystemItem>();
            haveFinished = false;
            ScanCount = 0;
            Progress = 0;
            SystemBuilder.ManualChooseDir.Clear();
            TreeMapDiskFiles = new ObservableCollection<DiskFileSystemItem>();
            OpMapDiskFiles = new ObservableCollection<DiskFileSystemItem>();
            LevelLeftVMs.Clear();
            CurrentDiskFile = null;
            ScanViewFlashVisibility = Visibility.Visible;
            ScanViewAnimationFlashVisibility = Visibility.Visible;
            ScanViewTextVisibility = Visibility.Collapsed;
            UIProgressBar_Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Ends the scan state once the tree is done.
        /// </summary>
        private void DiskFileSystemPoolWindowStop()
        {
            // Called from the stop thread. Status and taskbar are set on that thread; the count
            // line and totals are updated on the UI thread.
            DiskScanStatus = DiskScanStatus.Complete;
            TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.NoProgress);
            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                UIFileOpCount_Visibility = Visibility.Visible;
                RaisePropertyChanged(() => ScanSizeStr);
            });
        }

        /// <summary>
        /// The quick preview loads per selected file (preview page); nothing is prepared ahead.
        /// </summary>
        private void LoadPreViewQuick()
        {
        }

        /// <summary>
        /// Empties the big-file list of the last scan before the new one fills it.
        /// </summary>
        private void ThreadBackgroundDB()
        {
            // Hands over a copy of AllFiles, so the builder removes every entry of the last scan.
            FileBuilder.RemoveSizeCount(FileBuilder.AllFiles.ToList());
        }

        /// <summary>
        /// The folders to leave out, as full paths without a trailing separator.
        /// </summary>
        private List<string> UAdjustIgnoreDir(HashSet<string> ignoreDir)
        {
            // Blank entries are skipped. Every other path is trimmed, made absolute and stripped
            // of its trailing separator, so " D:\Temp\ " becomes "D:\Temp". A path that
            // GetFullPath rejects is logged and left out.
            var result = new List<string>();
            foreach (var dir in ignoreDir.Where(a => !string.IsNullOrWhiteSpace(a)))
            {
                try
                {
                    result.Add(TrimDir(Path.GetFullPath(dir.Trim())));
                }
                catch (Exception e)
                {
                    LogHitHelper.Instance.Error(dir, e);
                }
            }
            return result;
        }

        private static string TrimDir(string path)
        {
            // null and one-character strings are returned unchanged. "C:\" becomes "C:", so a
            // drive root matches whether it is written with or without the separator.
            return path != null && path.Length > 1 ? path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) : path;
        }

        /// <summary>
        /// Scans every drive of the drive list (the chosen one, or all) into the tree.
        /// </summary>
        private ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>> RefreshTask(List<string> ignoredDirs)
        {
            // Drive entries without a DriveInfo are skipped.
            var drives = DiskLevelItems.Where(a => a.DiskTypeStatus == DiskTypeStatus.Disk && a.Drive != null).ToList();
            var chosen = drives.Where(a => a.IsChecked).ToList();
            // The checked drives are scanned if there are any; otherwise every drive in the list.
            var roots = (chosen.Count > 0 ? chosen : drives).Select(a => a.Drive.Name).ToList();
            SystemBuilder.Clear();
            for (var i = 0; i < roots.Count && !CancellationDelScan.IsCancellationRequested; i++)
            {
                SystemBuilder.AddOrUpdateDirectory(roots[i]);
                // With three roots, progress reads about 41.7, 58.3 and 75 after each one. A
                // cancel stops before the next root, and the roots added so far still go to
                // DirRoot.
                Progress = 25 + 50.0 * (i + 1) / roots.Count;
            }
            return DirRoot(ignoredDirs, false);
        }

        /// <summary>
        /// Registers the chosen folders and scans them into the tree on a worker; null when none
        /// of them exists.
        /// </summary>
        private Task StartTask(List<string> chosenDirs)
        {
            // Keeps existing folders only and drops duplicates, ignoring case. An empty result
            // returns null, which the caller treats as nothing to scan.
            var folders = chosenDirs.Where(Directory.Exists).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (folders.Count == 0)
            {
                return null;
            }
            foreach (var folder in folders)
            {
                // Each folder also gets a plain item named after its last path part. The trailing
                // separator is removed first, so "D:\Work\" gives "Work".
                LoadFolderList.Add(new DiskFileSystemItem { Name = Path.GetFileName(TrimDir(folder)), FullPath = folder, IsDirectory = true });
            }
            var token = CancellationDelScan.Token;
            // Task.Run with the scan token: a cancel before the task starts leaves it cancelled
            // without running, and the loop also stops between folders. Two folders give progress
            // 50, then 75.
            return Task.Run(delegate
            {
                SystemBuilder.Clear();
                for (var i = 0; i < folders.Count && !token.IsCancellationRequested; i++)
                {
                    SystemBuilder.AddOrUpdateDirectory(folders[i]);
                    Progress = 25 + 50.0 * (i + 1) / folders.Count;
                }
            }, token);
        }

        /// <summary>
        /// Takes the ignored folders out of the tree built so far, works out its sizes and gives
        /// each scanned place with its tree item.
        /// </summary>
        private ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>> DirRoot(List<string> ignoredDirs, bool isFolder)
        {
            var result = new ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>>();
            // The lock keeps this pruning and sizing apart from the removals made by cleans.
            lock (_diskDataLock)
            {
                var root = SystemBuilder.Root;
                // With no tree yet the result is empty, so the totals step builds from nothing.
                if (root == null)
                {
                    return result;
                }
                // Ignored folders are found anywhere in the tree. Paths are compared after
                // trimming the trailing separator, ignoring case.
                var ignored = root.GetFilesFromLoopFolder()
                    .Where(a => a.IsDirectory && ignoredDirs.Contains(TrimDir(a.FullPath), StringComparer.OrdinalIgnoreCase)).ToList();
                foreach (var item in ignored)
                {
                    SystemBuilder.RemoveItem(item);
                }
                SystemBuilder.GetLiveHierarchy();
                if (isFolder)
                {
                    DefinedFileSystemItem = root;
                    SetTotalSize = DefinedFileSystemItem.SetTotalSize;
                }
                // One entry per child of the root, keyed by its path, each holding a one-item
                // list. A root with no children gives an empty result.
                foreach (var item in root.Children ?? new List<DiskFileSystemItem>())
                {
                    result[new DiskFileSystemPoolConstRuleParameter(item.FullPath)] = new List<DiskFileSystemItem> { item };
                }
            }
            return result;
        }

        /// <summary>
        /// Totals of the scan: the big-file list, the file count and the treemap of the places
        /// scanned (the place itself when only one was).
        /// </summary>
        private void InitFileDic(ConcurrentDictionary<DiskFileSystemPoolConstRuleParameter, List<DiskFileSystemItem>> dict)
        {
            // Flattens the entries into one list of places. It becomes SelectedDirs, the top level
            // that back steps return to.
            var roots = dict.Values.SelectMany(a => a).ToList();
            FileBuilder.Build(roots);
            SelectedDirs = roots;
            ScanCount = FileBuilder.AllFiles.Count;
            Progress = 90;
            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                // With one place scanned, the page opens inside it. With several, they are listed
                // side by side at the top level, with no current folder.
                if (roots.Count == 1)
                {
                    SetTreeMapFile(roots[0]);
                }
                else
                {
                    ShowLevel(null, roots);
                }
                RaisePropertyChanged(() => ScanSizeStr);
            });
        }

        /// <summary>
        /// Goes down into a folder (its treemap and list); a file becomes the selected item.
        /// </summary>
        private void SetTreeMapFile(DiskFileSystemItem file)
        {
            // Null is ignored. A file only becomes selected, and the level shown stays.
            if (file == null)
            {
                return;
            }
            if (!file.IsDirectory)
            {
                SelectedFile = file;
                return;
            }
            ShowLevel(file, file.Children ?? new List<DiskFileSystemItem>());
        }

        /// <summary>
        /// Goes up one level from the list shown; at the top the places scanned are shown.
        /// </summary>
        private void SetTreeMapFile(ObservableCollection<DiskFileSystemItem> files)
        {
            // Goes to CurrentDiskFile's parent. With no current folder, or when the parent is the
            // tree's root, the top level of scanned places is shown.
            var parent = CurrentDiskFile?.Parent;
            if (parent == null || parent == SystemBuilder.Root)
            {
                ShowLevel(null, SelectedDirs);
                return;
            }
            SetTreeMapFile(parent);
        }

        private void ShowLevel(DiskFileSystemItem folder, IEnumerable<DiskFileSystemItem> items)
        {
            // Items sorted by Size, biggest first, for both the treemap and the list.
            var list = items.OrderByDescending(a => a.Size).ToList();
            if (OpMapDiskFiles != null)
            {
                // The handler is taken off the old collection before it is replaced, so edits to
                // the old one no longer trigger a recount.
                OpMapDiskFiles.CollectionChanged -= OpMapDiskFilesOnCollectionChanged;
            }
            CurrentDiskFile = folder;
            TreeMapDiskFiles = new ObservableCollection<DiskFileSystemItem>(list);
            OpMapDiskFiles = new ObservableCollection<DiskFileSystemItem>(list);
            OpMapDiskFiles.CollectionChanged += OpMapDiskFilesOnCollectionChanged;
            CurrentView = SortedView(OpMapDiskFiles);
            LevelLeftVMs.Clear();
            if (folder != null)
            {
                // The path bar lists the folder's ancestors, without the tree's root, followed by
                // the folder itself.
                foreach (var level in folder.ParentsReverse.Where(a => a != SystemBuilder.Root).Concat(new[] { folder }))
                {
                    LevelLeftVMs.Add(new DiskLevelItem(level));
                }
            }
            ScanView_Back_Visibility = folder == null ? Visibility.Collapsed : Visibility.Visible;
            UIGridMain_Visibility = Visibility.Visible;
            UIGridTreeMap_Visibility = Visibility.Visible;
            UIFileOpCount_Visibility = Visibility.Visible;
            DiskDeleteAllCommand_Visibility = Visibility.Visible;
            // Counts and the clean button are recomputed for the new level.
            UpdateOptionSize();
            DiskDeleteAllCommandState();
        }

        /// <summary>
        /// The list as the page shows it, biggest first.
        /// </summary>
        private ICollectionView SortedView(ObservableCollection<DiskFileSystemItem> files)
        {
            // The view tracks the collection, so adds and removes appear at once in sorted order.
            var view = new ListCollectionView(files);
            view.SortDescriptions.Add(new SortDescription(nameof(DiskFileSystemItem.Size), ListSortDirection.Descending));
            return view;
        }

        /// <summary>
        /// After an item was checked or unchecked: a folder passes its state to everything in it,
        /// a checked folder above it holding an unchecked file is unchecked, then the
        /// "N files, size" sum and the clean button follow.
        /// </summary>
        private void SetSelectionState(IEnumerable<DiskFileSystemItem> files)
        {
            if (files == null)
            {
                return;
            }
            // Util.LastSelectItem is the item last toggled. Calling SetFlag with its own state
            // passes that state on, but only when the item is in the list given. Of
            // OnSelectChanged's two calls, only the one with the matching list does this.
            if (Util.LastSelectItem is DiskFileSystemItem changed && files.Contains(changed))
            {
                changed.SetFlag(changed.IsFlag);
            }
            if (OpMapDiskFiles == null)
            {
                return;
            }
            // Sums and button state follow the new flags.
            UpdateOptionSize();
            DiskDeleteAllCommandState();
            RaisePropertyChanged(() => OpSizeStr);
        }

        /// <summary>
        /// Sizes changed: the totals shown follow.
        /// </summary>
        private void OnSizeUpdata(object sender, EventArgs e)
        {
            // Queued on the UI thread; the checked sums are recomputed only while a level is
            // shown.
            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                RaisePropertyChanged(() => ScanSizeStr);
                if (OpMapDiskFiles != null)
                {
                    UpdateOptionSize();
                    RaisePropertyChanged(() => OpSizeStr);
                }
            });
        }

        /// <summary>
        /// The open-file monitor finished: the scan stops once.
        /// </summary>
        private void OnProcessScanFinish(object sender, EventArgs e)
        {
            // Returns when the stop step already ran for this scan. Otherwise it marks the step as
            // run, under StopLock, before starting it.
            lock (StopLock)
            {
                if (haveFinished)
                {
                    return;
                }
                haveFinished = true;
                StopProcessScan();
            }
        }

        #endregion

        #region 清理

        /// <summary>
        /// One-click clean: every checked item of the tree (and the folders checked by hand), a
        /// folder taking what is in it, with the clean mode chosen.
        /// </summary>
        private void CallBackDiskFile()
        {
            var root = SystemBuilder.Root;
            // Every checked item anywhere in the tree; undecided (null) items are left out.
            var files = root == null ? new List<DiskFileSystemItem>() : root.GetFilesFromLoopFolder().Where(a => a.IsFlag ?? false).ToList();
            // Checked hand-chosen folders not yet in the list are added.
            files.AddRange(SystemBuilder.ManualChooseDir.Where(a => (a.IsFlag ?? false) && !files.Contains(a)));
            // Items with an ancestor in the list are dropped, so a checked folder is cleaned once
            // with all it holds. A checked folder plus a checked file inside it leaves only the
            // folder.
            files = files.Where(a => !a.ParentsReverse.Any(b => files.Contains(b))).ToList();
            // SelectRubbish makes IntelligentCleanSelectd clean rather than delete.
            DiskScanStatus = DiskScanStatus.SelectRubbish;
            IntelligentCleanSelectd(files);
        }

        /// <summary>Cleans one item, minding files another program holds open.</summary>
        private void ActionClear(DiskFileSystemItem file)
        {
            // Raises the event; the constructor subscribed UOnActionClear to it.
            OnActionClear?.Invoke(file);
        }

        private void ActionClear(List<DiskFileSystemItem> files)
        {
            foreach (var file in files)
            {
                ActionClear(file);
            }
        }

        /// <summary>Deletes one item permanently at once, without the open-file check.</summary>
        private async void ActionDelete(DiskFileSystemItem file)
        {
            if (file.IsDirectory)
            {
                // The list overload does not await this, so deletes of several items overlap. A
                // folder counts its TotalFileCount; a file counts 1.
                await RemoveDirectoryOption(file, file.TotalFileCount);
            }
            else
            {
                await RemoveFileOption(file, 1);
            }
        }

        private void ActionDelete(List<DiskFileSystemItem> files)
        {
            foreach (var file in files)
            {
                ActionDelete(file);
            }
        }

        private void UOnActionClear(DiskFileSystemItem file)
        {
            // Sets this clean's item before the call. Action_Clear runs synchronously up to its
            // first await, so the value is already in place when it is read.
            CleanTask = file;
            Action_Clear();
        }

        /// <summary>Sizes of an item about to be cleaned, from what it holds.</summary>
        private void SetProcessSizeOrFileCount(DiskFileSystemItem file)
        {
            file?.SetTotalSize();
        }

        /// <summary>Nothing is kept of an item about to be cleaned.</summary>
        private void SaveTreeMapItem(DiskFileSystemItem file)
        {
        }

        /// <summary>An item cleaned away leaves the treemap and the list; one still there stays.</summary>
        private void InCallBackDiskFile(DiskFileSystemItem file)
        {
            // Checked on the calling thread; the removal from both collections is queued on the UI
            // thread.
            if (!IsRemoved(file))
            {
                return;
            }
            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                TreeMapDiskFiles?.Remove(file);
                OpMapDiskFiles?.Remove(file);
            });
        }

        /// <summary>
        /// An item gone from the disk leaves the tree and the big-file list, and the sizes above it
        /// are worked out anew; an item still there stays.
        /// </summary>
        private void RemoveSizeOrDeleteItemLock(DiskFileSystemItem file)
        {
            // Nothing happens for a null item or one still on disk.
            if (file == null || !IsRemoved(file))
            {
                return;
            }
            lock (_diskDataLock)
            {
                // A folder takes every entry under it out of the big-file list; a file removes
                // only itself. Then the item leaves the tree and the hierarchy is rebuilt, all
                // under the lock.
                FileBuilder.RemoveSizeCount(file.IsDirectory ? file.GetFilesFromLoopFolder() : new List<DiskFileSystemItem> { file });
                SystemBuilder.RemoveItem(file);
                SystemBuilder.GetLiveHierarchy();
            }
            // Size listeners are signalled outside the lock.
            Util.SizeUpdata(this);
        }

        /// <summary>True once the item is no longer where the scan found it (deleted or moved away).</summary>
        private static bool IsRemoved(DiskFileSystemItem file)
        {
            // Both tests are needed because an item may be a file or a folder. A path that is
            // neither counts as removed, whether the item was deleted, recycled or moved.
            return !File.Exists(file.FullPath) && !Directory.Exists(file.FullPath);
        }

        /// <summary>Progress after an item was cleaned; the level shown is drawn anew when asked.</summary>
        private void ActionClearShowProgress(DiskFileSystemItem file, bool refresh = false)
        {
            // Queued on the UI thread: the scan count follows the shrunken big-file list, and the
            // removed-totals line is refreshed.
            UIDispatcher.EnvokeOnUIThreadAsync(delegate
            {
                ScanCount = FileBuilder.AllFiles.Count;
                RaisePropertyChanged(() => RemoveSizeStr);
                if (refresh && CurrentDiskFile != null)
                {
                    SetTreeMapFile(CurrentDiskFile);
                }
            });
        }

        private void ActionClearBigFileShowProgress(int removeCount, int index)
        {
            Progress = Math.Min(100, removeCount * 100.0 / Math.Max(1, FileBuilder.AllFiles.Count + removeCount));
        }

        /// <summary>
        /// True when the move-to folder's drive keeps at least MiniCapacity bytes free after the
        /// items moved there; other clean modes take no space.
        /// </summary>
        private bool IsSatisfy(long size)
        {
            // Recycle bin and delete modes always pass, and so does move-to mode with no target
            // set.
            if (CleanType != CleanType.MoveToDirectory || string.IsNullOrEmpty(Settings.Default.CleanMoveToPath))
            {
                return true;
            }
            try
            {
                var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Settings.Default.CleanMoveToPath)));
                // Example: with 10 GB free, 3 GB to move and a MiniCapacity of 5 GB, 7 GB remains
                // and the test passes; with 9 GB to move it fails. A drive that cannot be read
                // also fails.
                return drive.AvailableFreeSpace - size >= Settings.Default.MiniCapacity;
            }
            catch (Exception e)
            {
                LogHitHelper.Instance.Error(Settings.Default.CleanMoveToPath, e);
                return false;
            }
        }

        /// <summary>
        /// The date a dated folder name stands for ("2023-05-01", "20230501", "2023.05.01");
        /// DateTime.MaxValue when the name is none.
        /// </summary>
        private DateTime Date(string name)
        {
            // Parsing is exact and culture-invariant. A name with extra text, such as a suffix,
            // gives DateTime.MaxValue, which is never up to now, so OnAllDelete leaves that folder
            // out.
            string[] formats = { "yyyy-MM-dd", "yyyyMMdd", "yyyy.MM.dd", "yyyy_MM_dd" };
            return DateTime.TryParseExact(name, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date
                : DateTime.MaxValue;
        }

        /// <summary>
        /// Folders dropped on the ignore area join the folders the drive scan leaves out.
        /// </summary>
        private void AddToIgnoreDirs(List<string> paths)
        {
            foreach (var path in paths.Where(Directory.Exists))
            {
                if (!Settings.Default.DiskIgnoreDir.Contains(path))
                {
                    Settings.Default.DiskIgnoreDir.Add(path);
                }
            }
        }

        /// <summary>
        /// A folder of the path bar was chosen: the page goes to it.
        /// </summary>
        private Task DiskOpMapFolderPathChangedFromDialog(object item)
        {
            // Accepts a tree item or a path-bar entry (its DiskFile). Anything else, null
            // included, shows the top level of scanned places.
            var folder = item as DiskFileSystemItem ?? (item as DiskLevelItem)?.DiskFile;
            if (folder == null)
            {
                ShowLevel(null, SelectedDirs);
            }
            else
            {
                SetTreeMapFile(folder);
            }
            // Completes at once, so the awaiting command handler continues synchronously.
            return Task.CompletedTask;
        }

        /// <summary>
        /// An item was double-clicked: it is shown in the file manager.
        /// </summary>
        private void DiskOpMapDoubleFolderPathChanged(object item)
        {
            // Only items with a path are opened.
            if (item is DiskFileSystemItem file && !string.IsNullOrEmpty(file.FullPath))
            {
                StartExplorer(file);
            }
        }

        #endregion

        #region 类型

        /// <summary>One item of the delete context menu.</summary>
        public class DeleteOptionItem
        {
            /// <summary>
            /// The text of the menu entry and the work it starts.
            /// </summary>
            public string Header { get; set; }
            public Action DeleteOption { get; set; }
        }

        /// <summary>The media preview's player, as the clean steps stop it.</summary>
        public interface IVideoViewer
        {
            /// <summary>
            /// Whether a video is playing now; the delete steps compare paths only in that case.
            /// </summary>
            bool IsPlaying();
            NowPlayingItem ONowPlayingItem { get; }
            void Stop();
        }

        public class NowPlayingItem
        {
            /// <summary>
            /// Full path of the item playing, compared with the path of the item being deleted.
            /// </summary>
            public string sDirOrFullFileName { get; set; }
        }

        #endregion
    }
}
