/*
 * An attached boolean property that, when set to true on a Window, adds command bindings for the
 * minimize, maximize, restore, close and system-menu SystemCommands. Those routed commands are
 * then handled by the window itself. Each handler checks that the sender is a Window and otherwise
 * does nothing. Setting the property back to false removes no bindings.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Behaviors
{
    public class WindowAttachBehavior : DependencyObject
    {
        public static readonly DependencyProperty IsBindingToSystemCommandsProperty = DependencyProperty.RegisterAttached("IsBindingToSystemCommands", typeof(bool), typeof(WindowAttachBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnIsBindingToSystemCommandsPropertyChanged)));
        public static bool GetIsBindingToSystemCommands(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsBindingToSystemCommandsProperty);
        }
        public static void SetIsBindingToSystemCommands(DependencyObject obj, bool value)
        {
            obj.SetValue(IsBindingToSystemCommandsProperty, value);
        }
        private static void OnIsBindingToSystemCommandsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            // Targets that are not windows are ignored, and a change to false adds nothing.
            if (window != null && (bool)(e.NewValue))
            {
                window.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, MinimizeCommand_Executed));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, MaximizeCommand_Executed));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, RestoreCommand_Executed));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, CloseCommand_Executed));
                window.CommandBindings.Add(new CommandBinding(SystemCommands.ShowSystemMenuCommand, ShowSystemMenuCommand_Executed));
            }
        }

        private static void MinimizeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The sender is the element that owns the binding, which is the window the bindings
            // were added to.
            Window window = sender as Window;
            if (window != null)
            {
                window.WindowState = WindowState.Minimized;
            }
        }
        private static void MaximizeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // Maximize works as a toggle: a maximized window returns to Normal, while a Normal
                // or Minimized window becomes Maximized.
                window.WindowState = window.WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
            }
        }
        private static void RestoreCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // Restore also toggles: a Normal window becomes Maximized, and a Maximized or
                // Minimized window goes back to Normal.
                window.WindowState = window.WindowState == WindowState.Normal ? WindowState.Maximized : WindowState.Normal;
            }
        }
        private static void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                window.Close();
            }
        }
        private static void ShowSystemMenuCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Window window = sender as Window;
            if (window != null)
            {
                // The menu opens at the current mouse position, converted from window-relative
                // coordinates to screen coordinates for ShowSystemMenu.
                Point point = window.PointToScreen(Mouse.GetPosition(window));
                SystemCommands.ShowSystemMenu(window, point);
            }
        }
    }
}
