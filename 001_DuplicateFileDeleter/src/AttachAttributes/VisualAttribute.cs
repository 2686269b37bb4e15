/*
 * Declares an attached Brush property, SecondBackground, with no default brush and no change
 * callback. It only stores a value that styles or templates can read through the static getter and
 * setter.
 */
using System.Windows;
using System.Windows.Media;

namespace DuplicateFileDeleter.AttachAttributes
{
    public class VisualAttribute
    {
        public static readonly DependencyProperty SecondBackgroundProperty = DependencyProperty.RegisterAttached("SecondBackground", typeof(Brush), typeof(VisualAttribute),new PropertyMetadata(null));
        public static void SetSecondBackground(DependencyObject dp, Brush value)
        {
            dp.SetValue(SecondBackgroundProperty, value);
        }
        public static Brush GetSecondBackground(DependencyObject dp)
        {
            return (Brush)dp.GetValue(SecondBackgroundProperty);
        }
    }
}
