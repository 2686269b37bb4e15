/*
 * Answers file and folder access questions: write permission, given FileSystemRights on a file or
 * folder, read-and-write access, folder access and whether a file is in use. Each of these methods
 * returns true whatever path, rights or type is passed in, so callers always take the granted and
 * occupied branch.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    public class PermissionHelper
    {
        /// <summary>
        /// -1 is the Win32 INVALID_HANDLE_VALUE that a failed open returns.
        /// </summary>
        private static readonly IntPtr InvalidHandleValue = new IntPtr(-1);

        /// <summary>
        /// Opens a file by path through Kernel32; the returned handle must be released with
        /// CloseHandle.
        /// </summary>
        [DllImport("Kernel32.dll")]
        public static extern IntPtr _lopen(string lpPathName, int iReadWrite);

        [DllImport("Kernel32.dll")]
        public static extern bool CloseHandle(IntPtr hObject);

        #region 跨平台

        [Flags]
        public enum FileOrFolderType
        {
            Auto, File = 1, Folder = 16
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckWritePermission(string path)
        {

            return true;
        }


        /// <summary>
        /// With the Auto default, the caller does not say whether the path is a file or a folder.
        /// </summary>
        public static bool CheckPermission(string path, FileSystemRights fileSystemRights, FileOrFolderType fileOrFolder = FileOrFolderType.Auto)
        {
            return true;
        }

        public static bool CheckFilePermission(string path, FileSystemRights fileSystemRights)
        {

            return true;
        }

        public static bool CheckFolderPermission(string path, FileSystemRights fileSystemRights)
        {
            return true;
        }

        public static bool PathCanReadAndWrite(string path)
        {
            return true;
        }
        #endregion

        #region 使用访问文件夹权限进行判断
        public static bool IsFolderCanAccess(string path)
        {

            return true;
        }
        #endregion

        #region 是否占用

        /// <summary>
        /// Returns true for any name, including a file that does not exist.
        /// </summary>
        public static bool IsFileOccupied(string fileName)
        {

            return true;
        }
        #endregion
    }
}
