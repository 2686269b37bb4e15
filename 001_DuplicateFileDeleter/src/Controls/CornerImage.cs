/*
 * Draws the image source as a rounded rectangle filled with an image brush stretched to the
 * control's actual size, replacing Image's own rendering.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DuplicateFileDeleter.Controls
{
    public class CornerImage : Image
    {
        /// <summary>
        /// Passed as the outline pen; while it stays null, the rectangle is drawn as fill only,
        /// with no border.
        /// </summary>
        protected Pen pen;

        public static readonly DependencyProperty BorderCornerProperty = DependencyProperty.Register("BorderCorner", typeof(double), typeof(CornerImage), new PropertyMetadata(0.0));

        public double BorderCorner { get { return (double)GetValue(BorderCornerProperty); } set { SetValue(BorderCornerProperty, value); } }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            if (Source == null)
                return;

            // BorderCorner serves as both radii, so corners are circular; the default 0 gives
            // square corners.
            dc.DrawRoundedRectangle(new ImageBrush { ImageSource = this.Source }, pen, new Rect(new Point(0, 0), new Size(ActualWidth, ActualHeight)), BorderCorner, BorderCorner);
        }
    }
}
