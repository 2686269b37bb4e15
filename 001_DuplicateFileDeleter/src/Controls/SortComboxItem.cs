/*
 * Declares two ComboBoxItem subclasses that each add one dependency property and no behaviour.
 * ShowLineComboBoxItem carries an IsShowLine bool that defaults to false, and ImageComboBoxItem
 * carries an ImgSource ImageSource that defaults to null. Their CLR wrappers only forward to
 * GetValue and SetValue, so styles and bindings act on the registered properties themselves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DuplicateFileDeleter.Controls
{
    public class ShowLineComboBoxItem : ComboBoxItem
    {
        public static readonly DependencyProperty IsShowLineProperty = DependencyProperty.Register("IsShowLine", typeof(bool), typeof(ShowLineComboBoxItem), new PropertyMetadata(false));
        public bool IsShowLine
        {
            get { return (bool)GetValue(IsShowLineProperty); }
            set { SetValue(IsShowLineProperty, value); }
        }
    }

    public class ImageComboBoxItem : ComboBoxItem
    {
        public static readonly DependencyProperty ImgSourceProperty =
            DependencyProperty.Register("ImgSource", typeof(ImageSource), typeof(ImageComboBoxItem), new PropertyMetadata(null));

        public ImageSource ImgSource
        {
            get
            {
                return (ImageSource)GetValue(ImgSourceProperty);
            }
            set
            {
                SetValue(ImgSourceProperty, value);
            }
        }
    }
}
