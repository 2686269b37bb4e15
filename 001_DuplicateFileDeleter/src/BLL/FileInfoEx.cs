using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Models.Scan;
using System;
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
            return fileInfo != null && !string.IsNullOrWhiteSpace(fileInfo.FullPath);
        }

        #endregion

        #region IsExists

        /// 判断文件是否存在
        public static bool IsExists<T>(this T fileInfo) where T : class, IFileInfoBase
        {
            // Queries the file system on each call, so the result can change between calls.
            return fileInfo != null && File.Exists(fileInfo.FullPath);
        }

        #endregion

        #region IsUrlLocalPath

        /// 判断路径是否为网址 (not a path of this machine's file system)
        public static bool IsUrlLocalPath(string path)
        {
            // A URL other than file:// names a file the file system cannot remove, so the scan
            // marks it locked.
            return Uri.TryCreate(path, UriKind.Absolute, out Uri uri) && !uri.IsFile;
        }

        #endregion

        #endregion
    }
}
