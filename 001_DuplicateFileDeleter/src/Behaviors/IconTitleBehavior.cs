using System.Windows;
using System.Windows.Media;

namespace DuplicateFileDeleter.Behaviors
{
    /// <summary>
    /// This is used only through its attached properties and static callbacks. The public
    /// constructor is never needed from XAML.
    /// </summary>
    public class IconTitleBehavior : DependencyObject
    {
        /// <summary>
        /// Read from the application resources at each use, so the type also loads when no
        /// Application exists. The "as" cast gives null when the resource is missing or is not a
        /// DrawingImage.
        /// </summary>
        private static DrawingImage EmptyFileIcon => System.Windows.Application.Current?.Resources["EmptyFileIcon"] as DrawingImage;

        /// <summary>
        /// This follows the same rule as EmptyFileIcon. It is null if "EmptyFolderIcon" is absent
        /// or of another type.
        /// </summary>
        private static DrawingImage EmptyFolderIcon => System.Windows.Application.Current?.Resources["EmptyFolderIcon"] as DrawingImage;

        public IconTitleBehavior()
        {
        }

        /// <summary>
        /// The callback fires only when IsIconAttach changes from its default false, so setting it
        /// to false leaves the callback unrun.
        /// </summary>
        public static readonly DependencyProperty IsIconAttachProperty = DependencyProperty.RegisterAttached("IsIconAttach", typeof(bool), typeof(IconTitleBehavior), new PropertyMetadata(false, OnIsIconAttach));

        /// <summary>
        /// Setting this to false likewise never reaches OnIsTitleAttach, because false equals the
        /// default.
        /// </summary>
        public static readonly DependencyProperty IsTitleAttachProperty = DependencyProperty.RegisterAttached("IsTitleAttach", typeof(bool), typeof(IconTitleBehavior), new PropertyMetadata(false, OnIsTitleAttach));

        /// <summary>
        /// Get the IsIconAttach from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>IsIconAttach</returns>
        public static bool GetIsIconAttach(DependencyObject obj) => (bool)obj.GetValue(IsIconAttachProperty);

        /// <summary>
        /// Set the IsIconAttach into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">IsIconAttach</param>
        public static void SetIsIconAttach(DependencyObject obj, bool value) { obj.SetValue(IsIconAttachProperty, value); }

        /// <summary>
        /// Get the IsTitleAttach from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>IsTitleAttach</returns>
        public static bool GetIsTitleAttach(DependencyObject obj) => (bool)obj.GetValue(IsTitleAttachProperty);

        /// <summary>
        /// Set the IsTitleAttach into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">IsTitleAttach</param>
        public static void SetIsTitleAttach(DependencyObject obj, bool value) { obj.SetValue(IsTitleAttachProperty, value); }

        /// <summary>
        /// default(PropertyChangedCallback) is null, so this overload registers no change callback.
        /// The default value of Icon is null.
        /// </summary>
        public static readonly DependencyProperty IconProperty = DependencyProperty.RegisterAttached("Icon", typeof(ImageSource), typeof(IconTitleBehavior), new PropertyMetadata(default(PropertyChangedCallback)));

        /// <summary>
        /// Get the Icon from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>Icon</returns>
        public static ImageSource GetIcon(DependencyObject obj) => (ImageSource)obj.GetValue(IconProperty);

        /// <summary>
        /// Set the Icon into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">Icon</param>
        public static void SetIcon(DependencyObject obj, ImageSource value) { obj.SetValue(IconProperty, value); }

        /// <summary>
        /// Title is registered the same way as Icon, with no change callback and a null default
        /// string.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.RegisterAttached("Title", typeof(string), typeof(IconTitleBehavior), new PropertyMetadata(default(PropertyChangedCallback)));

        /// <summary>
        /// Get the Title from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>Title</returns>
        public static string GetTitle(DependencyObject obj) => (string)obj.GetValue(TitleProperty);

        /// <summary>
        /// Set the Title into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">Title</param>
        public static void SetTitle(DependencyObject obj, string value) { obj.SetValue(TitleProperty, value); }

        /// <summary>
        /// e.NewValue is the boxed bool that was set. It is true on the first call, because the
        /// callback only fires on a change from false. An Image then shows the attached Icon, or
        /// the empty file icon when none is set.
        /// </summary>
        private static void OnIsIconAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is System.Windows.Controls.Image image && (bool)e.NewValue)
            {
                image.Source = GetIcon(d) ?? EmptyFileIcon;
            }
        }

        /// <summary>
        /// This is the same rule as OnIsIconAttach, applied to the title flag: a TextBlock then
        /// shows the attached Title.
        /// </summary>
        private static void OnIsTitleAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is System.Windows.Controls.TextBlock textBlock && (bool)e.NewValue)
            {
                textBlock.Text = GetTitle(d);
            }
        }
    }
}
