/*
 * A window that only loads its XAML-defined layout; its constructor adds no handlers, data or
 * other behavior of its own.
 */
using DuplicateFileDeleter.Enums.Base;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Dialogs
{
    /// <summary>
    /// GoogleDriveFolderDlg.xaml 的交互逻辑
    /// </summary>
    public partial class GoogleDriveFolderDlg : ModernWindow
    {
        public GoogleDriveFolderDlg()
        {
            InitializeComponent();
        }
    }
}
