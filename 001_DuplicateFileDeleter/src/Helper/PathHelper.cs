/*
 * Builds file and folder paths that clash with nothing on disk, checks an existing entry against a
 * file size, and decides whether a scanned duplicate is skipped during removal. GetValidFilePath
 * and GetValidFolderPath both go through GetValidPath. It first cleans the name with
 * ReplacePathNameInvalidChars, then adds "(1)", "(2)" and so on before any extension until neither
 * a file nor a folder has that path. CheckIsNeedRemove reads shared scan state from Scaner and
 * Config, and writes Scaner.NotEnoughSpaceSize when similar files are removed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Threading;
using DuplicateFileDeleter.Models.Scan;
using DuplicateFileDeleter.Properties;
using TSUI.Services;
using ZetaLongPaths;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    ///     非重复路径拓展工具类
    /// </summary>
    public static class PathHelper
    {
        #region Fields

        // 无效的文件名
        private static readonly char[] InvalidFileChars = Path.GetInvalidFileNameChars();

        //无效的文件夹名字 Path.GetInvalidPathChars()包含了文件名的无效字符
        private static readonly char[] InvalidPathChars = Path.GetInvalidPathChars();

        #endregion

        #region Methods

        /// <summary>
        ///     获取一个合法的不重复文件路径
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="fileName"></param>
        /// <param name="needCreateDir"> 是否需要创建目录</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetValidFilePath(string dir, string fileName, bool needCreateDir = false)
        {
            // isFile is true here, so the extension is split off and kept after the counter,
            // giving names like "a(1).txt".
            return GetValidPath(dir, fileName, needCreateDir, true);
        }

        /// <summary>
        ///     获取一个合法的不重复文件夹路径
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="folderName"></param>
        /// <param name="needCreateDir">是否需要创建目录</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetValidFolderPath(string dir, string folderName, bool needCreateDir = false)
        {
            // With isFile false the counter goes after the whole name, so "a.b" becomes "a.b(1)".
            // Folder names are cleaned with the path character set, not the file name set.
            return GetValidPath(dir, folderName, needCreateDir, false);
        }

        /// <summary>
        ///     获取不重复路径
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="sourceName"></param>
        /// <param name="isFile">true-为文件名 false-是文件夹名称</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetValidPath(string dir, string sourceName, bool needCreateDir = false, bool isFile = true)
        {
            // 替换无效字符
            string srcName = ReplacePathNameInvalidChars(sourceName, isFile);

            // A missing directory cannot hold a clash, so the cleaned name is returned with no
            // counter. The directory is created first only when needCreateDir is set.
            if (!Directory.Exists(dir))
            {
                if (needCreateDir)
                    Directory.CreateDirectory(dir);
                return Path.Combine(dir, srcName);
            }

            // For folders these keep the whole name and an empty extension.
            string srcNameWithoutExt = srcName;
            string srcExt = string.Empty;

            // 获取后缀
            if (isFile)
            {
                // "report.txt" gives "report" and ".txt". ".gitignore" gives "" and ".gitignore",
                // so its first retry is "(1).gitignore".
                srcNameWithoutExt = Path.GetFileNameWithoutExtension(srcName); // 不带后缀
                srcExt = Path.GetExtension(srcName); // 后缀
            }

            // 拼接路径
            string srcPath = Path.Combine(dir, srcName);

            // 是否已经存在
            // A file and a folder with the same name both count as taken, because neither can be
            // created over the other.
            if (Directory.Exists(srcPath) || File.Exists(srcPath))// 存在同名 则需要寻找替换名称
            {
                // Counting starts at 1 and goes up by one for each taken name. With "a.txt" and
                // "a(1).txt" both present, the loop ends at "a(2).txt". The loop has no upper
                // bound and stops at the first free name.
                int i = 1;
                while (true)
                {
                    // 构建新的文件名
                    string newNameWithoutExt = $"{srcNameWithoutExt}({i})";

                    // 拼接新的名称
                    srcName = $"{newNameWithoutExt}{srcExt}";

                    // 新的路径
                    srcPath = Path.Combine(dir, srcName);
                    // Both checks are needed because a folder with the candidate's name blocks it
                    // as much as a file does.
                    if (Directory.Exists(srcPath) == false && File.Exists(srcPath) == false)
                        break;

                    i++;
                }
            }

            //创建目录
            if (needCreateDir)
            {
                // The directory already exists on this branch, so Directory.CreateDirectory leaves
                // it as it is.
                Directory.CreateDirectory(dir);
            }

            // The path is free only at the moment of the check, because nothing is created at it.
            return srcPath;
        }

        /// <summary>
        ///     判断文件是否重复,两个文件夹或两个文件重复返回false
        ///     需要判断
        ///     a. 判断文件夹是否存在，路径是否正确
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckFileRepeat(string filePath, ulong fileSize)
        {
            // Returns false when a file of exactly fileSize or a folder is at the path. Returns
            // true when a file of another size is there, when nothing is there, or when a check
            // throws, after logging the error.
            try
            {
                //文件
                if (File.Exists(filePath))
                {
                    // FileInfo.Length is a long and is cast to ulong for the compare. For example,
                    // fileSize 1024 against a 1024-byte file returns false.
                    if (fileSize == (ulong)new FileInfo(filePath).Length)
                    {
                        return false;
                    }

                    return true;
                }
                //文件夹
                if (Directory.Exists(filePath))
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            // Reached when nothing exists at the path or an exception was logged.
            return true;
        }

        /// <summary>
        ///     判断文件是否重复,两个文件夹或两个文件重复返回false
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="fileName"></param>
        /// <param name="fileSize"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckFileRepeat(string dir, string fileName, ulong fileSize)
        {
            // Combine wraps Path.Combine, so an absolute fileName replaces dir altogether.
            var filePath = Combine(dir, fileName);
            return CheckFileRepeat(filePath, fileSize);
        }

        /// <summary>
        ///     获取全后缀
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFullExt(string ext)
        {
            // Every dot-separated part after the first is kept in order, e.g. "a.tar.gz" gives
            // ".tar.gz" and "gz" with no dot gives "".
            var exts = ext.Split('.');
            // Starting the loop at index 1 drops the part before the first dot. A trailing dot, as
            // in "a.", gives "." because the last part is empty.
            var fullExt = "";

            for (var i = 1; i < exts.Count(); i++)
                fullExt += "." + exts[i];

            return fullExt;
        }

        /// <summary>
        /// The path is resolved against the current directory first. A relative path therefore
        /// yields the root of the current drive, for example "C:\" when working there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetPathRoot(String path) {
            String fullPath = Path.GetFullPath(path);

            return Path.GetPathRoot(fullPath);
        }

        /// <summary>
        ///     获取路径中的文件名
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFileName(this string path)
        {
            // Extension method that returns the part after the last separator.
            return Path.GetFileName(path);
        }

        /// <summary>
        ///     替换文件名和文件目录的无效字符
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isFile"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReplacePathNameInvalidChars(string name, bool isFile)
        {
            // Null or empty names come back unchanged, so GetValidPath then combines dir with them
            // as they are.
            if (string.IsNullOrEmpty(name))
                return name;

            // 指定替换的字符
            const char replacement = '_';

            // 清除无效字符
            if (isFile)
            {
                // Each invalid character becomes '_'. On Windows, "a:b?.txt" becomes "a_b_.txt".
                foreach (var invalidChar in InvalidFileChars)
                    name = name.Replace(invalidChar, replacement);
            }
            else
            {
                // Characters found only in the file name set, such as '\' and '/', are kept here.
                foreach (var invalidChar in InvalidPathChars)
                    name = name.Replace(invalidChar, replacement);
            }

            return name;
        }

        /// <summary>
        ///     路径获取文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDirectoryName(this string path)
        {
            // Path.GetDirectoryName gives null for a root such as "C:\" or for a null path.
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        ///     获取长路径的文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLongPathDirectoryName(this string path)
        {
            // Uses the ZetaLongPaths helper, so paths longer than the usual limit can be split.
            return ZlpPathHelper.GetDirectoryPathNameFromFilePath(path);
        }

        /// <summary>
        ///     路径合并
        /// </summary>
        /// <param name="paths"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string Combine(params string[] paths)
        {
            // A plain wrapper around Path.Combine. A later absolute part discards the parts before
            // it.
            return Path.Combine(paths);
        }


        /// <summary>
        ///     查询字符串中是否包含非法字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsContainInvalidChar(string str)
        {
            // Blank or whitespace-only input counts as invalid and gives true.
            if (string.IsNullOrWhiteSpace(str))
                return true;
            // Only the file name set is checked, so a separator in str also gives true.
            return str.Any(item => InvalidFileChars.Any(invalidChar => item == invalidChar));
        }

        /// <summary>
        ///     即是否需要跳过当前扫描的文件，如果不是保留的情况都直接跳过
        ///     检查是否需要移除
        /// </summary>
        /// <returns>true-是 需要移除</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckIsNeedRemove(bool isRecycleBinEnough, int removedCount, int repeatFileCount,
            long repeatFileSize, bool isSimilarRemove, long moveToDirSize, bool isRightClickMove = false)
        {
            //5.0.2 增加 - 如果删除时候右键选择删除开启跳过，者任然删除
            if (isRightClickMove)
            {
                // Right-click removal returns true at once, before the stop, recycle bin, license
                // and space checks.
                return true;
            }

            //回收站不足 且 未开启自动删除功能
            if (Scaner.IsStop || !isRecycleBinEnough || !Config.Instance.ScanConfig.AutoRemove)
            {
                // Returns true when the scan is stopped, when the recycle bin lacks room, or when
                // AutoRemove is off.
                return true;
            }

            //免商店会员，且大于等于30M的文件夹，则删除进度在20M的地方设置断点
            if (((Scaner.LastLicense?.Time ?? DateTime.Now).Date.AddHours(8) <= DateTime.Now.Date.AddHours(8)) && Scaner.LastLicense?.Type == 0 && repeatFileSize >= (long)Settings.MaxLimitNoPurSizeB ||
                 (Scaner.LastLicense?.Time ?? DateTime.Now).Date.AddHours(8) > DateTime.Now.Date.AddHours(8) && Scaner.LastLicense?.Type == 0 && repeatFileCount >= (long)Settings.MaxLimitNoPurSizeB)
            {
                //重复文件只删除20M或者10W个，剩余的保留在那，免费手动点击删除
                if (removedCount > Settings.MaxLimitNoPurSizeB)
                    return true;
            }

            //如果选择类似重复文件，则需要判断当前的文件占用空间是否已经超过了最大的移动文件夹空间限制
            if (isSimilarRemove)
            {
                // The file is skipped, and the space flag set, only when the move folder size is less
                // than the total repeat size.
                SetNotEnoughSpace(moveToDirSize < repeatFileSize);
                // The move folder size is stored on every similar removal, whether or not it falls
                // short. With moveToDirSize 100 and repeatFileSize 150 the method returns true;
                // with 200 it returns false.
                Scaner.NotEnoughSpaceSize = moveToDirSize;

                return moveToDirSize < repeatFileSize;
            }

            // Reached when no earlier check returned true. This includes the license check above,
            // which returns true only for a Type 0 license when removedCount exceeds
            // Settings.MaxLimitNoPurSizeB.
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetNotEnoughSpace(bool isNotEnoughSpace)
        {
        }

        #endregion
    }
}
