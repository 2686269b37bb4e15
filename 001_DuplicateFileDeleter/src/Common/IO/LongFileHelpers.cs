/*
 * Declares kernel32 entry points for creating, copying, moving and deleting files, reading and
 * setting attributes and times, enumerating directory entries, and creating and removing
 * directories. Each declaration sets SetLastError=true, so on failure the native error code is
 * saved and can be read with Marshal.GetLastWin32Error, as LongFile.ThrowWin32Exception does.
 * CharSet.Unicode marshals every string as UTF-16. Win32FindData is the buffer the find functions
 * fill for each entry.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Runtime.InteropServices;

namespace DuplicateFileDeleter.Common.IO
{
    /// <summary>
    /// CreateFile wraps its result in a SafeFileHandle, which closes on dispose. On failure that
    /// handle is invalid (IsInvalid) rather than null. The time functions pass each FILETIME as one
    /// long by reference.
    /// </summary>
    static class LongFileHelpers
    {
        // Create/open file
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateFile", SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string FileName, int DesiredAccess, int ShareMode, nint SecurityAttributesPtr, int CreationDisposition, int FlagsAndAttributes, nint hTemplate);

        // Copy
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CopyFileW", SetLastError = true)]
        internal static extern bool CopyFile(string src, string dst, bool failIfExists);

        // Check existence
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetFileAttributesW", SetLastError = true)]
        internal static extern int GetFileAttributes(string lpFileName);

        // Delete
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "DeleteFileW", SetLastError = true)]
        internal static extern bool DeleteFile(string lpFileName);

        // Move
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "MoveFileW", SetLastError = true)]
        internal static extern bool MoveFile(string src, string dst);

        // Set file time
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "SetFileTime", SetLastError = true)]
        internal static extern bool SetFileTime(SafeFileHandle hFile, ref long lpCreationTime, ref long lpLastAccessFileTime, ref long lpLastwriteFileTime);

        // Get file time
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetFileTime", SetLastError = true)]
        internal static extern bool GetFileTime(SafeFileHandle hFile, ref long lpCreationTime, ref long lpLastAccessFileTime, ref long lpLastwriteFileTime);

        /// <summary>
        /// The search handle comes back as a raw nint, not a SafeHandle, so each successful call
        /// needs a matching FindClose. With CharSet.Unicode and no ExactSpelling, the runtime
        /// appends W and binds the wide export.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "FindFirstFile", SetLastError = true)]
        internal static extern nint FindFirstFile(string lpFileName, out LongFileHelpers.Win32FindData lpFindFileData);

        /// <summary>
        /// Returns false when there are no more entries or on error. GetLastWin32Error tells the
        /// two apart.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode, EntryPoint = "FindNextFile", SetLastError = true)]
        internal static extern bool FindNextFile(nint hFindFile, out LongFileHelpers.Win32FindData lpFindFileData);

        /// <summary>
        /// Must be called once per handle from FindFirstFile, after enumeration ends or on early
        /// exit, or the native handle stays open.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindClose", SetLastError = true)]
        internal static extern bool FindClose(nint hFindFile);

        // Remove directory
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "RemoveDirectory", SetLastError = true)]
        internal static extern bool RemoveDirectory(string lpPathName);

        // Create directory
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateDirectory", SetLastError = true)]
        internal static extern bool CreateDirectory(string lpPathName, nint lpSecurityAttributes);

        /// <summary>
        /// Declared to return int, not bool: nonzero means success and zero means failure, with the
        /// error code saved.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "SetFileAttributesW", SetLastError = true)]
        internal static extern int SetFileAttributes(string lpPathName, int dwFileAttributes);

        /// <summary>
        /// Sequential layout with a Unicode charset, so fields are marshaled in declaration order
        /// and the ByValTStr strings become inline UTF-16 arrays. Reordering or retyping a field
        /// shifts every later offset and corrupts the data read back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct Win32FindData
        {
            /// <summary>
            /// Typed as FileAttributes so flags can be tested directly, for example
            /// HasFlag(FileAttributes.Directory).
            /// </summary>
            public System.IO.FileAttributes dwFileAttributes;
            /// <summary>
            /// Each FILETIME holds two 32-bit ints. Build a long as ((long)dwHighDateTime &lt;&lt;
            /// 32) | (uint)dwLowDateTime, then convert with DateTime.FromFileTime. The uint cast
            /// stops a negative low half from sign-extending over the high bits.
            /// </summary>
            public System.Runtime.InteropServices.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.FILETIME ftLastWriteTime;
            /// <summary>
            /// The size is split into two halves: full size = ((long)nFileSizeHigh &lt;&lt; 32) |
            /// nFileSizeLow. For example, high 1 and low 16 gives 4294967312 bytes.
            /// </summary>
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            /// <summary>
            /// A fixed 260-char inline buffer. The SizeConst must match the native array length for
            /// the fields after it to line up.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            /// <summary>
            /// A fixed 14-char inline buffer, which is the last field, so its size also sets the
            /// total struct size the native call writes into.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }
    }
}
