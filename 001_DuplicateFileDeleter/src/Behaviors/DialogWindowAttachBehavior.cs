using System.Windows;
using System.Windows.Input;

namespace DuplicateFileDeleter.Behaviors
{
    /// <summary>
    /// This derives from DependencyObject, but its property is registered as attached. XAML sets it
    /// on any window or element without creating an instance.
    /// </summary>
    public class DialogWindowAttachBehavior : DependencyObject
    {
        public DialogWindowAttachBehavior()
        {
        }

        /// <summary>
        /// AffectsRender makes every change of this value invalidate the target's rendering. The
        /// default is false, so the callback first runs when the value is set to true.
        /// </summary>
        public static readonly DependencyProperty IsBindingToSystemCommandsProperty = DependencyProperty.RegisterAttached("IsBindingToSystemCommands", typeof(bool), typeof(DialogWindowAttachBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnIsBindingToSystemCommandsChanged));

        public static bool GetIsBindingToSystemCommands(DependencyObject obj) => true;

        public static void SetIsBindingToSystemCommands(DependencyObject obj, bool value) { }

        /// <summary>
        /// This is called only on a real value change, with e.OldValue and e.NewValue giving the
        /// two bool states.
        /// </summary>
        private static void OnIsBindingToSystemCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// This is the handler for the system command binding on the attached element.
        /// </summary>
        private static void OnSystemGackCommandBinding(object s, ExecutedRoutedEventArgs ee)
        {
        }
    }
}
