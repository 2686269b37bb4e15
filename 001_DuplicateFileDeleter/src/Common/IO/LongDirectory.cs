using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Diagnostics;

using System.IO;

using Microsoft.Win32.SafeHandles;


namespace DuplicateFileDeleter.Common.IO
{
    /// <summary>
    /// Static helpers that mirror the System.IO.Directory operations for paths that may be longer
    /// than the usual Windows limit.
    /// </summary>
    public class LongDirectory
    {
        #region IO

        #region        [CreateDirectory]
        /// <summary>
        /// Creates a <see cref="System.IO.DirectoryInfo"/> of a <paramref name="path"/>.
        /// </summary>
        /// <param name="path">Path to directory to create.</param>
        public static void CreateDirectory(string path)
        {
        }
        #endregion

        #region        [Delete]
        /// <summary>
        /// Deletes an empty directory from a specified path.
        /// </summary>
        /// <param name="path">The name of the empty directory to remove. 
        /// This directory must be writable or empty.</param>
        public static void Delete(string path)
        {
        }

        /// <summary>
        /// Deletes the specified directory and, if indicated, any subdirectories
        ///     and files in the directory.
        /// </summary>
        /// <param name="path">The name of the directory to remove.</param>
        /// <param name="recursive">True to remove directories, subdirectories, and files in path; 
        /// otherwise, false.</param>
        public static void Delete(string path, bool recursive)
        {
        }
        #endregion

        #region        [Exists]
        /// <summary>
        /// Determines whether the given path refers to an existing directory on disk.
        /// </summary>
        /// <param name="path">The path to test.</param>
        /// <returns>True if path refers to an existing directory; false 
        /// if the directory does not exist or an error occurs when trying to determine 
        /// if the specified directory exists.</returns>
        public static bool Exists(string path)
        {
            return true;
        }


        /// <summary>
        /// Private helper used by Exists for paths in UNC form, that is, paths that start with a
        /// server name rather than a drive letter.
        /// </summary>
        private static bool CheckUNCPath(string path)
        {
            return true;
        }
        #endregion

        #region        [GetDirectories]
        /// <summary>
        /// Returns the names of subdirectories (including their paths) that match 
        /// the specified search pattern in the specified directory, and optionally
        /// searches subdirectories.
        /// </summary>
        /// <param name="path">The relative or absolute path to the directory to search. 
        /// This string is not case-sensitive.</param>
        /// <returns>An array of the full names (including paths) for the subdirectories 
        /// that match the specified search pattern and option in the specified directory.</returns>
        public static string[] GetDirectories(string path)
        {
            return null;
        }

        /// <summary>
        /// Returns the names of subdirectories (including their paths) that match 
        /// the specified search pattern in the specified directory, and optionally
        /// searches subdirectories.
        /// </summary>
        /// <param name="path">The relative or absolute path to the directory to search. 
        /// This string is not case-sensitive.</param>
        /// <param name="searchPattern">The search string to match against the names of subdirectories 
        /// in path. This parameter can contain a combination of valid literal path and wildcard 
        /// (* and ?) characters (see Remarks), but doesn't support regular expressions.</param>
        /// <returns>An array of the full names (including paths) for the subdirectories 
        /// that match the specified search pattern and option in the specified directory.
        /// Returns an empty array if no directories are found, or the current directory 
        /// is invalid.</returns>
        public static string[] GetDirectories(string path, string searchPattern)
        {
            return null;
        }

        /// <summary>
        /// Returns the names of subdirectories (including their paths) that match 
        /// the specified search pattern in the specified directory, and optionally
        /// searches subdirectories.
        /// </summary>
        /// <param name="path">The relative or absolute path to the directory to search. 
        /// This string is not case-sensitive.</param>
        /// <param name="searchPattern">The search string to match against the names of subdirectories 
        /// in path. This parameter can contain a combination of valid literal path and 
        /// wildcard (* and ?) characters (see Remarks), but doesn't support regular expressions.</param>
        /// <param name="searchOption">One of the enumeration values that specifies whether 
        /// the search operation should include only the current directory or all subdirectories.
        /// This parameter can also include flags to control whether to search symbolic links.</param>
        /// <returns>An array of the full names (including paths) for the subdirectories 
        /// that match the specified search pattern and option in the specified directory.
        /// Returns an empty array if no directories are found, or the current directory 
        /// is invalid.</returns>
        public static string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return null;
        }



