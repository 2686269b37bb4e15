using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.Models.Base;
using System;
using System.Collections.Concurrent;
using System.IO;
using DuplicateFileDeleter.Common.DiskPartition;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// Moves files into another folder (MoveToPath) after checking that the target partition has
    /// enough free space. _noSpaceIndexs remembers which partitions lacked room.
    /// </summary>
    public class FileMoveDire<T> : FileCleaner<T>
       where T : class, IFileInfoBase
    {

        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                return CleanType.MoveToDirectory;
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return OperateType.MoveToDirectory;
            }
        }

        /// <summary>
        /// The folder the files are moved into.
        /// </summary>
        public string MoveToPath { get; set; }

        #endregion

        #region 私有字段

       
        /// <summary>
        /// Keys are partition indexes already found short of space, so they are not checked again.
        /// ExistsValue queries this map.
        /// </summary>
        private readonly ConcurrentDictionary<int, int> _noSpaceIndexs = new ConcurrentDictionary<int, int>();
        /// <summary>
        /// Both counters start at -1, not 0, unlike the other cleaners, so a first increment yields
        /// 0.
        /// </summary>
        private long _succeedCount = -1;
        private long _failCount = -1;

        #endregion

        #region 公有方法

        public override void ExcuteClean(T fileInfo)
        {
            OperateFile(fileInfo);
        }

        #endregion
        #region 受保护方法

        /// <summary>
        /// Moves the file, or the folder with all it holds, into MoveToPath under a name nothing
        /// there has yet ("name(1).ext", "folder(1)", ...); one that is gone, in use, or finds no
        /// room there is reported as failed.
        /// </summary>
        protected override void OperateFile(T scanFile)
        {
            ProcessingFile = scanFile;
            var isFolder = Directory.Exists(scanFile.FullPath);
            if (!isFolder && !File.Exists(scanFile.FullPath))
            {
                ChangeToInvalid(scanFile);
                return;
            }
            if (!CheckPathSizeEnough(scanFile))
            {
                scanFile.FileStatus = FileStatus.DirSizeNotEnough;
                ChangeToInvalid(scanFile);
                return;
            }
            try
            {
                var name = Path.GetFileName(scanFile.FullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                if (isFolder)
                    Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(scanFile.FullPath, PathHelper.GetValidFolderPath(MoveToPath, name, true));
                else
                    File.Move(scanFile.FullPath, PathHelper.GetValidFilePath(MoveToPath, name, true));
                ChangeToComplete(scanFile);
            }
            catch (IOException)
            {
                ChangeToInvalid(scanFile);
            }
            catch (UnauthorizedAccessException)
            {
                ChangeToInvalid(scanFile);
            }
        }
        
        /// <summary>
        /// This always returns true for any index.
        /// </summary>
        private bool ExistsValue(int index)
        {
            return true;
        }

        private void ChangeToInvalid(T scanFile)
        {
            OperateFileRelease(false, OperateType.ToString());
        }

        private void ChangeToComplete(T scanFile)
        {
            OperateFileRelease(true, OperateType.ToString());
        }
        #endregion
        /// <summary>
        /// 检查所在分区是否有足够的大小
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public bool CheckPathSizeEnough(T fileInfo)
        {
            var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(MoveToPath)));
            return (ulong)drive.AvailableFreeSpace >= fileInfo.Size;
        }
    }
}
