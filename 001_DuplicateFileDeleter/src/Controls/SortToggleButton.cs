using System.Windows;
using System.Windows.Controls.Primitives;

namespace DuplicateFileDeleter.Controls
{
    public class SortToggleButton : ToggleButton
    {
        /// <summary>
        /// Registers IsAsc with a default of false, for use by bindings and styles; the CLR wrapper
        /// below reads and writes it.
        /// </summary>
        public static readonly DependencyProperty IsAscProperty = DependencyProperty.Register("IsAsc", typeof(bool), typeof(SortToggleButton), new PropertyMetadata(false));

        /// <summary>
        /// 当前是否是升序
        /// </summary>
        public bool IsAsc
        {
            get
            {
                return (bool)GetValue(IsAscProperty);
            }
            set
            {
                SetValue(IsAscProperty, value);
            }
        }
    }
}
