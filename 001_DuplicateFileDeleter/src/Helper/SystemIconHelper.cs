/*
 * Turns a file path into a Windows shell icon and a WPF ImageSource. The ImageSource methods call
 * GetFileIcon and convert its Icon through GetImageSource. Every public method logs its steps and
 * turns exceptions into a fallback value instead of throwing: null for an ImageSource, a stock
 * SystemIcons icon for an Icon. GetFileIcon asks the shell twice. The first call gets an icon
 * handle, which it copies into a managed Icon and destroys; the second reads the system image list
 * index returned through the out parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LogHelper = TS.Common.Helpers.LogHelper;
using System.Runtime.ExceptionServices;

namespace DuplicateFileDeleter.Helper
{

    /// <summary>满足WPF/C#，获取系统图标，如文件，文件夹，驱动器等
    /// </summary>
    public class SystemIconHelper
    {
        /// <summary>
        /// These are negative, so they cannot clash with a real system image list index, which the
        /// shell reports as zero or more; GetFileIcon hands back ErrorFileIndex (-2) whenever the
        /// index cannot be read.
        /// </summary>
        public static readonly long ErrorFileIndex = -2;
        public static readonly long ErrorFolderIndex = -4;
        public static readonly long ErrorDriverIndex = -8;
        public static readonly long ErrorApplicationIndex = -16;


        #region Nested Delegates & Structs

        /// <summary>Contains information about a file object.</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            /// <summary>
            /// SHGetFileInfo fills this when Icon is requested; the caller owns the handle and must
            /// free it with DestroyIcon.
            /// </summary>
            public IntPtr hIcon;

            public IntPtr iIcon;

            public uint dwAttributes;

            /// <summary>
            /// 0x104 is 260, MAX_PATH; these fixed sizes must match the native struct, or
            /// Marshal.SizeOf passes a wrong size to SHGetFileInfo.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x104)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// This Unicode-only twin of SHFILEINFO declares iIcon as a 32-bit int and is used for the
        /// index lookup, so the index is read as an int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFOW
        {
            public IntPtr hIcon;

            public int iIcon;

            public uint dwAttributes;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 0x104)]
            public string szDisplayName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Mirrors the native draw-parameter struct field for field, so the field order must stay
        /// as it is; it is passed by ref to IImageList.Draw.
        /// </summary>
        private struct IMAGELISTDRAWPARAMS
        {
            public int cbSize;

            public IntPtr himl;

            public int i;

            public IntPtr hdcDst;

            public int x;

            public int y;

            public int cx;

            public int cy;

            public int xBitmap;

            public int yBitmap;

            public int rgbBk;

            public int rgbFg;

            public int fStyle;

            public int dwRop;

            public int fState;

            public int Frame;

            public int crEffect;
        }

        #endregion Nested Delegates & Structs

        #region Nested Enums

        /// <summary>
        /// The values are the Win32 file attribute bits passed straight to SHGetFileInfo, so these
        /// numbers must not change.
        /// </summary>
        [Flags]
        private enum FileAttribute : int
        {

            Hidden = 2,
            Directory = 16,
            Normal = 128,
        }


        /// <summary>
        /// Bits of SHGetFileInfo's uFlags; Selected asks for the icon blended with the system
        /// highlight color.
        /// </summary>
        [Flags]
        private enum SHGFI : uint
        {

            Icon = 0x100,
            DisplayName = 0x200,
            SysIconIndex = 0x4000,
            Selected = 0x10000
        }


        #endregion Nested Enums

        #region Public Methods

        /// <summary>Gets the image source for the specified icon</summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetImageSource(Icon icon)
        {
            try
            {
                LogHelper.Mail("GetImageSource - enter");

                // Int32Rect.Empty takes the whole icon and FromEmptyOptions keeps its own size; a
                // null icon throws here, and the method then returns null.
                var bitmapSource = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                LogHelper.Mail("GetImageSource - 1");

                return bitmapSource;
            }
            catch (Exception ex)
            {
                LogHelper.Mail("GetImageSource failed", ex);
            }

            return null;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetFileImageSource(string fileName, bool isSmallIcon)
        {
            try
            {
                LogHelper.Mail("GetFileImageSource - enter " + fileName);

                // Any exception from either call is logged and becomes a null return.
                var bitmapSource = GetImageSource(GetFileIcon(fileName, isSmallIcon));

                LogHelper.Mail("GetFileImageSource - 1");

                return bitmapSource;
            }
            catch (Exception ex)
            {
                LogHelper.Mail("GetFileImageSource failed " + fileName, ex);
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImageSource GetLargeImageSource(string fileName)
        {
            try
            {
                LogHelper.Mail("GetLargeImageSource - enter " + fileName);

                // Same as GetFileImageSource with isSmallIcon false; isSmallIcon only changes
                // which stock icon GetFileIcon returns after a failure.
                var bitmapSource = GetImageSource(GetFileIcon(fileName, false));

                LogHelper.Mail("GetLargeImageSource - 1");

                return bitmapSource;
            }
            catch (Exception ex)
            {
                LogHelper.Mail("GetLargeImageSource failed " + fileName, ex);
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetFileIcon(string fileName, bool isSmallIcon)
        {
            long fileIndex = ErrorFileIndex;
            // The index is discarded; the starting value does not matter, because the callee
            // always assigns an out argument.
            return GetFileIcon(fileName, isSmallIcon, out fileIndex);
        }

        /// <summary>
        /// * Get system icon by filename/// </summary>
        /// <param name="fileName"></param>
        /// <param name="isSmallIcon"></param>
        /// <param name="imageIndex"></param>
        /// <returns></returns>
        [HandleProcessCorruptedStateExceptions]
        [SecurityCritical]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Icon GetFileIcon(string fileName, bool isSmallIcon, out long imageIndex)
        {
            // HandleProcessCorruptedStateExceptions lets this try catch access violations from the
            // native shell calls on .NET Framework, so even those end in the stock-icon fallback
            // at the end.
            try
            {
                LogHelper.Mail("GetFileIcon - 1");

                // 784 is 0x310: the Icon, DisplayName and UseFileAttributes (0x10) bits, so the icon
                // comes from the attributes passed and the name's type; the call sites OR in
                // Selected on top of it.
                uint flag = 784U;

                LogHelper.Mail("GetFileIcon - 2");

                SHFILEINFO psfi = default(SHFILEINFO);
                var iconHandle = IntPtr.Zero;
                // For a missing file, iconHandle stays zero, so execution drops into the ".txt" fallback
                // below.
                if (File.Exists(fileName))
                {
                    // The return value is not checked; success is judged by whether hIcon came
                    // back non-zero.
                    var infoResult = (int)SHGetFileInfo(fileName, FileAttribute.Normal, ref psfi, (uint)Marshal.SizeOf(psfi), (SHGFI)flag | SHGFI.Selected);

                    LogHelper.Mail("GetFileIcon - 3");

                    iconHandle = psfi.hIcon;

                    LogHelper.Mail("GetFileIcon - 4");
                }

                LogHelper.Mail("GetFileIcon - 5 " + fileName);

                Icon icon = null;
                if (iconHandle != IntPtr.Zero)
                {
                    LogHelper.Mail("GetFileIcon - With SHGFI_SELECTED ");
                    // Icon.FromHandle does not take ownership of the handle, so it is cloned into
                    // a managed copy before DestroyIcon frees the shell's handle; without the
                    // clone, the returned Icon would point at a destroyed handle.
                    icon = (Icon)Icon.FromHandle(iconHandle).Clone();

                    var destroyResult = DestroyIcon(iconHandle);
                    LogHelper.Mail("GetFileIcon - 6");

                    // Any result other than 1 throws, which jumps to the outer catch and yields a
                    // stock icon with ErrorFileIndex.
                    if (destroyResult != 1)
                    {
                        throw new Win32Exception();
                    }
                }
                else
                {
                    LogHelper.Mail("GetFileIcon - Without SHGFI_SELECTED ");

                    //如果文件不存在, 或者无关联文件，则：
                    SHFILEINFO fallbackInfo = default(SHFILEINFO);
                    // Requests the icon for the .txt extension instead; because UseFileAttributes
                    // is in the flags, the shell needs no real file here.
                    SHGetFileInfo(".txt", FileAttribute.Normal, ref fallbackInfo, (uint)Marshal.SizeOf(fallbackInfo), (SHGFI)flag | SHGFI.Selected);

                    LogHelper.Mail("GetFileIcon - 7");

                    // A zero handle here makes Icon.FromHandle throw, which lands in the outer
                    // catch.
                    icon = (Icon)Icon.FromHandle(fallbackInfo.hIcon).Clone();

                    LogHelper.Mail("GetFileIcon - 8, Destroyicon");

                    var destroyResult = DestroyIcon(fallbackInfo.hIcon);

                    if (destroyResult != 1)
                    {
                        throw new Win32Exception();
                    }
                }

                LogHelper.Mail("GetFileIcon - 9");

                try
                {
                    LogHelper.Mail("GetFileIcon - 10");

                    //Get index
                    SHFILEINFOW indexInfo = default(SHFILEINFOW);

                    LogHelper.Mail("GetFileIcon - 11");

                    // Second lookup, without Selected and with no attributes; its only purpose is
                    // to read the system image list index, so it asks for no icon handle.
                    SHGetFileInfo(fileName, 0u, ref indexInfo,
                        (uint)Marshal.SizeOf(indexInfo), (uint)(SHGFI.DisplayName | SHGFI.SysIconIndex));

                    LogHelper.Mail("GetFileIcon - 12");

                    // A returned index of 0 is reported as ErrorFileIndex (-2); a returned iIcon
                    // of 17 is passed out as 17.
                    if (indexInfo.iIcon != 0)
                    {
                        LogHelper.Mail("GetFileIcon - 13");

                        imageIndex = indexInfo.iIcon;

                        LogHelper.Mail("GetFileIcon imageIndex = " + imageIndex);
                    }
                    else
                    {
                        imageIndex = ErrorFileIndex;

                        LogHelper.Mail("GetFileIcon - 14 " + fileName + ", " + imageIndex);
                    }
                }
                catch (Exception ex)
                {
                    // A failure here leaves the icon already built untouched; only imageIndex
                    // falls back.
                    LogHelper.Mail("GetFileIcon - failed to get Index " + fileName, ex);

                    imageIndex = ErrorFileIndex;
                }


                try
                {
                    // Re-creates the icon at a requested 256x256 whatever isSmallIcon says; if
                    // that fails, the stock application icon is returned and imageIndex keeps the
                    // value found above.
                    icon = new Icon(icon, 256, 256);

                    LogHelper.Mail("GetFileIcon - 15");
                }
                catch (Exception ex)
                {
                    icon = SystemIcons.Application;
                    LogHelper.Mail("GetFileIcon - 15 - Failed to generate a 256x256 icon " + fileName, ex);
                }

                LogHelper.Mail("GetFileIcon - 16 - Success " + fileName);

                return icon;
            }
            catch (Exception ex)
            {
                LogHelper.Mail("GetFileIcon - ex ", ex);

                imageIndex = ErrorFileIndex;
            }

            // Reached only after the outer catch has run: small requests get the application icon,
            // all others the warning icon.
            if (isSmallIcon)
            {
                return SystemIcons.Application;
            }

            return SystemIcons.Warning;
        }

        #endregion Public Methods

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// CharSet.Auto here matches SHFILEINFO's own CharSet.Auto, so the struct size and text
        /// buffers use the same character width on both sides.
        /// </summary>
        [DllImport("shell32", EntryPoint = "SHGetFileInfo", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, FileAttribute dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, SHGFI uFlags);

        [DllImport("shell32.dll", EntryPoint = "ExtractIconEx")]
        public static extern uint ExtractIconEx(string lpszFile, int nIconIndex, int[] phiconLarge, int[] phiconSmall, uint nIcons);

        [DllImport("User32.dll", EntryPoint = "DestroyIcon")]
        public static extern int DestroyIcon(IntPtr hIcon);

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFOW psfi, uint cbFileInfo, uint uFlags);

        [DllImport("shell32.dll", EntryPoint = "SHGetImageList", CharSet = CharSet.Unicode)]
        private static extern int SHGetImageList(int iImageList, ref Guid riid, out IImageList ppv);

        private static Guid IID_IImageList;

        /// <summary>
        /// Declares IImageList's methods in native vtable order after IUnknown, so adding or
        /// reordering entries would call the wrong native method; PreserveSig returns each HRESULT
        /// as an int instead of throwing.
        /// </summary>
        [ComImport]
        [Guid("46EB5926-582E-4017-9FDF-E8998DAA0950")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

        private interface IImageList
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]

            int Add(IntPtr hbmImage, IntPtr hbmMask, out int pi);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int ReplaceIcon(int i, IntPtr hicon, out int pi);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int SetOverlayImage(int iImage, int iOverlay);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Replace(int i, IntPtr hbmImage, IntPtr hbmMask);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int AddMasked(IntPtr hbmImage, int crMask, out int pi);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Draw(ref IMAGELISTDRAWPARAMS pimldp);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int Remove(int i);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            int GetIcon(int i, int flags, out IntPtr picon);
        }

        /// <summary>
        /// Sets IID_IImageList to the same GUID as the IImageList attribute, the interface ID that
        /// SHGetImageList expects in riid.
        /// </summary>
        static SystemIconHelper()
        {
            IID_IImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");
        }
    }
}
