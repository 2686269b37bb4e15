using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Models.Scan;
using System.IO;

namespace DuplicateFileDeleter.BLL
{
    public static class FileInfoEx
    {
        #region Public

        #region IsValid

        /// 不检查 IsMatch，IsMatch 由各种是否相同方法去自行判断
        public static bool IsValid<T>(this T fileInfo) where T : class, IFileInfoBase
        {
            // Only checks for a non-null object with a non-blank path. It never touches the disk.
            return fileInfo != null && fileInfo.Path.IsNotWhite();
        }

        #endregion

        #region IsExists

        /// 判断文件是否存在
        public static bool IsExists<T>(this T fileInfo) where T : class, IFileInfoBase
        {
            // Queries the file system on each call, so the result can change between calls.
            return fileInfo != null && fileInfo.Path.IsFileExists();
        }

        #endregion

        #endregion
    }
}
