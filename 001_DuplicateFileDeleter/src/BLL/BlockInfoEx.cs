/*
 * Decides which byte range of a file a scan reads. A block with a nonzero start or length is kept
 * as given. Otherwise the whole file is used. A shared zero block, which IsNone recognizes, stands
 * for nothing to read.
 */
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Scan;
using CodeType = DuplicateFileDeleter.Enums.DuplicateFile.CodeType;

namespace DuplicateFileDeleter.BLL
{
    public static class BlockInfoEx
    {
        #region Public

        #region Property

        private static readonly BlockInfo _noneBlockInfo;

        #endregion

        #region IsNone

        /// <summary>
        /// True for null, the shared empty block, or a zero length.
        /// </summary>
        public static bool IsNone(this BlockInfo blockInfo)
        {
            return blockInfo == null || blockInfo == _noneBlockInfo || blockInfo.Length == 0;
        }

        #endregion

        #region GetRealBlockInfo

        /// <summary>
        /// For a file of Size 1000, a (0, 0) block fails IsValid and becomes (0, 1000), while a
        /// (10, 0) block passes and comes back unchanged.
        /// </summary>
        public static BlockInfo GetRealBlockInfo(this BlockInfo blockInfo, IFileInfo fileInfo, CodeType codeType)
        {
            if (blockInfo.IsValid())
            {
                return blockInfo;
            }
            return GetWholeBlockInfo(fileInfo);
        }

        #endregion

        #region GetWholeBlockInfo

        public static BlockInfo GetWholeBlockInfo(IFileInfo fileInfo)
        {
            // A null file or a Size of zero or less yields the shared zero block rather than a new
            // one.
            return fileInfo != null && fileInfo.Size > 0 ? new BlockInfo(0, fileInfo.Size) : _noneBlockInfo;
        }

        #endregion

        #region IsValid

        /// 用于优化快速扫描
        /// Index = 0 And Len = 0 是整个文件
        public static bool IsValid(this BlockInfo blockInfo)
        {
            return blockInfo != null && (blockInfo.Start > 0 || blockInfo.Length > 0);
        }

        #endregion

        #endregion

        /// <summary>
        /// Builds the single zero block that GetWholeBlockInfo returns and IsNone compares against.
        /// </summary>
        static BlockInfoEx()
        {
            _noneBlockInfo = new BlockInfo(0, 0);
        }
    }
}
