/*
 * A menu item with a bool IsRegisterVisibility dependency property, registered with a default of
 * false and exposed through a CLR wrapper.
 */
using DuplicateFileDeleter.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Controls
{
    public class IsRegisterMenuItem : MenuItem
    {
        /// <summary>
        /// The property is registered under the name IsRegisterVisibility, which lets XAML bindings
        /// and styles target it on this menu item.
        /// </summary>
        public static readonly DependencyProperty IsRegisterVisibilityProperty = DependencyProperty.Register("IsRegisterVisibility", typeof(bool), typeof(IsRegisterMenuItem), new PropertyMetadata(false));
       
        /// <summary>
        /// binding注册状态
        /// </summary>
        public bool IsRegisterVisibility
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }
}