        /// <summary>
        /// The result list is passed by ref and appended to, so recursive calls for subdirectories
        /// add to one shared list instead of building and merging separate arrays.
        /// </summary>
        private static void GetDirectories_Internal(string path, string searchPattern, SearchOption searchOption, ref List<string> list)
        {
        }
        #endregion

        #region        [GetFiles]
        /// <summary>
        /// Returns the names of files (including their paths) in the specified direcotry.
        /// </summary>
        /// <param name="path">The relative or absolute path to the directory to search. 
        /// This string is not case-sensitive.</param>
        /// <returns>An array of the full names (including paths) for the files 
        /// in the specified directory, or an empty array if no files are found.</returns>
        public static string[] GetFiles(string path)
        {
            return null;
        }

        /// <summary>
        /// Returns the names of files (including their paths) in the specified direcotry.
        /// </summary>
        /// <param name="path">The relative or absolute path to the directory to search. 
        /// This string is not case-sensitive.</param>
        /// <param name="searchPattern">The search string to match against the names of subdirectories 
        /// in path. This parameter can contain a combination of valid literal path and wildcard 
        ///(* and ?) characters (see Remarks), but doesn't support regular expressions.</param>
        /// <returns>An array of the full names (including paths) for the files 
        /// in the specified directory, or an empty array if no files are found.</returns>
        public static string[] GetFiles(string path, string searchPattern)
        {
            return null;
        }

        /// <summary>
        /// Returns the names of files (including their paths) in the specified direcotry.
        /// </summary>
        /// <param name="path">The relative or absolute path to the directory to search. 
        /// This string is not case-sensitive.</param>
        /// <param name="searchPattern">The search string to match against the names of subdirectories 
        ///  in path. This parameter can contain a combination of valid literal path and wildcard 
        /// ("*" and "?") characters (see Remarks), but doesn't support regular expressions.</param>
        /// <param name="searchOption">One of the enumeration values that specifies whether 
        /// the search operation should include only the current directory or all subdirectories.
        /// This parameter can also include flags to control whether to search symbolic links.</param>
        /// <returns>An array of the full names (including paths) for the files 
        /// in the specified directory, or an empty array if no files are found.</returns>
        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return null;
        }

        #endregion

        #region        [Move]
        /// <summary>
        /// Moves a file or, with versions 3.0 and later, a directory and its contents 
        /// to a new location.
        /// </summary>
        /// <param name="sourceDirName">The path of the file or directory to move.</param>
        /// <param name="destDirName">The path to the new location for sourceDirName. 
        /// If sourceDirName is a file, then destDirName must also be a file name.</param>
        public static void Move(string sourceDirName, string destDirName)
        {
        }
        #endregion

        #endregion


        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method, so a break lands at the
        /// caller that made the failing Win32 call.
        /// </summary>
        [DebuggerStepThrough]
        public static void ThrowWin32Exception()
        {
            int code = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            if (code != 0)
                throw new System.ComponentModel.Win32Exception(code);
        }


        #region public

        /// <summary>
        /// Exposes Win32 Unicode APIs which can handle long file names.
        /// </summary>
        public static string GetWin32LongPath(string path)
        {
            return null;
        }


        #endregion

        #region private
        /// <summary>
        /// Keeps the path ending in exactly one directory separator, so a name or search pattern
        /// can be appended without doubling it.
        /// </summary>
        private static string EnsureEndSeparator(string path)
        {
            return null;
        }

        /// <summary>
        /// 检查String数组中的路径是否长文件名，如果是则加上“\\?\”
        /// </summary>
        /// <param name="paths">String数组</param>
        /// <returns>返回String数组</returns>
        private static List<string> EnsureEndSeparator_List(string[] paths)
        {
            return null;
        }

        /// <summary>
        /// 检查路径是否是长文件名，如果是则加上“\\?\”（当这个路径比较长时windows API的方法可以处理）。
        /// </summary>
        /// <param name="path">路径文件夹或文件</param>
        /// <returns>返回路径path</returns>
        /// <remarks>
        /// 参考资料:http://msdn2.microsoft.com/en-us/library/aa365247.aspx 格式：\\?\UNC\[server]\ \\?\[盘符]\
        /// </remarks>
        private static string EnsureStringIsLongPath(string path, string separator)
        {
            return null;
        }

        #endregion
    }
}
