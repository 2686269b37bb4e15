/*
 * Describes one file found by a duplicate scan, built from a local FileInfo, a Google Drive file,
 * an HTTP drive file or a plain path, and carries its feature code, status, selection and group
 * for the result list. GeneraterFeatureCode must run before Code returns anything but null; it
 * also records the code in a static map shared by every instance and thread. Clean later drops the
 * code again. FileStatus and IsSelected keep each other in step through their setters. CompareTo
 * sorts by FilePathIndex, Compare by modification time.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using DuplicateFileDeleter.BLL;
using DuplicateFileDeleter.BLL.Factory;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Models.Scan;
using CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType;
using FileCategory = DuplicateFileDeleter.Enums.DuplicateFile.FileCategory;
using FileStatus = DuplicateFileDeleter.Enums.DuplicateFile.FileStatus;
using SelectItemBindBase = DuplicateFileDeleter.Common.Bases.NotifyPropertyChanged;

namespace DuplicateFileDeleter.Models
{
    public class ScanFileInfo : SelectItemBindBase, IScanFileInfo, IFileInfo, IFileInfoBase, IComparable, IComparer, TS.ControlLibV2.Interfaces.IGroupSubItem
    {
        #region 收集文件類型的 Lang Code
        /// <summary>
        /// Shared by every instance and thread: maps the FileStatus a file had when its code was
        /// generated to a map from full path to code string. Only GeneraterFeatureCode fills it,
        /// and Clean does not touch it, so entries outlive the instance's own FeatureCode.
        /// </summary>
        private static readonly ConcurrentDictionary<FileStatus, ConcurrentDictionary<string, string>> _fileCodesByStatus = new ConcurrentDictionary<FileStatus, ConcurrentDictionary<string, string>>();
        private static ConcurrentDictionary<string, string> _fileCodeDic = new ConcurrentDictionary<string, string>();
        #endregion
        #region public int Id
        /// <summary>
        /// 文件在掃描結果中的編號
        /// </summary>
        public int Id { get; set; }
        #endregion
        #region public bool IsExistFile
        /// <summary>
        /// 同名掃描時已有同名文件
        /// </summary>
        public bool IsExistFile { get; set; }
        #endregion
        #region public string ParentId
        /// <summary>
        /// 收集文件的父資料夾
        /// </summary>
        public string ParentId { get; set; }
        #endregion
        #region public string FileName
        /// <summary>
        /// 收集文件名稱
        /// </summary>
        public string FileName { get; set; }
        #endregion
        #region public int FilePathIndex
        /// <summary>
        /// 文件 Id 在清單中的 Index (插入排序時使用)
        /// </summary>
        public int FilePathIndex { get; set; }
        #endregion
        #region public int FileNameIndex
        /// <summary>
        /// 文件名稱在清單中的 Index (插入排序時使用)
        /// </summary>
        public int FileNameIndex { get; set; }
        #endregion
        #region public string WebViewLink
        /// <summary>
        /// Drive 連結
        /// </summary>
        public string WebViewLink { get; set; }
        #endregion
        #region public string OpenLink
        /// <summary>
        /// 開啟用的連結
        /// </summary>
        public string OpenLink { get; set; }
        #endregion
        #region public string FileId
        /// <summary>
        /// 收集文件 Id
        /// </summary>
        public string FileId { get; set; }
        #endregion
        #region public string FullPath
        /// <summary>
        /// 收集文件完整路徑
        /// </summary>
        public string FullPath { get; set; }
        #endregion
        #region public ulong Size
        /// <summary>
        /// 收集文件大小 (bytes)
        /// </summary>
        public ulong Size { get; set; }
        #endregion
        #region public string SizeStr
        /// <summary>
        /// 收集文件大小字串
        /// </summary>
        public string SizeStr { get; set; }
        #endregion
        #region public FileCategory FileCategory
        /// <summary>
        /// 收集文件種類
        /// </summary>
        public FileCategory FileCategory { get; set; }
        #endregion
        #region public string FileExtension
        /// <summary>
        /// 檔案的副檔名
        /// </summary>
        public string FileExtension { get; set; }
        #endregion
        #region public bool FileDirLock
        /// <summary>
        /// 檔案的資料夾是否可以被讀寫
        /// </summary>
        public bool FileDirLock { get; set; }
        #endregion
        #region public IFeatureCode FeatureCode
        /// <summary>
        /// 收集文件的特徵碼
        /// </summary>
        public IFeatureCode FeatureCode { get; set; }
        #endregion
        #region public string Code
        /// <summary>
        /// 收集文件的識別碼 (重複檔案群組用)
        /// </summary>
        public string Code { get { return FeatureCode?.Code; } }
        #endregion
        #region public FileStatus FileStatus
        /// <summary>
        /// Starts as Recommend, which matches the unchecked (false) starting value of IsSelected.
        /// </summary>
        private FileStatus _status = FileStatus.Recommend;
        /// <summary>
        /// 檔案的狀態
        /// </summary>
        public FileStatus FileStatus
        {
            get
            {
                return _status;
            }
            // Once the status is None it is frozen: every later assignment is ignored, including
            // the Delete that checking the file would set. Assigning the current value is also
            // skipped, so IsSelected is not touched then.
            set
            {
                //不是 None 時才要跟著變化
                if (_status != FileStatus.None && _status != value)
                {
                    // Stored before IsSelected is assigned, because the IsSelected setter reads
                    // FileStatus back and would otherwise see the old status.
                    _status = value;
                    // Forbid maps to null, the third checkbox state. Delete maps to checked and
                    // any other status to unchecked. For example, Delete to Recommend sets
                    // IsSelected false, and that nested call leaves the status alone because it is
                    // no longer Delete.
                    if (_status == FileStatus.Forbid)
                        IsSelected = null;
                    else IsSelected = _status == FileStatus.Delete;
                }
            }
        }
        #endregion
        #region public Visibility WarningVisibility
        /// <summary>
        /// Kept as a number so that the type loads where WPF does not (the engine's tests under Mono).
        /// </summary>
        private int _warningVisibility = (int)Visibility.Collapsed;
        /// <summary>
        /// 警告訊息的能見度
        /// </summary>
        public Visibility WarningVisibility
        {
            get { return (Visibility)_warningVisibility; }
            set { _warningVisibility = (int)value; }
        }
        #endregion
        #region public bool IsRemindCheckAll
        /// <summary>
        /// Defaults to true. Like the other plain properties here it raises no PropertyChanged;
        /// only IsSelected notifies.
        /// </summary>
        private bool _isRemindCheckAll = true;
        /// <summary>
        /// 不勾選可刪數大於一定數量的群組時提醒- 只有在未勾選可刪數大於某個數的群組時為 true
        /// </summary>
        public bool IsRemindCheckAll
        {
            get { return _isRemindCheckAll; }
            set { _isRemindCheckAll = value; }
        }
        #endregion
        #region public string WarningInfo
        private string _warningInfo = string.Empty;
        /// <summary>
        /// 資訊提示
        /// </summary>
        public string WarningInfo
        {
            get { return _warningInfo; }
            set { _warningInfo = value; }
        }
        #endregion
        #region public FileAttributes FileAttributes
        /// <summary>
        /// Defaults to ReadOnly until a constructor assigns attributes. The DriveFileInfo
        /// constructor never does, so those files keep ReadOnly.
        /// </summary>
        private FileAttributes _attribute = FileAttributes.ReadOnly;
        /// <summary>
        /// 檔案的屬性
        /// </summary>
        public FileAttributes FileAttributes
        {
            get
            {
                return _attribute;
            }
            set
            {
                _attribute = value;
            }
        }
        #endregion
        #region public DateTime ModifyTime
        /// <summary>
        /// Compare orders files by the ticks of this value.
        /// </summary>
        private DateTime _modifyTime;
        /// <summary>
        /// 檔案的修改時間
        /// </summary>
        public DateTime ModifyTime
        {
            get
            {
                return _modifyTime;
            }
            set
            {
                _modifyTime = value;
            }
        }
        #endregion
        #region public FileGroupInfo OwnerGroup
        /// <summary>
        /// 檔案的所屬群組
        /// </summary>
        public FileGroupInfo OwnerGroup
        {
            // Shares storage with the public _ownerGroup field, so a write to the field is seen
            // here and by OwnerGroupId and OwnerSize.
            get { return _ownerGroup; }
            set { _ownerGroup = value; }
        }
        /// <summary>
        /// 用來接收此檔案的群組的暫存區
        /// </summary>
        public FileGroupInfo _ownerGroup;
        #endregion
        #region public bool IsSelectChild
        private bool _isSelectChild = true;
        /// <summary>
        /// 此檔案是否為被勾選的子項目
        /// </summary>
        public bool IsSelectChild
        {
            get { return _isSelectChild; }
            set { _isSelectChild = value; }
        }
        #endregion
        #region public int OwnerGroupId
        /// <summary>
        /// 檔案的所屬群組的編號
        /// </summary>
        public int OwnerGroupId
        {
            get
            {
                // Gives 0 when no group is attached, which reads the same as a group whose Id is
                // 0.
                return _ownerGroup == null ? 0 : _ownerGroup.Id;
            }
        }
        #endregion
        #region public long OwnerSize
        /// <summary>
        /// 檔案的所屬群組的大小
        /// </summary>
        public long OwnerSize
        {
            get
            {
                // Converts the group's Size to long; 0 when no group is attached.
                return (long)(_ownerGroup == null ? 0 : _ownerGroup.Size);
            }
        }
        #endregion
        #region public bool? IsSelected
        /// <summary>
        /// Starts false (unchecked); the setter accepts null only while the status is Forbid.
        /// </summary>
        private bool? _isSelected = false;
        /// <summary>
        /// 表示這個文件是否可被選中
        /// </summary>
        public bool? IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // An equal value returns at once without a notification, which is also what ends
                // the back-and-forth calls between this setter and FileStatus.
                if (value != _isSelected)
                {
                    //不能設為空
                    if (value == null)
                    {
                        //如果是禁刪則設為空
                        if (FileStatus == FileStatus.Forbid)
                            _isSelected = null;
                    }
                    else
                    {
                        // Stored before FileStatus changes. FileStatus's setter assigns IsSelected
                        // back, and finding the same value here turns that nested call into a
                        // no-op instead of a recursion.
                        _isSelected = value;
                        //為空時不能改狀態
                        if (value.Value)
                        {
                            // Checking a file marks it Delete. If its status is None that
                            // assignment is ignored, leaving IsSelected true beside a None status.
                            if (FileStatus != FileStatus.Delete)
                                FileStatus = FileStatus.Delete;
                        }
                        else
                        {
                            // Unchecking demotes only a Delete file to Recommend; Forbid and every
                            // other status stay as they are.
                            if (FileStatus == FileStatus.Delete)
                                FileStatus = FileStatus.Recommend;
                        }
                    }
                    // Raised once for each call whose value differed from the stored one. This
                    // includes a null request refused above, where _isSelected itself did not
                    // change.
                    OnPropertyChanged(nameof(IsSelected));
                }
            }
        }
        #endregion
        #region public bool IsRecently
        /// <summary>
        /// Defaults to true; protected so derived types can set it without the property.
        /// </summary>
        protected bool _isRecently = true;
        /// <summary>
        /// 與它上一個檔案的修改時間很近
        /// </summary>
        public bool IsRecently
        {
            get { return _isRecently; }
            set { _isRecently = value; }
        }
        #endregion
        #region public bool IsUnRecently
        protected bool _isUnRecently = true;
        /// <summary>
        /// 與它下一個檔案的修改時間很遠
        /// </summary>
        public bool IsUnRecently
        {
            get { return _isUnRecently; }
            set { _isUnRecently = value; }
        }
        #endregion
        #region public string GroupName
        /// <summary>
        /// 檔案的使用者顯示群組名稱
        /// </summary>
        public string GroupName { get; set; }
        #endregion

        #region public GroupSubItemType Type
        /// <summary>
        /// Defaults to File; only the public setter changes it.
        /// </summary>
        private TS.ControlLibV2.Enums.GroupSubItemType _type = TS.ControlLibV2.Enums.GroupSubItemType.File;
        /// <summary>
        /// 群組的子項目類型
        /// </summary>
        public TS.ControlLibV2.Enums.GroupSubItemType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        #endregion
        #region public ScanFileInfo(FileInfo file)
        /// <summary>
        /// 掃描或收集檔案的部分都是在這裡初始化。
        /// </summary>
        /// <param name="file"></param>
        public ScanFileInfo(FileInfo file)
        {
            // The full name serves as both id and path, so local files are identified by their
            // path.
            FileId = file.FullName;
            FullPath = file.FullName;
            // DirectoryInfo over a file path still yields the containing folder as Parent, e.g.
            // C:\a\b.txt gives C:\a.
            ParentId = (new System.IO.DirectoryInfo(FullPath)).Parent.FullName;
            FileName = file.Name;
            Size = (ulong)file.Length;
            // The raw byte count as a decimal string, e.g. "2048", not a formatted size.
            SizeStr = file.Length.ToString();
            // FileInfo.Extension keeps the leading dot, e.g. ".jpg", as Path.GetExtension does in
            // the HTTP drive constructor.
            FileCategory = file.Extension.GetFileCategory();
            // _status starts as Recommend and IsSelected as false (not checked), so this
            // assignment changes nothing.
            FileStatus = FileStatus.Recommend;
            FileExtension = file.Extension;
            FileDirLock = FileInfoEx.IsUrlLocalPath(FullPath);
            FileAttributes = file.Attributes;
            ModifyTime = file.LastWriteTime;
        }
        #endregion
        #region public ScanFileInfo(GoogleDriveFile gdFile)
        /// <summary>
        /// 掃描或收集檔案的部分都是在這裡初始化。
        /// </summary>
        /// <param name="gdFile"></param>
        public ScanFileInfo(TS.GoogleDrive.Model.GoogleDriveFile gdFile)
        {
            // The Drive id becomes FileId while FullPath holds the Drive path, so two Drive files
            // with the same path keep distinct ids.
            FileId = gdFile.Id;
            FullPath = gdFile.FullPath;
            ParentId = gdFile.ParentId;
            FileName = gdFile.Name;
            Size = (ulong)gdFile.SizeLong;
            // SizeStr is the Drive file's own Size string, whereas Size comes from SizeLong.
            SizeStr = gdFile.Size;
            FileCategory = gdFile.FileExtension.GetFileCategory();
            FileStatus = FileStatus.Recommend;
            FileExtension = gdFile.FileExtension;
            FileDirLock = gdFile.DirLock;
            FileAttributes = gdFile.FileAttributes;
            ModifyTime = gdFile.ModifyTime_DT;
            WebViewLink = gdFile.WebViewLink;
        }
        #endregion
        #region public ScanFileInfo(DriveFileInfo driveFile)
        /// <summary>
        /// 掃描或收集檔案的部分都是在這裡初始化。
        /// </summary>
        /// <param name="driveFile"></param>
        public ScanFileInfo(CYSAREX.HttpDrive.Type.DriveFileInfo driveFile)
        {
            // FileDirLock and FileAttributes are never set in this constructor, so they stay false
            // and ReadOnly.
            FileId = driveFile.Id;
            FullPath = driveFile.VirtualPath;
            ParentId = driveFile.ParentID;
            FileName = driveFile.Name;
            Size = driveFile.Size;
            SizeStr = driveFile.Size.ToString();
            // The extension comes from the name: "a.tar.gz" gives ".gz", and a name without a dot
            // gives an empty string.
            FileCategory = System.IO.Path.GetExtension(driveFile.Name).GetFileCategory();
            FileStatus = FileStatus.Recommend;
            FileExtension = System.IO.Path.GetExtension(driveFile.Name);
            ModifyTime = driveFile.LastModified;
            OpenLink = driveFile.OpenLink;
        }
        #endregion
        #region public ScanFileInfo(string file)
        /// <summary>
        /// 掃描或收集檔案的部分都是在這裡初始化。
        /// </summary>
        /// <param name="file">要初始化的文件位置</param>
        public ScanFileInfo(string file)
        {
            // The path string is the id. Each line below builds its own FileInfo, and the file
            // must exist, since reading Length of a missing file throws FileNotFoundException.
            FileId = file;
            FullPath = file;
            ParentId = (new System.IO.DirectoryInfo(file)).Parent.FullName;
            FileName = (new System.IO.FileInfo(file)).Name;
            Size = (ulong)(new System.IO.FileInfo(file)).Length;
            SizeStr = (new System.IO.FileInfo(file)).Length.ToString();
            FileCategory = (new System.IO.FileInfo(file)).Extension.GetFileCategory();
            FileStatus = FileStatus.Recommend;
            FileExtension = (new System.IO.FileInfo(file)).Extension;
            FileDirLock = FileInfoEx.IsUrlLocalPath((new System.IO.FileInfo(file)).Directory.FullName);
            FileAttributes = (new System.IO.FileInfo(file)).Attributes;
            ModifyTime = (new System.IO.FileInfo(file)).LastWriteTime;
        }
        #endregion

        #region public void GeneraterFeatureCode(CodeType codeType)
        /// <summary>
        /// Replaces FeatureCode with a newly generated one for the given code type, then records
        /// its code in the shared static map.
        /// </summary>
        public void GeneraterFeatureCode(CodeType codeType)
        {
            // The generator registered for the code type hashes the file.
            FeatureCode = CodeGeneraterFactory.Generate(this, codeType);
            // Two threads can both find the key missing, but TryAdd lets only one map in, and the
            // indexer below then reads whichever map was stored.
            if (!_fileCodesByStatus.ContainsKey(FileStatus))
                _fileCodesByStatus.TryAdd(FileStatus, new ConcurrentDictionary<string, string>());
            // Keyed by the current FileStatus and FullPath. A second call for the same path and
            // status keeps the first code in the map, while this instance's FeatureCode is still
            // replaced.
            _fileCodesByStatus[FileStatus].TryAdd(FullPath, FeatureCode.Code);
        }
        #endregion
        #region public void WarningInfoChange(string newLanguageName)
        public void WarningInfoChange(string newLanguageName)
        {
            // The warning text does not depend on the language, so it stays as it is.
        }
        #endregion
        #region public bool Clean(CleanType cleanType)
        /// <summary>
        /// 渲染完重複清單後，清空它的重複清單與回收池。
        /// 這裡只有部分欄位會繼續保留，其他則都被清空。
        /// 主要作用是保留可取消選擇重複的群組的狀態。
        /// </summary>
        public bool Clean(CleanType cleanType)
        {
            // Only the feature code is held besides the fields the list shows; false when it was
            // already released.
            if (FeatureCode == null)
                return false;
            // After this, Code returns null until GeneraterFeatureCode runs again; cleanType is
            // not consulted.
            FeatureCode = null;
            return true;
        }
        #endregion

        #region public int CompareTo(object obj)
        /// <summary>
        /// 實作接口 - 透過路徑來排序
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Ascending by FilePathIndex: indices 3 and 7 give -4, so this file sorts first. obj
            // must be a ScanFileInfo; any other object makes the cast null and the member access
            // throws NullReferenceException.
            return FilePathIndex - (obj as ScanFileInfo).FilePathIndex;
        }
        #endregion
        #region public int Compare(object x, object y)
        /// <summary>
        /// 實作接口 - 透過修改時間來排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            // Ignores this instance and orders x and y by modification ticks, earlier first; x
            // modified a day before y gives a negative result. Both arguments must be
            // ScanFileInfo.
            return (x as ScanFileInfo).ModifyTime.Ticks.CompareTo((y as ScanFileInfo).ModifyTime.Ticks);
        }
        #endregion
    }
}
