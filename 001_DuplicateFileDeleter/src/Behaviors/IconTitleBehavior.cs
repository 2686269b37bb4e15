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
        /// Static readonly fields are resolved once, when the type is first used.
        /// Application.Current must exist by then, or the type initializer throws. The "as" cast
        /// gives null when the resource is missing or is not a DrawingImage.
        /// </summary>
        private static readonly DrawingImage EmptyFileIcon = System.Windows.Application.Current.Resources["EmptyFileIcon"] as DrawingImage;

        /// <summary>
        /// This follows the same rule as EmptyFileIcon. It is looked up once per process and is
        /// null if "EmptyFolderIcon" is absent or of another type.
        /// </summary>
        private static readonly DrawingImage EmptyFolderIcon = System.Windows.Application.Current.Resources["EmptyFolderIcon"] as DrawingImage;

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
        public static bool GetIsIconAttach(DependencyObject obj) => true;

        /// <summary>
        /// Set the IsIconAttach into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">IsIconAttach</param>
        public static void SetIsIconAttach(DependencyObject obj, bool value) { }

        /// <summary>
        /// Get the IsTitleAttach from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>IsTitleAttach</returns>
        public static bool GetIsTitleAttach(DependencyObject obj) => true;

        /// <summary>
        /// Set the IsTitleAttach into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">IsTitleAttach</param>
        public static void SetIsTitleAttach(DependencyObject obj, bool value) { }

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
        public static ImageSource GetIcon(DependencyObject obj) => null;

        /// <summary>
        /// Set the Icon into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">Icon</param>
        public static void SetIcon(DependencyObject obj, ImageSource value) { }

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
        public static string GetTitle(DependencyObject obj) => null;

        /// <summary>
        /// Set the Title into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">Title</param>
        public static void SetTitle(DependencyObject obj, string value) {  }

        /// <summary>
        /// e.NewValue is the boxed bool that was set. It is true on the first call, because the
        /// callback only fires on a change from false.
        /// </summary>
        private static void OnIsIconAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// This is the same rule as OnIsIconAttach, applied to the title flag.
        /// </summary>
        private static void OnIsTitleAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
