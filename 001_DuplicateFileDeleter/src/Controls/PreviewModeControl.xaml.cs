/*
 * An ItemsControl whose markup is defined in its XAML and loaded when the constructor calls
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Controls
{
    /// <summary>
    /// PreviewModeControl.xaml 的交互逻辑
    /// </summary>
    public partial class PreviewModeControl : ItemsControl
    {
        public PreviewModeControl()
        {
            this.InitializeComponent();
        }
    }
}
