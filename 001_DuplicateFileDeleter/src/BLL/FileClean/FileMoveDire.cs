using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Models.Base;
using System.Collections.Concurrent;
using DuplicateFileDeleter.Common.DiskPartition;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Enums.Base;

namespace DuplicateFileDeleter.BLL.FileClean
{
    /// <summary>
    /// Moves files into another folder after checking that the target partition has enough free
    /// space. _noSpaceIndexs remembers which partitions lacked room.
    /// </summary>
    public class FileMoveDire<T> : FileCleaner<T>
       where T : class, IFileInfoBase
    {

        #region 公有属性

        public override CleanType CleanType
        {
            get
            {
                return new CleanType();
            }
        }
        public override OperateType OperateType
        {
            get
            {
                return new OperateType();
            }
        }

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
            
        }

        #endregion
        #region 受保护方法

        /// <summary>
        /// This is private rather than an override, so the base worker never calls it. Work enters
        /// through ExcuteClean.
        /// </summary>
        private void OperateFile(T scanFile)
        {
           
        }
        
        /// <summary>
        /// As written, this always returns true for any index.
        /// </summary>
        private bool ExistsValue(int index)
        {
            return true;
        }

        private void ChangeToInvalid(T scanFile)
        {
            
        }

        private void ChangeToComplete(T scanFile)
        {
           
        }
        #endregion
        /// <summary>
        /// 检查所在分区是否有足够的大小
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public bool CheckPathSizeEnough(T fileInfo)
        {
            // Always returns false, so every file is treated as lacking space.
            return false;
        }
    }
}
