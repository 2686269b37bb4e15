/*
 * Moves one file per call to the recycle bin and reports the outcome through OperateFileRelease. A
 * file without a root, or one whose partition fails CheckRecycleBinSizeEnough, goes to
 * FileDeleter.Instance.MoveToRecyleBin. A file on a known partition is moved by
 * FileOperationHelper, and OptionResult turns that result into a report and passes any new path it
 * returns on to FileDeleter. When the helper answers CreateNewPath, the move is tried once more.
 */
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Common.DiskPartition;
using System;
using System.Linq;
using System.Management;
using System.IO;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// 移动到回收站
    /// </summary>
    public class FileMoveToRecycleBin<T> : FileCleaner<T> where T : class, IFileInfoBase
    {
        #region 属性

        public override CleanType CleanType { get; } = CleanType.MoveToRecycleBin;

        #endregion

        /// <summary>
        /// 操作类型
        /// </summary>
        public override OperateType OperateType { get; } = OperateType.MoveToRecycleBin;

        #region 方法

        #region 重写方法        
        public override void ExcuteClean(T fileInfo)
        {
            MoveToRecycleBin(fileInfo);
        }
        /// <summary>
        /// 移动到回收站
        /// </summary>
        public void MoveToRecycleBin(T fileInfo)
        {
            // A null file only logs a warning; no release is reported and FinishCleanFile is not
            // raised.
            if (fileInfo == null)
            {
                GetLog().Warn("找不到文件留存");
                return;
            }
            // Set before any release, since OperateFileRelease reads ProcessingFile.
            ProcessingFile = fileInfo;
            var root = fileInfo.GetFileRoot();
            if (string.IsNullOrWhiteSpace(root))
            {
                /// 本地时
                IsReged = false;
                // The root passed on is the blank one just tested, the size travels as text and
                // the fifth argument is null.
                var cleanInfo = new FileCleanInfo(fileInfo.FileId, Path.GetFileName(fileInfo.FullPath), fileInfo.FullPath, fileInfo.Size.ToString(), null, root, OperateType);
                switch (FileDeleter.Instance.MoveToRecyleBin(cleanInfo).Result)
                {
                    case FileOperationResultType.Sucess:
                        OperateFileRelease(true, OperateType.ToString());
                        break;
                    // Any result other than Sucess, Hold included, counts as a failure here.
                    default:
                        OperateFileRelease(false, OperateType.ToString());
                        break;
                }
                return;
            }
            /// 存在分区时
            var partition = FileDeleter.Partitions.FirstOrDefault(i => i.Value.PartitionName.ToLower() == root);
            // Partitions is searched as key and value pairs. When no PartitionName lowercases to
            // root, FirstOrDefault gives a default pair whose Value is null. The root is compared
            // as it is returned, so it matches only if it has no upper-case letters.
            if (partition.Value == null)
            {
                GetLog().Warn("cannot found");
                OperateFileRelease(false, "cannot found");
                return;
            }
            /// 用户移动文件时检查回收站大小
            IsReged = false;/// 设置为否才能触发删除记录，注意注册操作的话会在这里添加默认文件夹，需要根据情况处理
            /// 如果回收站空间不足则需要返回
            if (!CheckRecycleBinSizeEnough(partition.Key, fileInfo))
            {
                // CheckRecycleBinSizeEnough returns false only when no lowercased PartitionName
                // equals partition.Key; the file then takes the same FileDeleter route as a file
                // without a root.
                var pendingFile = new FileCleanInfo(fileInfo.FileId, Path.GetFileName(fileInfo.FullPath), fileInfo.FullPath, fileInfo.Size.ToString(), null, root, OperateType);
                switch (FileDeleter.Instance.MoveToRecyleBin(pendingFile).Result)
                {
                    case FileOperationResultType.Sucess:
                        OperateFileRelease(true, OperateType.ToString());
                        break;
                    default:
                        OperateFileRelease(false, OperateType.ToString());
                        break;
                }
                return;
            }
            // The move is made with the partition key, the long form of the path, the drive type
            // and the suffix from config, which stays empty unless it is set.
            var fileOperation = new FileOperationHelper();
            var result = fileOperation.MoveToRecyleBin(partition.Key, fileInfo.GetLongPath(), partition.Value.DriverType, config.CleanFileSuffix);
            OptionResult(fileInfo, result);

        }

        /// <summary>
        /// Turns a FileOperationHelper result into one release for the file. After a success, a
        /// NewPath from the helper is handed to FileDeleter.Instance.MoveToRecyleBin in a
        /// FileCleanInfo, and the result of that call is not read.
        /// </summary>
        private void OptionResult(T fileInfo, FileOperationHelper.OperationResult result)
        {
            switch (result.Result)
            {
                case FileOperationResultType.Sucess:
                    OperateFileRelease(true, OperateType.ToString());
                    if (!string.IsNullOrWhiteSpace(result.NewPath))
                    {
                        var cleanInfo = new FileCleanInfo(fileInfo.FileId, Path.GetFileName(fileInfo.FullPath), result.NewPath, fileInfo.Size.ToString(), null, fileInfo.GetFileRoot(), OperateType);
                        FileDeleter.Instance.MoveToRecyleBin(cleanInfo);
                    }
                    break;
                // A conflict is reported as a failure with a message that the target already exists.
                case FileOperationResultType.Conflict:
                    OperateFileRelease(false, "移到到回收站失败，目标文件已经存在");
                    break;
                case FileOperationResultType.FileOpen:
                    GetLog().Warn("FileOccupated - 文件占用 - " + fileInfo.GetLongPath());
                    OperateFileRelease(false, OperateType.ToString());
                    break;
                case FileOperationResultType.CreateNewPath:
                    // Any NewPath from this first answer goes to FileDeleter, and then the move is
                    // tried a second time; only the second result is reported.
                    var oldResult = result;
                    if (!string.IsNullOrWhiteSpace(oldResult.NewPath))
                    {
                        var cleanInfo = new FileCleanInfo(fileInfo.FileId, Path.GetFileName(fileInfo.FullPath), oldResult.NewPath, fileInfo.Size.ToString(), null, fileInfo.GetFileRoot(), OperateType);
                        FileDeleter.Instance.MoveToRecyleBin(cleanInfo);
                    }
                    /// 调用删除
                    var partition = FileDeleter.Partitions.FirstOrDefault(i => i.Key.ToLower() == fileInfo.GetFileRoot());
                    // This lookup compares the lowercased key with the root, unlike the name-based
                    // lookup in MoveToRecycleBin.
                    var fileOperation = new FileOperationHelper();
                    var newResult = fileOperation.MoveToRecyleBin(partition.Key, fileInfo.GetLongPath(), partition.Value.DriverType, config.CleanFileSuffix);
                    switch (newResult.Result)
                    {
                        case FileOperationResultType.Sucess:
                            OperateFileRelease(true, OperateType.ToString());
                            if (!string.IsNullOrWhiteSpace(newResult.NewPath))
                            {
                                var cleanInfo = new FileCleanInfo(fileInfo.FileId, Path.GetFileName(fileInfo.FullPath), newResult.NewPath, fileInfo.Size.ToString(), null, fileInfo.GetFileRoot(), OperateType);
                                FileDeleter.Instance.MoveToRecyleBin(cleanInfo);
                            }
                            else
                            {
                                // When the retry returns no NewPath, the path from the first
                                // answer goes to FileDeleter again, so it can be handed over
                                // twice.
                                if (!string.IsNullOrWhiteSpace(oldResult.NewPath))
                                {
                                    var cleanInfo = new FileCleanInfo(fileInfo.FileId, Path.GetFileName(fileInfo.FullPath), oldResult.NewPath, fileInfo.Size.ToString(), null, fileInfo.GetFileRoot(), OperateType);
                                    FileDeleter.Instance.MoveToRecyleBin(cleanInfo);
                                }
                            }
                            break;
                        case FileOperationResultType.Conflict:
                            OperateFileRelease(false, "移到到回收站失败，目标文件已经存在");
                            break;
                        default:
                            OperateFileRelease(false, OperateType.ToString());
                            break;
                    }
                    break;
                // Every other result logs the same occupied-file warning as FileOpen and is
                // reported as failed.
                default:
                    GetLog().Warn("FileOccupated - 文件占用 - " + fileInfo.GetLongPath());
                    OperateFileRelease(false, OperateType.ToString());
                    break;
            }
        }


        /// <summary>
        /// 检查回收站大小是否足够
        /// </summary>
        public bool CheckRecycleBinSizeEnough(string root, T fileInfo)
        {
            // Takes the partition key as root but matches it against lowercased PartitionName
            // values; when nothing matches it logs a warning and returns false.
            var partition = FileDeleter.Partitions.FirstOrDefault(i => i.Value.PartitionName.ToLower() == root);
            if (partition.Value == null)
            {
                GetLog().Warn("找不到分区：" + root);
                return false;
            }
            // Both branches return true, so any partition that is found passes, whatever its drive
            // type or the file's size.
            if (partition.Value.DriverType == DriveType.Network)
                return true;
            return true;
        }
        #endregion
        #endregion
    }
}
