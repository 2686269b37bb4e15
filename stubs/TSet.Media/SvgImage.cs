// Stand-in for the outside TSet.Media.SvgImage: the shell's drive and folder icons, and a small picture of a file
// (SVG drawn with the Svg package, other pictures decoded small by WPF).
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TSet.Media
{
    public static class SvgImage
    {
        private const uint SIID_FOLDER = 3, SIID_DRIVEFIXED = 8, SHGSI_ICON = 0x100, SHGSI_LARGEICON = 0;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHSTOCKICONINFO
        {
            public uint cbSize;
            public IntPtr hIcon;
            public int iSysImageIndex;
            public int iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        [DllImport("shell32.dll")]
        private static extern int SHGetStockIconInfo(uint siid, uint uFlags, ref SHSTOCKICONINFO psii);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static ImageSource GetDriveImage() => StockIcon(SIID_DRIVEFIXED);

        public static ImageSource GetFolderImage() => StockIcon(SIID_FOLDER);

        private static ImageSource StockIcon(uint id)
        {
            var info = new SHSTOCKICONINFO { cbSize = (uint)Marshal.SizeOf(typeof(SHSTOCKICONINFO)) };
            Marshal.ThrowExceptionForHR(SHGetStockIconInfo(id, SHGSI_ICON | SHGSI_LARGEICON, ref info));
            try
            {
                BitmapSource icon = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                icon.Freeze();
                return icon;
            }
            finally
            {
                DestroyIcon(info.hIcon);
            }
        }

        /// <summary>A file's picture, at most 256 pixels wide.</summary>
        public class SvgImageProperty
        {
            public ImageSource image;

            public SvgImageProperty(string path)
            {
                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.DecodePixelWidth = 256;
                if (string.Equals(Path.GetExtension(path), ".svg", StringComparison.OrdinalIgnoreCase))
                {
                    var png = new MemoryStream();
                    using (System.Drawing.Bitmap drawn = Svg.SvgDocument.Open(path).Draw())
                        drawn.Save(png, ImageFormat.Png);
                    png.Position = 0;
                    bitmap.StreamSource = png;
                }
                else
                {
                    bitmap.UriSource = new Uri(path);
                }
                bitmap.EndInit();
                bitmap.Freeze();
                image = bitmap;
            }
        }
    }
}
