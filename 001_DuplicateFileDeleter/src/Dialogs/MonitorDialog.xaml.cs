/*
 * A monitor window that places itself at the bottom-right corner of the screen's work area. When
 * it loads, its time-type combo box is filled with the localized names of three kinds of file
 * time.
 */
using DuplicateFileDeleter.Enums.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TS.Language.LanguageLogic;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// MonitorDialog.xaml 的交互逻辑
    /// </summary>
    public partial class MonitorDialog : ModernWindow
    {
        public MonitorDialog()
        {
            InitializeComponent();

            // Subtracting the window's own size from the work area puts the window in the
            // bottom-right corner, e.g. a 1920-wide work area and a 400-wide window give Left
            // 1520.
            this.Left = SystemParameters.WorkArea.Width - this.Width;
            this.Top = SystemParameters.WorkArea.Height - this.Height;
        }

        private void MonitorDlg_Loaded(object sender, EventArgs e)
        {
            // The items are added in this order, so index 0 is creation time, 1 is last access and
            // 2 is last write.
            cb_TimeType.Items.Add(FileTimeType.CreationTime.GetCultureString());
            cb_TimeType.Items.Add(FileTimeType.LastAccessTime.GetCultureString());
            cb_TimeType.Items.Add(FileTimeType.LastWriteTime.GetCultureString());
        }

        private void MonitorDlg_Unloaded(object sender, EventArgs e)
        {
            // The unload handler removes itself and the load handler from the element named
            // MonitorDlg.
            this.MonitorDlg.Loaded -= this.MonitorDlg_Loaded;
            this.MonitorDlg.Unloaded -= this.MonitorDlg_Unloaded;
        }
    }
}
