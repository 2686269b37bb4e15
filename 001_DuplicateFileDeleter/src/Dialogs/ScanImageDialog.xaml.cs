/*
 * Shows a hover preview of an image file in one shared window. ShowImage creates the window on
 * first use, loads the picture into memory, sizes the window to 600 by 340 and moves it to the
 * given point. CloseWin, or the mouse entering the picture, closes the window, and OnClosed clears
 * the field so the next call builds a new one.
 */
using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.Base;
using TS.UI.Controls;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Size = System.Windows.Size;
using Point = System.Windows.Point;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// ScanImageDialog.xaml 的交互逻辑
    /// </summary>
    public partial class ScanImageDialog : Window
    {
        private static Size _previewWinSize = new Size(600, 340);
        /// <summary>
        /// Null whenever no preview is open; a closed Window can't be shown again, which is why
        /// OnClosed resets it.
        /// </summary>
        private static ScanImageDialog _previewWin = null;
        public ScanImageDialog()
        {
            InitializeComponent();
        }

        private void img_MouseEnter(object sender, MouseButtonEventArgs e)
        {
			CloseWin();
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            _previewWin = null;
        }

        /// <summary>
		/// 显示图片
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowImage(string fileName, Point location)
        {
			if (_previewWin == null)
			{
				_previewWin = new ScanImageDialog();
			}
			// If the file fails to load, Source is set to null and the window shows no picture
			// instead of throwing.
			_previewWin.img.Source = LoadPicture(fileName);
			_previewWin.Width = _previewWinSize.Width;
			_previewWin.Height = _previewWinSize.Height;
			_previewWin.Left = location.X;
			_previewWin.Top = location.Y;
			_previewWin.Show();
        }

        /// <summary>
        /// 将图片加载到内存
        /// </summary>
        private static BitmapImage LoadPicture(string path)
        {
            BitmapImage ret = null;
			try
			{
				var image = new BitmapImage();
				image.BeginInit();
				// Loaded whole and let go, so the file can still be removed while it is shown.
				image.CacheOption = BitmapCacheOption.OnLoad;
				// The picture is decoded at 600 pixels wide to limit memory, and the height
				// follows its aspect ratio.
				image.DecodePixelWidth = (int)_previewWinSize.Width;
				image.UriSource = new Uri(path);
				image.EndInit();
				image.Freeze();
				ret = image;
			}
			catch (Exception)
			{
			}
            return ret;
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CloseWin()
        {
            _previewWin?.Close();
        }
    }
}
