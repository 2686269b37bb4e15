/*
 * Keeps a TextBlock's displayed Text equal to FullText, shortened with a trailing ellipsis so that
 * it fits the control's current width. Trimming runs again whenever FullText is assigned through
 * its property and whenever the control's size changes. Widths are measured with FormattedText,
 * using a Typeface rebuilt from the current font settings before each trim.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DuplicateFileDeleter.Controls
{
    public partial class TrimmedTextBlock : TextBlock
    {
        public static readonly DependencyProperty FullTextProperty = DependencyProperty.Register("FullText", typeof(string), typeof(TrimmedTextBlock), new PropertyMetadata(string.Empty));

        public string FullText
        {
            get
            {
                return (string)GetValue(FullTextProperty);
            }
            set
            {
                SetValue(FullTextProperty, value);
                ApplyTrimming();
            }
        }
        /// <summary>
        /// Rebuilt at the start of each ApplyTrimming before any measurement there, so widths
        /// follow the current font family, style, weight and stretch.
        /// </summary>
        private Typeface typeFace;

        public TrimmedTextBlock()
        {
            SizeChanged += NewSizeChangedEvent;
        }

        internal double GetTextWidth(string str)
        {
            // The black brush does not affect the width; only the text, culture, flow direction,
            // typeface and FontSize do.
            FormattedText formattedText = new FormattedText(str, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeFace, this.FontSize, Brushes.Black);
            return formattedText.Width;
        }

        private void NewSizeChangedEvent(object sender, SizeChangedEventArgs e)
        {
            ApplyTrimming();

        }

        /// <summary>
        /// Shows FullText, cut at the end and closed with "..." when it is wider than the block.
        /// </summary>
        private void ApplyTrimming()
        {
            typeFace = new Typeface(FontFamily, FontStyle, FontWeight, FontStretch);
            string text = FullText ?? string.Empty;
            // An ActualWidth of 0 means the control has not been laid out yet, so the full text is
            // shown as it is and the SizeChanged that follows layout trims it.
            if (ActualWidth <= 0 || GetTextWidth(text) <= ActualWidth)
            {
                Text = text;
                return;
            }
            int length = text.Length;
            // Drops one character at a time from the end and measures again with the ellipsis
            // appended; if even "..." alone is too wide, length reaches 0 and only "..." is shown.
            while (length > 0 && GetTextWidth(text.Substring(0, length) + "...") > ActualWidth)
            {
                length--;
            }
            Text = text.Substring(0, length) + "...";
        }
    }
}
