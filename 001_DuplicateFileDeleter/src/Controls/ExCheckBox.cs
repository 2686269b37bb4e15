/*
 * Extends CheckBox with extra dependency properties: a DataSelectedType selection value, two pairs
 * of sizes, an image source and an integer count. The class only stores these values. It reads
 * none of them itself and registers no change callbacks, so they take effect only where a style,
 * template or binding uses them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DuplicateFileDeleter.Controls
{
    public class ExCheckBox : CheckBox
    {
        /// <summary>
        /// Starts at DataSelectedType.UnSelect and is separate from the inherited IsChecked;
        /// nothing in this class keeps the two in step.
        /// </summary>
        public static readonly DependencyProperty SelectTypeProperty = DependencyProperty.Register("SelectType", typeof(DataSelectedType), typeof(ExCheckBox), new PropertyMetadata(DataSelectedType.UnSelect));
        /// <summary>
        /// Defaults to 0.0, like the other three double sizes; no validation callback is
        /// registered, so any double, including a negative one, is stored as given.
        /// </summary>
        public static readonly DependencyProperty ExWidthProperty = DependencyProperty.Register("ExWidth", typeof(double), typeof(ExCheckBox), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ExHeightProperty = DependencyProperty.Register("ExHeight", typeof(double), typeof(ExCheckBox), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ImgWidthProperty = DependencyProperty.Register("ImgWidth", typeof(double), typeof(ExCheckBox), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ImgHeightProperty = DependencyProperty.Register("ImgHeight", typeof(double), typeof(ExCheckBox), new PropertyMetadata(0.0));
        /// <summary>
        /// Defaults to null, so no image is supplied until one is assigned.
        /// </summary>
        public static readonly DependencyProperty ImgSourceProperty = DependencyProperty.Register("ImgSource", typeof(ImageSource), typeof(ExCheckBox), new PropertyMetadata(null));
        /// <summary>
        /// Starts at 0 and is not derived from any collection here, so the code that sets it must
        /// keep it current.
        /// </summary>
        public static readonly DependencyProperty DatasCountProperty = DependencyProperty.Register("DatasCount", typeof(int), typeof(ExCheckBox), new PropertyMetadata(0));

        /// <summary>
        /// The CLR wrappers only call GetValue and SetValue; bindings and styles write the
        /// dependency property directly without passing through them, so logic placed in these
        /// setters would not always run.
        /// </summary>
        public DataSelectedType SelectType
        {
            get { return (DataSelectedType)GetValue(SelectTypeProperty); }
            set { SetValue(SelectTypeProperty, value); }
        }
        public double ExWidth
        {
            get { return (double)GetValue(ExWidthProperty); }
            set { SetValue(ExWidthProperty, value); }
        }
        public double ExHeight
        {
            get { return (double)GetValue(ExHeightProperty); }
            set { SetValue(ExHeightProperty, value); }
        }
        public double ImgWidth
        {
            get { return (double)GetValue(ImgWidthProperty); }
            set { SetValue(ImgWidthProperty, value); }
        }
        public double ImgHeight
        {
            get { return (double)GetValue(ImgHeightProperty); }
            set { SetValue(ImgHeightProperty, value); }
        }
        public ImageSource ImgSource
        {
            get { return (ImageSource)GetValue(ImgSourceProperty); }
            set { SetValue(ImgSourceProperty, value); }
        }
        public int DatasCount
        {
            get { return (int)GetValue(DatasCountProperty); }
            set { SetValue(DatasCountProperty, value); }
        }
    }
}
