/*
 * Adds handling for the standard minimise and close system commands to any Window whose attached
 * IsBindingToSystemCommands flag turns true. The change callback registers two CommandBindings
 * that share one executed handler, and that handler minimises or closes the window through
 * SystemCommands. Turning the flag to false removes nothing, so each later change back to true
 * adds another pair of bindings.
 */
using System.Windows;
using System.Windows.Input;

namespace DuplicateFileDeleter.Behaviors
{
    public class DialogWindowAttachBehavior : DependencyObject
    {
        public DialogWindowAttachBehavior()
        {
        }

        public static readonly DependencyProperty IsBindingToSystemCommandsProperty = DependencyProperty.RegisterAttached("IsBindingToSystemCommands", typeof(bool), typeof(DialogWindowAttachBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnIsBindingToSystemCommandsChanged));

        public static bool GetIsBindingToSystemCommands(DependencyObject obj) => (bool)obj.GetValue(IsBindingToSystemCommandsProperty);

        public static void SetIsBindingToSystemCommands(DependencyObject obj, bool value) { obj.SetValue(IsBindingToSystemCommandsProperty, value); }

        /// <summary>
        /// This is called only on a real value change, with e.OldValue and e.NewValue giving the
        /// two bool states. A dialog window gets bindings for the minimise and close commands.
        /// </summary>
        private static void OnIsBindingToSystemCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a Window, and any change to false, are ignored.
            if (d is Window window && (bool)e.NewValue)
            {
                window.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, OnSystemCommandExecuted));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, OnSystemCommandExecuted));
            }
        }

        private static void OnSystemCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The bindings are only added to a Window's CommandBindings, so sender is normally
            // that window.
            if (!(sender is Window window))
            {
                return;
            }
            // Only the two registered commands reach this handler, so every case that is not
            // minimise is the close command.
            if (e.Command == SystemCommands.MinimizeWindowCommand)
            {
                SystemCommands.MinimizeWindow(window);
            }
            else
            {
                SystemCommands.CloseWindow(window);
            }
        }
    }
}
