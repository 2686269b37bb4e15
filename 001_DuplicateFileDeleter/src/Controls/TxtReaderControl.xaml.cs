/*
 * Shows a text file one page at a time inside a scroll viewer. Setting FilePath runs
 * LoadFileContent, which resets the page state and reads the file's lines through
 * TxtPaging.ReadLines. If the read throws, it swaps the view to CantOpenGrid; in either case it
 * then renders the first page. The list of lines and the page index are shared by the loader, by
 * ShowPage and by the two paging handlers. Those handlers move the index one page forward or back
 * within TxtPaging.PageCount and redraw.
 */
using DllWrapper.Register;
using DuplicateFileDeleter.BLL.PreviewSupport;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TS.MvvmLight.Common.Controls;

namespace DuplicateFileDeleter.Controls
{
    public partial class TxtReaderControl : UserControl
    {
        #region dependency property
        /// <summary>
        /// Defaults to null, so no file is loaded until a path is assigned; assigning one, through
        /// the setter or a binding, loads the file.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(string), typeof(TxtReaderControl), new PropertyMetadata(null, (d, e) => ((TxtReaderControl)d).LoadFileContent()));
        public string FilePath
        {
            get
            {
                return (string)GetValue(FilePathProperty);
            }
            set
            {
                SetValue(FilePathProperty, value);
            }
        }
        #endregion

        #region private variable
        #region file reader
        /// <summary>
        /// Replaced with a new empty list before each read, so after a failed read paging works on
        /// no lines rather than on the previous file's lines.
        /// </summary>
        List<string> lines;
        /// <summary>
        /// Zero-based page number passed to TxtPaging.GetPage; reset to 0 on every load.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Set true only when the load finishes without an exception, including when FilePath is
        /// empty; stays false after a failed read.
        /// </summary>
        private bool IsFileReadDone = false;
        #endregion
       
        #endregion

        public TxtReaderControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the file named by FilePath into <see cref="lines"/> and shows its first page; a
        /// file that cannot be read shows CantOpenGrid.
        /// </summary>
        private void LoadFileContent()
        {
            // State and visibility are reset first, so a path that loads cleanly never keeps the
            // error grid or the previous file's page.
            lines = new List<string>();
            index = 0;
            IsFileReadDone = false;
            CantOpenGrid.Visibility = Visibility.Collapsed;
            txtReader.Visibility = Visibility.Visible;
            try
            {
                // A null or empty path is not treated as an error: nothing is read, and the empty
                // list is paged.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    lines = TxtPaging.ReadLines(FilePath);
                }
                IsFileReadDone = true;
            }
            catch (Exception)
            {
                CantOpenGrid.Visibility = Visibility.Visible;
                txtReader.Visibility = Visibility.Collapsed;
            }
            // Runs in both outcomes, so tb_ShowText is replaced even when the read failed and the
            // text area is hidden.
            ShowPage();
        }

        private void ShowPage()
        {
            tb_ShowText.Text = TxtPaging.GetPage(lines, index);
            // Each page change returns the scroll position to the top of the new page.
            textBox_ScrollViewer.ScrollToTop();
        }

        private void CommonRegister_RegisterStateChanged(RegisterResult result, CommonRegister.ViewModels.RegisterInfoModel model)
        {
        }
        private void CheckOpenFile()
        {
        }
        public Encoding GetType(FileStream fs)
        {
                return null;
        }
        #region 判断是否无BOM格式的UTF8，True 为 UTF-8 
        private bool IsUTF8Bytes(byte[] data)
        {
              return true;
        }
        #endregion
        private void tbKeyDown(object sender, System.Windows.RoutedEventArgs e)
        {
            // Advances only while the next index stays below the page count, and a null list
            // counts as zero lines; with 3 pages, for example, index stops at 2.
            if (index + 1 < TxtPaging.PageCount(lines?.Count ?? 0))
            {
                index++;
                ShowPage();
            }
        }
        private void tbKeyUp(object sender, System.Windows.RoutedEventArgs e)
        {
            // Stops at the first page, index 0.
            if (index > 0)
            {
                index--;
                ShowPage();
            }
        }
   
        #region IconProgress相关
        #region Hover事件 

        private void MouseEnterButton(object sender, MouseEventArgs e)
        {

        }

        private void MouseLeaveButton(object sender, MouseEventArgs e)
        {

		}
        #endregion

        #region toggle button相关

        private void RadioToggleButtons_Checked(object sender, KeywordRoutedEventArgs e)
        {

        }
    
        private void TurnNext(object sender, RoutedEventArgs e)
        {
            

        }
        #endregion
        #endregion
    }
}
