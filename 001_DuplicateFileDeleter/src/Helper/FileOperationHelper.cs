using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DuplicateFileDeleter.BLL.FileClean;

namespace DuplicateFileDeleter.Helper
{
    public partial class FileOperationHelper
    {
        [DllImport("shell32.dll", EntryPoint = "SHFileOperation", CharSet = CharSet.Auto)]
        static extern int SHFileOperation(ref SHFILEOPSTRUCT fileOperation);

        /// <summary>
        /// Values are the shell FO_ operation codes passed through wFunc.
        /// </summary>
        public enum FileOperationType : uint
        {
            FO_MOVE = 0x0001,
            FO_COPY = 0x0002,
            FO_DELETE = 0x0003,
            FO_RENAME = 0x0004,
        }

        /// <summary>
        /// Values are combined bitwise into fFlags; the ushort base matches the 16-bit flags field.
        /// </summary>
        [Flags]
        public enum FileOperationFlags : ushort
        {
            FOF_SILENT = 0x0004,
            FOF_NOCONFIRMATION = 0x0010,
            FOF_ALLOWUNDO = 0x0040,
            FOF_SIMPLEPROGRESS = 0x0100,
            FOF_NOERRORUI = 0x0400,
            FOF_WANTNUKEWARNING = 0x4000,
        }

        //http://msdn.microsoft.com/en-us/library/windows/desktop/ms681382(v=vs.85).aspx
        [Flags]
        public enum FileOperationResult : uint
        {
            SUCCESS = 0,                    // No error.
            ///<summary>
            ///The disk is write-protected, the file is locked, or just cannot delete file or other error. This error will occur if a file is in use. Close those items you have opened.
            ///</summary>
            DE_FileUsing = 0x00000020,      // File being copied or moved is being used by another process or the operation failed for an unknown reason.

            DE_SAMEFILE = 0x00000071,       // The source and destination files are the same file.
            DE_MANYSRC1DEST = 0x00000072,   // Multiple file paths were specified in the source file. In this case the destination should refer to a directory.
            DE_DIFFDIR = 0x00000073,        // Rename operation was specified but the destination path is a different directory, use the move operation instead.
            DE_ROOTDIR = 0x00000074,        // The source is a root directory, which cannot be moved or renamed.
            DE_OPANCELLED = 0x00000075,     // The operation was canceled by the user, or by a SHChangeNotify call that is not associated with the operation.
            DE_DESTSUBTREE = 0x00000076,    // The destination is a subtree of the source.
            DE_ACCESSDENIEDSRC = 0x00000078, // Security settings denied access to the source.
            DE_PATHTOODEEP = 0x00000079,    // The path in the source or destination is too long.
            DE_MANYDEST = 0x0000007A,       // Multiple file paths were specified in the destination file. Usually caused by invalid characters in destination path.
            DE_INVALIDFILES = 0x0000007C,   // The path in the destination is invalid.
            DE_DESTSAMETREE = 0x0000007D,   // The source and destination have the same parent folder.
            DE_FLDDESTISFILE = 0x0000007E,  // The destination path is an existing file.
            DE_FILEDESTISFLD = 0x00000080,  // The destination path is an existing folder.
            DE_FILENAMETOOLONG = 0x00000081, // The name of the file is too long.
            DE_DEST_IS_CDROM = 0x00000082,  // The destination is a read-only CD-ROM, possibly unformatted.
            DE_DEST_IS_DVD = 0x00000083,    // The destination is a read-only DVD, possibly unformatted.
            DE_DEST_IS_CDRECORD = 0x00000084, // The destination is a writable CD-ROM, possibly unformatted.
            DE_FILE_TOO_LARGE = 0x00000085, // The file involved in the operation is too large for the destination media or file system.
            DE_SRC_IS_CDROM = 0x00000086,   // The source is a read-only CD-ROM, possibly unformatted.
            DE_SRC_IS_DVD = 0x00000087,     // The source is a read-only DVD, possibly unformatted.
            DE_SRC_IS_CDRECORD = 0x00000088, // The source is a writable CD-ROM, possibly unformatted.
            DE_ERROR_MAX = 0x000000B7,      // MAX_SHELL32_ERROR
            DE_ERROR_UNKNOW = 0x402,        // An unknown error occurred Probably caused by eco partition when partition has protection
            DE_RECYCLEBIN_SIZENOTENOUGH = 0x4C7, // Available size is not enough

