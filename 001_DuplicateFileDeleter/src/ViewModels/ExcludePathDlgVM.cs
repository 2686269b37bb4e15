/*
 * Backs a dialog that edits the list of folders a scan skips. The list is the shared
 * Scan.ExceptFolders collection, and the load command binds it to ExcludePath. The add and remove
 * commands edit that collection directly. The save command flattens it into a ';'-terminated
 * string, stores it under the "ExcludePath" config key, and rebuilds Scan.ExceptFolderName from
 * that string. The load command must run before save, because save walks the excludePath field,
 * which stays null until load assigns it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DuplicateFileDeleter.Dialogs;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Scan;
using Microsoft.WindowsAPICodePack.Dialogs;
using TS.MvvmLight.Command;
using System.Windows.Controls;

namespace DuplicateFileDeleter.ViewModels
{
    public class ExcludePathDlgVM : VMBase
    {
        #region Field

        private PathDataModel selectPath;
        private ObservableCollection<PathDataModel> excludePath;
        /// <summary>
        /// Defaults to 0, so on load the first branch normally re-raises it rather than calling
        /// IndexCalculation.
        /// </summary>
        private int selectIndex;
        private bool isSubtractEnabled = true;

        private object toolTipContent;
        #endregion

        #region Command

        #region ToolTip ExecuteSaveExcludePath
        /// <summary>
        /// ToolTip ExecuteSaveExcludePath
        /// </summary>
        public DelegateCommand ExecuteSaveExcludePath
        {
            get
            {
                // Each read of the property builds a new command object around the same lambda.
                return new DelegateCommand(obj =>
                {
                    // Example: entries C:\A and D:\B give "C:\A;D:\B;". An empty list leaves "",
                    // and that empty value is stored as well.
                    var result = string.Empty;
                    //得到以 ; 分割的字符     
                    foreach (var path in excludePath)
                    {
                        result += path.PathString + ";";
                    }
                    // 保存结果
                    SQLiteConfigHelper.SetValue("ExcludePath", result);
                    _logger.Log(NLog.LogLevel.Debug, "排除路径保存结果: {0}", result);

                    // 排除路径
                    Scan.ExceptFolderName.Clear();
                    // The clear above runs in every case, so an empty saved string leaves
                    // Scan.ExceptFolderName empty instead of keeping old names.
                    if (!string.IsNullOrEmpty(result))
                    {
                        // The trailing ';' would give an extra empty element; it is dropped.
                        var excepts = result.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        _logger.Log(NLog.LogLevel.Debug, "排除路径分割数目: {0}", excepts.Length);
                        foreach (var path in excepts)
                        {
                            Scan.ExceptFolderName.Add(path);
                            _logger.Log(NLog.LogLevel.Debug, "排除路径分割具体: {0}", path);
                        }
                    }
                    _logger.Log(NLog.LogLevel.Debug, "排除路径保存全部: {0}", Scan.ExceptFolderName.Count);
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
                    // The picker accepts several folders at once; cancelling it adds nothing.
                    CommonOpenFileDialog dialog = new CommonOpenFileDialog() { IsFolderPicker = true, Multiselect = true };
                    if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                    {
                        foreach (var filePath in dialog.FileNames)
                        {
                            // Membership is checked against the live collection, so a folder that
                            // is already listed, or picked twice in one go, is added only once.
                            // PathHelper.IsEqual decides whether two path strings match. Additions
                            // are not persisted until the save command runs.
                            if (!Scan.ExceptFolders.Any(path => TS.Common.Helper.PathHelper.IsEqual(path.PathString, filePath)))
                            {
                                Scan.ExceptFolders.Add(new PathDataModel(filePath));
                            }
                        }
                    }
                }, null);
            }
        }
        #endregion

        #region ToolTip ExecuteSubtractExcludePath
        /// <summary>
        /// ToolTip ExecuteSubtractExcludePath
        /// </summary>
        public DelegateCommand ExecuteSubtractExcludePath
        {
            get
            {
                return new DelegateCommand(obj =>
                {
                    // Only entries flagged IsSelected are removed. Any answer other than OK leaves
                    // the list as it was.
                    var result = YesNoDialog.ShowDialog("是否确定移除所选的排除项？", "Yes", "No");
                    // 用户确定操作
                    if (result == YesNoDialogResult.OK)
                    {
                        // 找到选中移除项
                        var removePathes = new List<PathDataModel>();
                        // Selected entries are gathered into a separate list first, so the
                        // collection is not changed while it is being walked.
                        Scan.ExceptFolders.ForEach(path =>
                        {
                            if (path.IsSelected)
                            {
                                removePathes.Add(path);
                            }
                        });
                        // 移除项
                        removePathes.ForEach(c => { Scan.ExceptFolders.Remove(c); });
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
                    // Assigns the shared collection itself, so edits made here show up wherever
                    // Scan.ExceptFolders is used.
                    ExcludePath = Scan.ExceptFolders;

                    // A non-negative index is re-assigned only to raise its change notification. A
                    // negative one falls back to selecting the first entry.
                    if (selectIndex >= 0)
                    {
                        SelectIndex = selectIndex;
                    }
                    else
                    {
                        IndexCalculation();
                    }
                });
            }
        }
        #endregion


        #endregion

        #region Property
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

        #endregion

        #region 命令方法、静态方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExcludePathDlgVM()
        {
        }

        /// <summary>
        /// 索引复位
        /// </summary>
        private void IndexCalculation()
        {
            // With an empty list nothing changes, and SelectIndex keeps its value. Otherwise the
            // first entry is flagged and index 0 is chosen.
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
    }
}
