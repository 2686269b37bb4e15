using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DuplicateFileDeleter.Common;
using DuplicateFileDeleter.Models.DiskModels;
using TS.MvvmLight.Common.Controls;

namespace DuplicateFileDeleter.Controls
{
    using System.Timers;


    using TS.ControlLibV2.Extensions;

    using Timer = System.Timers.Timer;

    /// <summary>
    /// PDFReaderControl.xaml 的交互逻辑
    /// </summary>
    public partial class PDFReaderControl : UserControl
    {
        /// <summary>
        /// Timer backing the timed tip; its Elapsed event is raised on a thread-pool thread, so any
        /// UI update from TimerOnElapsed has to be marshalled to the Dispatcher.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// Path of the PDF to preview; null by default, so no file is implied until a binding or
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(
            "FilePath",
            typeof(string),
            typeof(PDFReaderControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Page number shown in tb_PageNum, kept as text so whatever is typed can be held before it
        /// is parsed.
        /// </summary>
        private static readonly DependencyProperty StrPageNumProperty = DependencyProperty.Register(
            "StrPageNum",
            typeof(string),
            typeof(PDFReaderControl),
            new PropertyMetadata(null));

        public string FilePath
        {
            get
            {
                return (string)this.GetValue(FilePathProperty);
            }
            set
            {
                this.SetValue(FilePathProperty, value);
            }
        }

        /// <summary>
        /// Private wrapper, so only this control writes the page text.
        /// </summary>
        private string StrPageNum
        {
            get
            {
                return (string)this.GetValue(StrPageNumProperty);
            }
            set
            {
                this.SetValue(StrPageNumProperty, value);
            }
        }

        private void OnLoginCompleted(RegisterResult arg1, RegisterInfoModel arg2)
        {
        }

        private void RefreshContent()
        {
        }

        public PDFReaderControl()
        {
            this.InitializeComponent();
        }

        private void PDFReaderControl_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void ProButton_OnFindProKeyForPayCallback(object sender, KeywordRoutedEventArgs args)
        {
        }

        private void Normal_Btn_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void Pro_Btn_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void PDFReaderControl_OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        private void PDFReaderControl_OnLostFocus(object sender, RoutedEventArgs e)
        {
        }

        public void ClickOutLostFocus()
        {
        }

        private void PDFReaderControl_OnTouchDown(object sender, TouchEventArgs e)
        {
        }

        private void DisplayPage(int n)
        {
        }

        private void ShowTipWithTextAndTime(double n, string toolTipText)
        {
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
        }

        private void tb_PageNum_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void tb_PageNum_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void tb_PageNum_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void pdfReaderControl_PdfLoaded(object sender, EventArgs e)
        {
        }

        private void tb_PageNum_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Steps back one page. The three branches depend on CurrentPageNumber: on page 1 the value
        /// 1 - 1 = 0 leaves StrPageNum as it is; on page 3 it is set to "2". Only a number of 0 or
        /// less shows the first-page tip for 2 seconds.
        /// </summary>
        private void PreviewToNextPage()
        {
            // Exactly zero means the current page is page 1; this branch calls HandleNextPage
            // without changing StrPageNum.
            if (this.pdfReaderControl.CurrentPageNumber - 1 == 0)
            {
                this.HandleNextPage();
            }
            else if (this.pdfReaderControl.CurrentPageNumber - 1 <= 0)
            {
                this.ShowTipWithTextAndTime(2.0, "已经是第一页了");
            }
            else
            {
                // The page text is set before HandleNextPage is called, so any code there that
                // reads StrPageNum sees the new value.
                this.StrPageNum = (this.pdfReaderControl.CurrentPageNumber - 1).ToString();
                this.HandleNextPage();
            }
        }

        private void NextToPreviewPage()
        {
        }

        private void HandleNextPage()
        {
        }
    }
}
