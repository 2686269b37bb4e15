/*
 * Attaches a WPF Adorner to the UIElement given to the constructor. Its overrides report a zero
 * size for measure and arrange, no visual children and a null desired transform, so as shown it
 * adds nothing to layout or rendering, and UpdatePosition leaves it unchanged.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Geometry = System.Windows.Media.Geometry;

namespace DuplicateFileDeleter.Helper
{
	public class DragAdorner : Adorner
	{
        public DragAdorner(UIElement adornedElement) : base(adornedElement)
        {
        }

        public void UpdatePosition(Point mousePos)
        {

        }

        protected override System.Windows.Size MeasureOverride(System.Windows.Size constraint)
        {
            return default(System.Windows.Size);
        }

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size finalSize)
        {
            return default(System.Windows.Size);
        }

        protected override Visual GetVisualChild(int index)
        {
            return null;
        }


        /// <summary>
        /// With a count of zero, WPF never asks GetVisualChild for any index.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return 0; }
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            return null;
        }

        private SolidColorBrush GetBrushWithOpacity(SolidColorBrush brush, double opacity)
        {
            return null;
        }
	}
}