            //下列錯誤代碼沒有在 windows 官方的文件中，猜測為回傳失敗的錯誤碼
            DE_ERRORONDEST = 0x10000,
            /// <summary>
            /// Holds the DE_ERRORONDEST bit plus the DE_ROOTDIR value, 0x10000 + 0x74.
            /// </summary>
            ERRORONDEST = 0x10074,
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;

            /// <summary>
            /// Marshalled as four bytes so the layout lines up with the native unsigned field that
            /// follows hwnd.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public FileOperationType wFunc;

            public string pFrom;
            public string pTo;

            public FileOperationFlags fFlags;

            /// <summary>
            /// Marshalled as a four-byte Win32 BOOL rather than a one-byte bool.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;

            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int SHQueryRecycleBin(string pszRootPath, ref SHQUERYRBINFO pSHQueryRBInfo);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHQUERYRBINFO
        {
            /// <summary>
            /// Must be set to the marshalled struct size before each call, or the query does not
            /// fill the struct.
            /// </summary>
            public int cbSize;
            public long i64Size;
            public long i64NumItems;
        }

        public static bool Send(
            string path,
            FileOperationFlags flags,
            out FileOperationResult operationResult)
        {
            return deleteFile(path, flags, out operationResult);
        }

        public static bool Send(
            string path,
            out FileOperationResult operationResult)
        {
            // Default flags send to the Recycle Bin without prompts or error dialogs;
            // FOF_WANTNUKEWARNING asks for a warning when the file would be removed permanently
            // instead.
            return Send(path,
                FileOperationFlags.FOF_ALLOWUNDO |
                FileOperationFlags.FOF_NOCONFIRMATION |
                FileOperationFlags.FOF_WANTNUKEWARNING |
                FileOperationFlags.FOF_NOERRORUI |
                FileOperationFlags.FOF_SILENT,
                out operationResult);
        }

        public static bool MoveToRecycleBin(
            string path,
            bool showNotEnoughWarning,
            out FileOperationResult operationResult)
        {
            var sent = Send(path,
                FileOperationFlags.FOF_ALLOWUNDO |
                        FileOperationFlags.FOF_NOCONFIRMATION |
                        FileOperationFlags.FOF_WANTNUKEWARNING |
                        FileOperationFlags.FOF_NOERRORUI |
                        FileOperationFlags.FOF_SILENT,
                out operationResult);

            // When warnings are off and the bin has no room, the file is deleted permanently
            // instead, and operationResult is overwritten with that second attempt's result.
            if (showNotEnoughWarning == false && FileOperationResult.DE_RECYCLEBIN_SIZENOTENOUGH == operationResult)
            {
                return DeleteCompletelySilent(path, out operationResult);
            }

            return sent;
        }

        private static bool deleteFile(string path, FileOperationFlags flags, out FileOperationResult operationResult)
        {
            // Only delete is ever issued, so pTo stays null.
            var fileOperation = new SHFILEOPSTRUCT
            {
                wFunc = FileOperationType.FO_DELETE,
                pFrom = path + '\0' + '\0',
                fFlags = flags
            };
            // The native return value is cast straight to the enum, so codes it does not name
            // still come through as their raw numbers.
            operationResult = (FileOperationResult)SHFileOperation(ref fileOperation);
            return operationResult == FileOperationResult.SUCCESS;
        }        

