/*
 * Declares the Win32 GetDiskFreeSpaceEx import alongside disk and system queries that, as written,
 * ignore their arguments and return fixed results: zero folder size, true for both space checks,
 * and a null CPU ID.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic.Devices;
using System.ServiceProcess;
using System.Management;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    public class DiskHelperEx
    {
        /// <summary>
        /// Nonzero return means success; the ref arguments receive caller-available free bytes,
        /// total bytes and total free bytes, and SetLastError lets Marshal.GetLastWin32Error report
        /// failures.
        /// </summary>
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern int GetDiskFreeSpaceEx(
            string lpDirectoryName,
            ref long lpFreeBytesAvailable,
            ref long lpTotalNumberOfBytes,
            ref long lpTotalNumberOfFreeBytes);

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static long GetNetFolderSpaceSize(string folder)
        {
            return 0;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool CheckRecycleBinEnough(Dictionary<string, ulong> driveCleanSizes)
        {
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static bool CheckMoveDirEnough(long driveCleanSizes)
        {
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static string GetCpuID()
        {
            return null;
        }
    }
}
