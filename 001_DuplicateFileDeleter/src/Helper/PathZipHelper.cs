using System.Collections.Concurrent;
using DuplicateFileDeleter.Models.Scan;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    ///     压缩路径
    /// </summary>
    public static class PathZipHelper
    {
        #region Fields

        // 锁对象
        private static readonly object Lock = new object();

        //存储压缩路径的字典路径
        private static readonly ConcurrentDictionary<string, string> DictPaths = new ConcurrentDictionary<string, string>();

        #endregion

        #region Methods

        /// <summary>
        ///     保存到字典
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fullPath"></param>
        public static void SavePathToDic(this IScanFileInfo file, string fullPath)
        {
        }

        /// <summary>
        /// Null is always returned, so callers get no compressed path.
        /// </summary>
        internal static string CompressPath(string path)
        {
            return null;
        }

        /// <summary>
        ///     判断文件/文件夹是否存在,不支持长路径判断。
        /// </summary>
        /// <param name="path">文件路径/目录路径</param>
        /// <returns></returns>
        public static bool IsPathExist(string path)
        {
            // True is always returned, whatever the path.
            return true;
        }

        /// <summary>
        ///     解压路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public static string UnCompressPath(string fileName, string folderId)
        {
            // Null is always returned for any file name and folder id.
            return null;
        }

        /// <summary>
        ///     解压路径
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public static string UnCompressPath(string folderId)
        {
            // Null is always returned for any folder id.
            return null;
        }

        /// <summary>
        ///     清除路径
        /// </summary>
        public static void ClearDict()
        {
        }
        #endregion
    }
}
