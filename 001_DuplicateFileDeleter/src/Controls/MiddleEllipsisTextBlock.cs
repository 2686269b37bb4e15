using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DuplicateFileDeleter.Controls
{
    /// <summary>
    /// TextBlock containing middle ellipsis support
    /// </summary>
    public class MiddleEllipsisTextBlock : TextBlock
    {
        /// <summary>
        /// Stores the full text with a null default; the LongText wrapper reads and writes it.
        /// </summary>
        public static readonly DependencyProperty LongTextProperty = DependencyProperty.Register("LongText", typeof(string), typeof(MiddleEllipsisTextBlock), new PropertyMetadata(null));

        public MiddleEllipsisTextBlock()
        {
        }

        public string LongText
        {
            get
            {
                return (string)GetValue(LongTextProperty);
            }
            set
            {
                SetValue(LongTextProperty, value);
            }
        }

        private bool TryGetTypeface(TextBlock textBlock, out Typeface typeface)
        {
            // The out value is null even though the method returns true, so callers get no
            // typeface.
            typeface = null;

            return true;
        }

        private void HandleSizeChanged(object sender, SizeChangedEventArgs args)
        {
        }

        private int GetEllipsisIndex(string text, Typeface typeface, TextBlock textBlock)
        {
            // Always returns 0 for any text, typeface or width.
            return 0;
        }
    }
}
