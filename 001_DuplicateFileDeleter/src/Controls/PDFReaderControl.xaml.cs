using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using CommonRegister.ViewModels;
using DllWrapper.Register;
using TS.MvvmLight.Common.Controls;

namespace DuplicateFileDeleter.Controls
{
    using System.Timers;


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
        /// caller sets it. Setting it opens the file.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(
            "FilePath",
            typeof(string),
            typeof(PDFReaderControl),
            new PropertyMetadata(null, (d, e) => ((PDFReaderControl)d).RefreshContent()));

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
            this.CantOpenGrid.Visibility = Visibility.Collapsed;
            try
            {
                if (string.IsNullOrEmpty(this.FilePath))
                {
                    this.pdfReaderControl.Unload();
                }
                else
                {
                    this.pdfReaderControl.OpenFile(this.FilePath);
                }
            }
            catch (Exception)
            {
                this.pdfReaderControl.Unload();
                this.CantOpenGrid.Visibility = Visibility.Visible;
            }
        }

        public PDFReaderControl()
        {
            this.InitializeComponent();
        }

        private void PDFReaderControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (this.pdfReaderControl.CurrentPageNumber == 0)
            {
                this.RefreshContent();
            }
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
            // Closes the document, so the file is not held open while it is not shown.
            this.pdfReaderControl.Unload();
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

        private void DisplayPage(int pageNumber)
        {
            this.pdfReaderControl.GotoPage(pageNumber);
            this.tb_PageNum.Text = this.pdfReaderControl.CurrentPageNumber.ToString();
        }

        private void ShowTipWithTextAndTime(double seconds, string toolTipText)
        {
            this._timer?.Dispose();
            this.tb_ToolTip.Text = toolTipText;
            this.bd_Tips.Visibility = Visibility.Visible;
            this._timer = new Timer(seconds * 1000) { AutoReset = false };
            this._timer.Elapsed += this.TimerOnElapsed;
            this._timer.Start();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            this.Dispatcher.BeginInvoke(new Action(() => this.bd_Tips.Visibility = Visibility.Collapsed));
        }

        private void tb_PageNum_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.StrPageNum = this.tb_PageNum.Text;
        }

        private void tb_PageNum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                this.HandlePageNum();
            }
            else if (e.Key == Key.Up || e.Key == Key.PageUp)
            {
                this.GoToPreviousPage();
            }
            else if (e.Key == Key.Down || e.Key == Key.PageDown)
            {
                this.GoToNextPage();
            }
        }

        private void tb_PageNum_GotFocus(object sender, RoutedEventArgs e)
        {
            this.tb_PageNum.SelectAll();
        }

        private void pdfReaderControl_PdfLoaded(object sender, EventArgs e)
        {
            this.tb_PageNum.Text = this.pdfReaderControl.CurrentPageNumber.ToString();
        }

        private void tb_PageNum_LostFocus(object sender, RoutedEventArgs e)
        {
            // A number typed but not confirmed with Enter is dropped.
            this.tb_PageNum.Text = this.pdfReaderControl.CurrentPageNumber.ToString();
        }

        /// <summary>
        /// Steps back one page. The three branches depend on CurrentPageNumber: with no document
        /// (page 0) StrPageNum stays as it is; on page 1 the first-page tip shows for 2 seconds;
        /// on page 3 StrPageNum is set to "2".
        /// </summary>
        private void GoToPreviousPage()
        {
            // Zero means no document is open; this branch calls HandlePageNum without changing
            // StrPageNum.
            if (this.pdfReaderControl.CurrentPageNumber == 0)
            {
                this.HandlePageNum();
            }
            else if (this.pdfReaderControl.CurrentPageNumber - 1 <= 0)
            {
                this.ShowTipWithTextAndTime(2.0, "已经是第一页了");
            }
            else
            {
                // The page text is set before HandlePageNum is called, so any code there that
                // reads StrPageNum sees the new value.
                this.StrPageNum = (this.pdfReaderControl.CurrentPageNumber - 1).ToString();
                this.HandlePageNum();
            }
        }

        private void GoToNextPage()
        {
            if (this.pdfReaderControl.CurrentPageNumber + 1 > this.pdfReaderControl.TotalPages)
            {
                this.ShowTipWithTextAndTime(2.0, "已经是最后一页了");
            }
            else
            {
                this.StrPageNum = (this.pdfReaderControl.CurrentPageNumber + 1).ToString();
                this.HandlePageNum();
            }
        }

        /// <summary>
        /// Shows the page StrPageNum names; text that is no page number of the document leaves the
        /// current page shown.
        /// </summary>
        private void HandlePageNum()
        {
            int pageNumber;
            if (int.TryParse(this.StrPageNum, out pageNumber) && pageNumber >= 1 && pageNumber <= this.pdfReaderControl.TotalPages)
            {
                this.DisplayPage(pageNumber);
            }
            else
            {
                this.DisplayPage(this.pdfReaderControl.CurrentPageNumber);
            }
        }
    }
}
