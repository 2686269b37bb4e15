/*
 * Drives the scan settings dialog: the path-choice mode, the excluded folders, the file-type and
 * attribute checkboxes, and the similarity threshold. Most of this state lives outside the view
 * model: the path mode in TempConfig, the excluded folders in the shared Scan.ExceptFolders
 * collection (persisted as a ';'-terminated config string), and the scan options in the
 * ScanParameter singleton. The load command copies these values into bound properties. The
 * file-type command writes every checkbox back through SaveScanParameter, while the threshold
 * setter writes through at once. Dropping folders or folder shortcuts also adds exclusions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DuplicateFileDeleter.BLL.Config;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.PageToken;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Scan;
using Microsoft.WindowsAPICodePack.Dialogs;
using TS.MvvmLight.Command;
using System.Windows.Controls;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;

namespace DuplicateFileDeleter.ViewModels
{
    public class FileScanSettingDlgVM : VMBase, TS.ControlLibV2.Interfaces.IDragDropFiles
    {
        #region Field

        /// <summary>
        /// Set in the constructor to whether Scan.ExceptFolders was empty at that moment, and
        /// re-raised by the load command.
        /// </summary>
        private bool isNullExcludePath = false;
        private object _toolTipContent;

        #region 单选路径
        public FileCategory UserOpenFileTypeDlg;
        

        //选择按钮
        private PathChoicePageToken _selectType;

        private bool isSubtractEnabled = true;
        #endregion

        #region 排除路径
        private PathDataModel selectPath;
        private ObservableCollection<PathDataModel> excludePath;
        private int selectIndex;

        #endregion

        #region 文件类型
        /// <summary>
        /// The hidden, zero-byte and system boxes reach ScanParameter only when SaveScanParameter
        /// runs, which happens in the file-type command. Their setters alone store nothing.
        /// </summary>
        private bool isCBHiddenFiles;
        private bool isCBZerobyte;
        private bool isCBSystemFile;

        /// <summary>
        /// Content mode is on when specific categories are chosen instead of All.
        /// </summary>
        private bool isRadioContent;
        private bool isRadioAll;

        private bool isCBOtherType;
        private bool isCBVideoType;
        private bool isCBAudioType;
        private bool isCBPicture;
        private bool isCBDocument;
        private bool isCBAllFileType;
        #endregion

        #region 其他界面设置
        /// <summary>
        /// Backs SimlarThreshold, whose setter mirrors every change into
        /// ScanParameter.SimilarThreshold.
        /// </summary>
        private int threshold;
        #endregion

        #endregion

        #region 命令
        #region ExcuteFileTypeSetting
        /// <summary>
        /// ExcuteFileTypeSetting
        /// </summary>
        public DelegateCommand<object> ExcuteFileTypeSetting
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    // Ticking All (parameter "All") clears the categories; a ticked category
                    // switches to content mode and clears All.
                    if ("All".Equals(obj))
                    {
                        // Unticking All changes no other box, but the parameters are still saved
                        // below.
                        if (IsCBAll)
                        {
                            // Assigned through the properties so the view is told about each
                            // change.
                            IsRadioContent = IsCBOther = IsCBVideo = IsCBAudio = IsCBPicture = IsCBDocument = false;
                        }
                    }
                    else
                    {
                        // The fields are passed by reference so checkChoose can read each box; the
                        // boxes themselves keep their values. Example: with All ticked, ticking
                        // Picture turns content mode on and clears All, and the save then stores
                        // only the Photo category.
                        checkChoose(ref isCBOtherType);
                        checkChoose(ref isCBVideoType);
                        checkChoose(ref isCBAudioType);
                        checkChoose(ref isCBPicture);
                        checkChoose(ref isCBDocument);
                    }
                    // Runs for both branches, so every click writes all checkbox states into
                    // ScanParameter.
                    SaveScanParameter();
                });
            }
        }
        #endregion
        

        #region ToolTip ExecuteSaveExcludePath
        /// <summary>
        /// ToolTip ExecuteSaveExcludePath
        /// </summary>
        public DelegateCommand ExecuteSaveExcludePath
        {
            get
            {
                return new DelegateCommand(obj =>
                {
                    var result = string.Empty;
                    //得到以 ; 分割的字符     
                    foreach (var path in excludePath)
                    {
                        // Same ';'-terminated format as the exclude dialog: "A;B;" for two
                        // folders; the split drops the final empty entry.
                        result += path.PathString + ";";
                    }
                    // 保存结果
                    SQLiteConfigHelper.SetValue("ExcludePath", result);

                    // 保存完成后需要修改Plugin中的Scan中值
                    Scan.ExceptFolderName.Clear();
                    // Because the clear runs before this test, an empty list leaves
                    // Scan.ExceptFolderName empty.
                    if (!string.IsNullOrEmpty(result))
                    {
                        string[] excepts = result.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var path in excepts)
                        {
                            Scan.ExceptFolderName.Add(path);
                        }
                    }
                }, null);
            }
        }

        #endregion

        #region ExecuteAddExcludePath
        /// <summary>
        /// ExecuteAddExcludePath
        /// </summary>
        public DelegateCommand ExecuteAddExcludePath
        {
            get
            {
                return new DelegateCommand(obj =>
                {
                    // The dialog is shown on the calling thread. Only the duplicate check and the
                    // queueing move to a background task.
                    CommonOpenFileDialog dialog = new CommonOpenFileDialog() { IsFolderPicker = true, Multiselect = true };
                    if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        Task.Run(() =>
                        {
                            //外部预先检查，减少UI刷新列表次数
                            List<string> dialogFilesToAdd = new List<string>();

                            //排除类别//虚拟硬盘//快捷方式
                            foreach (var filePath in dialog.FileNames)
                            {
                                // This first pass reads Scan.ExceptFolders off the UI thread to
                                // decide whether any dispatcher work is needed. If every picked
                                // folder is already listed, nothing is queued.
                                if (null == Scan.ExceptFolders.FirstOrDefault(path =>
                                    TS.Common.Helper.PathHelper.IsEqual(path.PathString, filePath)))
                                {
                                    dialogFilesToAdd.Add(filePath);
                                }
                            }

                            if (dialogFilesToAdd.Count > 0)
                            {
                                QKException.Act(() =>
                                {
                                    // BeginInvoke queues the additions on the UI thread without
                                    // waiting, so the background task does not block on the list
                                    // update.
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        foreach (var filePath in dialogFilesToAdd)
                                        {
                                            // Checked again because the collection may have
                                            // changed since the first pass, and because the first
                                            // pass does not catch one folder picked twice. Adding
                                            // inside the loop makes the second copy match.
                                            if (!Scan.ExceptFolders.Any(path => TS.Common.Helper.PathHelper.IsEqual(path.PathString, filePath)))
                                            {
                                                Scan.ExceptFolders.Add(new PathDataModel(filePath));
                                            }
                                        }

                                        // Passes an empty property name, which by the
                                        // INotifyPropertyChanged convention means every property
                                        // changed.
                                        Scan.ExceptFolders.RaisePropertyChanged("");
                                    }));
                                });
                            }
                        });
                        
                    }
                }, null);
            }
        }
        #endregion

        #region ToolTip ExecuteSubtractExcludePath
        /// <summary>
        /// ToolTip ExecuteSubtractExcludePath
        /// </summary>
        public DelegateCommand<object> ExecuteSubtractExcludePath
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    // The index is stepped before the confirmation, so it moves even if the user
                    // answers No. Example: with three entries, index 2 becomes 1; with a single
                    // entry, index 0 becomes -1.
                    if (SelectIndex == ExcludePath.Count - 1)
                    {
                        SelectIndex = SelectIndex - 1;
                    }
                    else if (SelectIndex == 0 & ExcludePath.Count > 0)
                    {
                        SelectIndex = 0;
                    }

                    var result = YesNoDialog.ShowDialog("是否确定移除所选的排除项？", "Yes", "No");
                    // 用户确定操作
                    if (result == YesNoDialogResult.OK)
                    {
                        // 找到选中移除项
                        var removePathes = new List<PathDataModel>();
                        // Removal works on the IsSelected flags, not on SelectIndex. Matches are
                        // collected first so the collection is not changed while it is walked.
                        Scan.ExceptFolders.ForEach(path =>
                        {
                            if (path.IsSelected)
                            {
                                removePathes.Add(path);
                            }
                        });

                        // 移除项
                        removePathes.ForEach(c => { Scan.ExceptFolders.Remove(c); });
                        // When entries remain, the first is flagged and SelectIndex returns to 0,
                        // overriding the step above. When the list is empty, the stepped value
                        // stays.
                        IndexCalculation();
                    }
                }, null);

            }
        }
        #endregion


        #region ExecuteDialogLoaded
        /// <summary>
        /// ExecuteDialogLoaded
        /// </summary>
        public DelegateCommand<object> ExecuteDialogLoaded
        {
            get
            {
                return new DelegateCommand<object>(obj =>
                {
                    // 给基本属性赋值
                    SelectType = TempConfig.Instance.PathChoicePageToken;
                    // Binds the shared collection itself. This must come before the index logic
                    // below, which reads excludePath.
                    ExcludePath = Scan.ExceptFolders;
                    // Fills the checkboxes and the threshold from the current ScanParameter
                    // values.
                    LoadScanParameter();

                    // selectIndex keeps its value across loads of the same instance. A
                    // non-negative value is re-raised; a negative one, such as -1 after removing
                    // the last entry, falls back to the first entry.
                    if (selectIndex >= 0)
                    {
                        SelectIndex = selectIndex;
                    }
                    else
                    {
                        IndexCalculation();
                    }
                    // Re-assigning the same value raises its change notification for the freshly
                    // loaded view.
                    IsNullExcludePath = isNullExcludePath;
                });
            }
        }
        #endregion
        #region Minib ExecuteReSettingCmd
        /// <summary>
		/// Command
		/// </summary>
		public DelegateCommand ExecuteReSettingCmd
        {
            get
            {
                return new DelegateCommand(obj =>
                {
                    //1 复原路径选择控件
                    SelectType = PathChoicePageToken.ContainSubfolders;

                    //2 复原排除路径
                    DefaultExceptFolder();

                    //3 复原扫描设置
                    ScanParameter.GetInstance().NotScanZeroByteFile = false;
                    // Defaults: zero-byte files are scanned, hidden and system files are skipped,
                    // the category list holds one Duplicate entry, and the threshold is 90.
                    ScanParameter.GetInstance().NotScanHiddenFile = true;
                    ScanParameter.GetInstance().NotScanSystemFile = true;

                    // Cleared before adding so the list holds only the one default entry.
                    ScanParameter.GetInstance().ExtensionCategory.Clear();
                    ScanParameter.GetInstance().ExtensionCategory.Add(DuplicateFileCategory.Duplicate);

                    ScanParameter.GetInstance().SimilarThreshold = 90;

                    //4 复原设置界面
                    IsCBHiddenFiles = false;
                    // The boxes are reset through their properties only, and are not written back
                    // until the file-type command saves them. Unticked hidden and system boxes
                    // match the NotScan flags set to true above.
                    IsCBZerobyte = false;
                    IsCBSystemFile = false;
                    IsRadioContent = false;
                    IsCBAll = false;
                    IsCBDocument = false;
                    IsCBPicture = false;
                    IsCBAudio = false;
                    IsCBVideo = false;
                    IsCBOther = false;
                    // The setter also writes 90 into ScanParameter again.
                    SimlarThreshold = 90;
                });
            }
        }
        #endregion
        #endregion

        #region 属性

        // SelectType
        public PathChoicePageToken SelectType
        {
            get { return _selectType; }
            set
            {
                // Also written to TempConfig so the chosen path mode outlives this dialog
                // instance.
                _selectType = value;
                TempConfig.Instance.PathChoicePageToken = value;
                RaisePropertyChanged();
            }
        }

        // IsNullExcludePath
        public bool IsNullExcludePath
        {
            get { return isNullExcludePath; }
            set
            {
                isNullExcludePath = value;
                RaisePropertyChanged();
            }
        }

        // SelectPath
        public PathDataModel SelectPath
        {
            get { return selectPath; }
            set
            {
                selectPath = value;
                RaisePropertyChanged();
            }
        }

        // ExcludePath
        public ObservableCollection<PathDataModel> ExcludePath
        {
            get { return excludePath; }
            set
            {
                excludePath = value;
                RaisePropertyChanged();
            }
        }

        // SelectIndex
        public int SelectIndex
        {
            get { return selectIndex; }
            set
            {
                selectIndex = value;
                RaisePropertyChanged();
            }
        }

        // IsSubtractEnabled
        public bool IsSubtractEnabled
        {
            get { return isSubtractEnabled; }
            set { isSubtractEnabled = value; RaisePropertyChanged(); }
        }

        #region 文件类型相关属性

        public bool IsCBHiddenFiles
        {
            get { return isCBHiddenFiles; }
            set { isCBHiddenFiles = value; RaisePropertyChanged(); }
        }

        public bool IsCBZerobyte
        {
            get { return isCBZerobyte; }
            set { isCBZerobyte = value; RaisePropertyChanged(); }
        }

        public bool IsCBSystemFile
        {
            get { return isCBSystemFile; }
            set { isCBSystemFile = value; RaisePropertyChanged(); }
        }

        public bool IsRadioContent
        {
            get { return isRadioContent; }
            set { isRadioContent = value; RaisePropertyChanged(); }
        }

        public bool IsCBOther
        {
            get { return isCBOtherType; }
            set { isCBOtherType = value; RaisePropertyChanged(); }
        }

        public bool IsCBVideo
        {
            get { return isCBVideoType; }
            set { isCBVideoType = value; RaisePropertyChanged(); }
        }

        public bool IsCBAudio
        {
            get { return isCBAudioType; }
            set { isCBAudioType = value; RaisePropertyChanged(); }
        }

        public bool IsCBPicture
        {
            get { return isCBPicture; }
            set { isCBPicture = value; RaisePropertyChanged(); }
        }

        public bool IsCBDocument
        {
            get { return isCBDocument; }
            set { isCBDocument = value; RaisePropertyChanged(); }
        }

        public bool IsCBAll
        {
            get { return isCBAllFileType; }
            set { isCBAllFileType = value; RaisePropertyChanged(); }
        }

        #endregion

        // SimlarThreshold
        public int SimlarThreshold
        {
            get { return threshold; }
            // Unlike the checkboxes, the threshold is stored into ScanParameter on every
            // assignment, including the one made by LoadScanParameter.
            set { threshold = value; ScanParameter.GetInstance().SimilarThreshold = value; RaisePropertyChanged(); }
        }
        #endregion

        #region 命令方法、静态方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public FileScanSettingDlgVM()
        {
            // 初始化ToolTip上的内容
            ToolTipContentInit();
            // 初始化异常路径
            IsNullExcludePath = !Scan.ExceptFolders.Any();
        }

        /// <summary>
        /// 初始化ToolTipContent
        /// </summary>
        private void ToolTipContentInit()
        {
            _toolTipContent = DuplicateFileDeleter.Resources.Strings.FileType;
        }


        /// <summary>
        /// 复位排除路径
        /// </summary>
        private void DefaultExceptFolder()
        {
            // Clears both the folder models and their names, and stores an empty string under the
            // config key so the persisted value matches the cleared lists.
            QKException.Act(() =>
            {
                Scan.ExceptFolders.Clear();
                Scan.ExceptFolderName.Clear();
                SQLiteConfigHelper.SetValue("ExcludePath", "");
            });
        }

        /// <summary>
        /// 取消检查操作
        /// </summary>
        /// <param name="isTicked"></param>
        private void checkChoose(ref bool isTicked)
        {
            // Only a ticked box has an effect; an unticked one does nothing here. Example:
            // unticking the last category leaves content mode on and All off, and
            // SaveScanParameter then falls back to the Duplicate entry.
            if (isTicked)
            {
                IsRadioContent = true;
                IsCBAll = false;
            }
        }

        /// <summary>
        /// 选项显示扫描参数: ticked zero-byte skips empty files, ticked hidden/system takes them in.
        /// </summary>
        private void LoadScanParameter()
        {
            var parameter = ScanParameter.GetInstance();
            // Folds the stored ints into one value with bitwise OR, treating each as a
            // FileCategory bit; an empty list folds to 0. Example: Document and Photo entries give
            // Document|Photo, which is neither None nor All, so content mode shows with those two
            // boxes ticked.
            var categories = (FileCategory)parameter.ExtensionCategory.Aggregate(0, (all, category) => all | category);
            IsCBZerobyte = parameter.NotScanZeroByteFile;
            IsCBHiddenFiles = !parameter.NotScanHiddenFile;
            IsCBSystemFile = !parameter.NotScanSystemFile;
            // Having no categories and having every category both show as All. Any other mix shows
            // content mode.
            IsCBAll = categories == FileCategory.None || categories == FileCategory.All;
            IsRadioContent = !IsCBAll;
            // A category box is ticked only in content mode, so in All mode every category box is
            // cleared.
            IsCBDocument = IsRadioContent && categories.HasFlag(FileCategory.Document);
            IsCBPicture = IsRadioContent && categories.HasFlag(FileCategory.Photo);
            IsCBAudio = IsRadioContent && categories.HasFlag(FileCategory.Audio);
            IsCBVideo = IsRadioContent && categories.HasFlag(FileCategory.Video);
            IsCBOther = IsRadioContent && categories.HasFlag(FileCategory.Other);
            SimlarThreshold = parameter.SimilarThreshold;
        }

        /// <summary>
        /// 选项写入扫描参数, which the next scan reads; no ticked category scans all of them.
        /// </summary>
        private void SaveScanParameter()
        {
            var parameter = ScanParameter.GetInstance();
            // Zero-byte is stored as it is, while hidden and system are inverted: a ticked box
            // clears the NotScan flag.
            parameter.NotScanZeroByteFile = IsCBZerobyte;
            parameter.NotScanHiddenFile = !IsCBHiddenFiles;
            parameter.NotScanSystemFile = !IsCBSystemFile;
            parameter.ExtensionCategory.Clear();
            // The !IsCBAll filter drops every category while All is ticked. Example: with All off
            // and Audio and Video ticked, those two ints are stored; with All on, only the
            // Duplicate entry is stored.
            var ticked = new Dictionary<FileCategory, bool>
            {
                { FileCategory.Document, IsCBDocument }, { FileCategory.Photo, IsCBPicture }, { FileCategory.Audio, IsCBAudio },
                { FileCategory.Video, IsCBVideo }, { FileCategory.Other, IsCBOther },
            }.Where(box => box.Value && !IsCBAll).Select(box => (int)box.Key).ToList();
            parameter.ExtensionCategory.AddRange(ticked.Count > 0 ? ticked : new List<int> { DuplicateFileCategory.Duplicate });
        }

        /// <summary>
        /// 索引复位
        /// </summary>
        private void IndexCalculation()
        {
            // An empty list is left alone, and SelectIndex keeps its value.
            if (excludePath.Count > 0)
            {
                excludePath[0].IsSelected = true;
                SelectIndex = 0;
            }
        }

        /// <summary>
        /// 找文件后缀名对应的FileCategory
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private int SelectExtensionCategory(string extension)
        {
            return DuplicateFileCategory.Documents_Office;
        }

        #endregion

        #region 多文件拖动，接口实现
        public void DropFiles(string name, string[] files)
        {
            //外部预先检查，减少UI刷新列表次数
            List<string> dialogFilesToAdd = new List<string>();

            //排除类别//虚拟硬盘//快捷方式
            foreach (var filePath in files)
            {
                // A dropped folder is queued when it is not already excluded. Dropped paths that
                // are neither a folder nor a file are ignored.
                if (Directory.Exists(filePath))
                {
                    if (!Scan.ExceptFolders.Any(path =>
                        TS.Common.Helper.PathHelper.IsEqual(path.PathString, filePath)))
                    {
                        dialogFilesToAdd.Add(filePath);
                    }
                }
                else if (File.Exists(filePath))
                {
                    // For a file, the Windows shell determines whether it is a shortcut; plain
                    // files are skipped.
                    var shell = new Shell32.Shell();
                    var item = shell.NameSpace(Path.GetDirectoryName(filePath)).ParseName(Path.GetFileName(filePath));
                    if (item == null || !item.IsLink)
                    {
                        continue;
                    }

                    Shell32.ShellLinkObject link = (Shell32.ShellLinkObject)item.GetLink;
                    string linkPath = link.Path;

                    // Only shortcuts that point at folders count. Their targets are added
                    // immediately on the calling thread rather than through the dispatcher queue
                    // used for plain folders below, so they enter the list first.
                    if (Directory.Exists(linkPath))
                    {
                        if (!Scan.ExceptFolders.Any(path =>
                            TS.Common.Helper.PathHelper.IsEqual(path.PathString, linkPath)))
                        {
                            Scan.ExceptFolders.Add(new PathDataModel(linkPath));
                        }
                    }
                }
            }

            // Nothing is dispatched when no plain folder needs adding.
            if (dialogFilesToAdd.Count > 0)
            {
                QKException.Act(() =>
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        foreach (var filePath in dialogFilesToAdd)
                        {
                            // Rechecked on the UI thread. This keeps a folder dropped twice in one
                            // batch, or already added as a shortcut target, from being listed
                            // twice.
                            if (!Scan.ExceptFolders.Any(path => TS.Common.Helper.PathHelper.IsEqual(path.PathString, filePath)))
                            {
                                Scan.ExceptFolders.Add(new PathDataModel(filePath));
                            }
                        }

                        Scan.ExceptFolders.RaisePropertyChanged("");
                    }));
                });
            }
        }
        #endregion
    }
}
