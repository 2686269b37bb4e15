/*
 * Defines an attached double property, registered under the name ExCornerRadius with a default of
 * 8.0, that any DependencyObject can carry. GetExCornerRadius and SetExCornerRadius read and write
 * it on the element passed in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    public class ThumbWidthHelper
    {
        public static readonly DependencyProperty ThumbWidthProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetExCornerRadius(DependencyObject element)
        {
            // The unboxing cast holds because the property is registered as double; an element
            // that never set it yields 8.0.
            return (double)element.GetValue(ThumbWidthProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetExCornerRadius(DependencyObject element, double value)
        {
            element.SetValue(ThumbWidthProperty, value);
        }

        static ThumbWidthHelper()
        {
            // The static constructor fills the field before the first Get or Set call uses it.
            ThumbWidthHelper.ThumbWidthProperty = DependencyProperty.RegisterAttached("ExCornerRadius", typeof(double), typeof(ThumbWidthHelper), new PropertyMetadata(8.0));
        }
    }
}