        public static bool DeleteCompletelySilent(string path,
                                                  out FileOperationResult operationResult)
        {
            return Send(path,
                        FileOperationFlags.FOF_NOCONFIRMATION |
                        FileOperationFlags.FOF_NOERRORUI |
                        FileOperationFlags.FOF_SILENT,
                        out operationResult);
        }

        /// <summary>
        /// What moving one file came to; NewPath when the file was given another path.
        /// </summary>
        public class OperationResult
        {
            public FileOperationResultType Result { get; set; }

            public string NewPath { get; set; }
        }

        /// <summary>
        /// Moves one file to the recycle bin through the shell, which finds the partition's bin from
        /// the path itself; a bin without room keeps the file (Hold). The partition, drive type and
        /// suffix are the caller's context and change nothing here.
        /// </summary>
        public OperationResult MoveToRecyleBin(string partition, string longPath, DriveType driveType, string suffix)
        {
            MoveToRecycleBin(longPath, true, out FileOperationResult code);
            return new OperationResult { Result = ToResultType(code) };
        }

        /// <summary>
        /// Maps a shell result to the cleaners' result.
        /// </summary>
        private static FileOperationResultType ToResultType(FileOperationResult code)
        {
            switch (code)
            {
                case FileOperationResult.SUCCESS:
                    return FileOperationResultType.Sucess;
                case FileOperationResult.DE_FileUsing:
                case FileOperationResult.DE_ACCESSDENIEDSRC:
                    return FileOperationResultType.FileOpen;
                case FileOperationResult.DE_SAMEFILE:
                case FileOperationResult.DE_FLDDESTISFILE:
                case FileOperationResult.DE_FILEDESTISFLD:
                    return FileOperationResultType.Conflict;
                case FileOperationResult.DE_RECYCLEBIN_SIZENOTENOUGH:
                    return FileOperationResultType.Hold;
                default:
                    return FileOperationResultType.Fail;
            }
        }

        /// <summary>
        /// The roots of this machine's drives.
        /// </summary>
        public static List<string> GetPartitions()
        {
            return DriveInfo.GetDrives().Select(d => d.Name).ToList();
        }

        public static Dictionary<string, long> GetPartitionsRecycleBinUsedSize(List<string> partitions)
        {
            // Throws on null or duplicate drive names, since ToDictionary needs unique keys.
            return partitions.ToDictionary(partition => partition, partition =>
                {
                    var shQueryRbInfo = new SHQUERYRBINFO
                    {
                        cbSize = Marshal.SizeOf(typeof(SHQUERYRBINFO)),
                        i64Size = 0,
                        i64NumItems = 0
                    };

                    // Any failure, such as an unknown drive, is reported as zero bytes rather than
                    // as an error.
                    if (SHQueryRecycleBin(partition, ref shQueryRbInfo) == (int)FileOperationResult.SUCCESS)
                        return shQueryRbInfo.i64Size;

                    // ex. invalid handle
                    return 0;
                });
        }

        public static Dictionary<string, Tuple<long, long>> GetPartitionsRecycleBinSize()
        {
            var result = new Dictionary<string, Tuple<long, long>>();
            
            // GetPartitions must return unique names, because Add throws on a repeated key.
            foreach (var partition in GetPartitions())
            {
                var shQueryRbInfo = new SHQUERYRBINFO
                {
                    cbSize = Marshal.SizeOf(typeof(SHQUERYRBINFO))
                };

                // The tuple holds total bytes and item count; a failed query gives (0, 0), which
                // cannot be told apart from an empty bin.
                result.Add(partition,
                    SHQueryRecycleBin(partition, ref shQueryRbInfo) == (int) FileOperationResult.SUCCESS
                        ? new Tuple<long, long>(shQueryRbInfo.i64Size, shQueryRbInfo.i64NumItems)
                        : new Tuple<long, long>(0, 0));
            }

            return result;
        }
    }
}
