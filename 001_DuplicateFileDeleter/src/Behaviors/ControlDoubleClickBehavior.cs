using System.Windows;
using System.Windows.Input;

namespace DuplicateFileDeleter.Behaviors
{
    /// <summary>
    /// Attached Behavior for double click in ToggleButton or Button etc
    /// </summary>
    public static class ControlDoubleClickBehavior // XAML Usage: <Button Command="{Binding TestCommand}" behaviors:ControlDoubleClickBehavior.DisableDoubleClick="True" />
    {
        #region DisableDoubleClick

        /// <summary>
        /// DisableDoubleClick beAttached Property
        /// </summary>
        public static readonly DependencyProperty DisableDoubleClickProperty = DependencyProperty.RegisterAttached("DisableDoubleClick", typeof(bool), typeof(ControlDoubleClickBehavior), new PropertyMetadata(false, OnDisableDoubleClickChanged));

        /// <summary>
        /// Get the DisableDoubleClick from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>DisableDoubleClick</returns>
        public static bool GetDisableDoubleClick(DependencyObject obj) => (bool)obj.GetValue(DisableDoubleClickProperty);

        /// <summary>
        /// Set the DisableDoubleClick into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">DisableDoubleClick</param>
        public static void SetDisableDoubleClick(DependencyObject obj, bool value) { obj.SetValue(DisableDoubleClickProperty, value); }

        /// <summary>
        /// WPF calls this only when the attached value really changes, for example from the default
        /// false to true. Setting the same value again does not call it.
        /// </summary>
        private static void OnDisableDoubleClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hook(d, e, OnDisableDoubleClickPreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// This is the mouse-down handler for the DisableDoubleClick option. Preview events tunnel,
        /// so it runs before the control's own handlers for the same press.
        /// </summary>
        private static void OnDisableDoubleClickPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The second press of a double click never reaches the control.
            if (e.ClickCount > 1)
            {
                e.Handled = true;
            }
        }

        #endregion DisableDoubleClick

        #region EnableDoubleClick

        /// <summary>
        /// EnableDoubleClick beAttached Property
        /// </summary>
        public static readonly DependencyProperty EnableDoubleClickProperty = DependencyProperty.RegisterAttached("EnableDoubleClick", typeof(bool), typeof(ControlDoubleClickBehavior), new PropertyMetadata(false, OnEnableDoubleClickChanged));

        /// <summary>
        /// Get the EnableDoubleClick from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>EnableDoubleClick</returns>
        public static bool GetEnableDoubleClick(DependencyObject obj) => (bool)obj.GetValue(EnableDoubleClickProperty);

        /// <summary>
        /// Set the EnableDoubleClick into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">EnableDoubleClick</param>
        public static void SetEnableDoubleClick(DependencyObject obj, bool value) { obj.SetValue(EnableDoubleClickProperty, value); }

        /// <summary>
        /// This is registered for EnableDoubleClick the same way as OnDisableDoubleClickChanged. It
        /// is called only on a real change away from the default false.
        /// </summary>
        private static void OnEnableDoubleClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hook(d, e, OnEnableDoubleClickPreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// This is the preview mouse-down handler for the EnableDoubleClick option. It runs in the
        /// tunnelling phase, before the control's own click handling.
        /// </summary>
        private static void OnEnableDoubleClickPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double click runs the attached Command with the attached CommandParameter.
            var element = (DependencyObject)sender;
            var command = GetCommand(element);
            var parameter = GetCommandParameter(element);
            if (e.ClickCount == 2 && command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
                e.Handled = true;
            }
        }

        #endregion EnableDoubleClick

        #region Command

        /// <summary>
        /// Gets or sets the DependencyProperty for ICommand.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ControlDoubleClickBehavior), new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// Gets the ICommand property value.
        /// </summary>
        /// <param name="obj">The DependencyObject to get the property value from.</param>
        /// <returns>The property value.</returns>
        public static ICommand GetCommand(DependencyObject obj) => (ICommand)obj.GetValue(CommandProperty);

        /// <summary>
        /// Sets the ICommand property value.
        /// </summary>
        /// <param name="obj">The DependencyObject to set the property value on.</param>
        /// <param name="value">The to set the property value on.</param>
        public static void SetCommand(DependencyObject obj, ICommand value) { obj.SetValue(CommandProperty, value); }

        #endregion Command

        #region CommandParameter

        /// <summary>
        /// Gets or sets the DependencyProperty for CommandParameter.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(ControlDoubleClickBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Gets the CommandParameter property value.
        /// </summary>
        /// <param name="obj">The DependencyObject to get the property value from.</param>
        /// <returns>The property value.</returns>
        public static object GetCommandParameter(DependencyObject obj) => obj.GetValue(CommandParameterProperty);

        /// <summary>
        /// Sets the CommandParameter property value.
        /// </summary>
        /// <param name="obj">The DependencyObject to set the property value on.</param>
        /// <param name="value">The to set the property value on.</param>
        public static void SetCommandParameter(DependencyObject obj, object value) { obj.SetValue(CommandParameterProperty, value); }

        #endregion CommandParameter

        #region DisableToggleDoubleClick

        /// <summary>
        /// DisableToggleDoubleClick beAttached Property
        /// </summary>
        public static readonly DependencyProperty DisableToggleDoubleClickProperty = DependencyProperty.RegisterAttached("DisableToggleDoubleClick", typeof(bool), typeof(ControlDoubleClickBehavior), new PropertyMetadata(false, OnDisableToggleDoubleClickChanged));

        /// <summary>
        /// Get the DisableToggleDoubleClick from Specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <returns>DisableToggleDoubleClick</returns>
        public static bool GetDisableToggleDoubleClick(DependencyObject obj) => (bool)obj.GetValue(DisableToggleDoubleClickProperty);

        /// <summary>
        /// Set the DisableToggleDoubleClick into specified UI object
        /// </summary>
        /// <param name="obj">UI object</param>
        /// <param name="value">DisableToggleDoubleClick</param>
        public static void SetDisableToggleDoubleClick(DependencyObject obj, bool value) { obj.SetValue(DisableToggleDoubleClickProperty, value); }

        /// <summary>
        /// This is the change callback for DisableToggleDoubleClick, kept separate from
        /// DisableDoubleClick. Both options can be set on one element.
        /// </summary>
        private static void OnDisableToggleDoubleClickChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Hook(d, e, OnDisableToggleDoubleClickPreviewMouseLeftButtonDown);
        }

        /// <summary>
        /// This is the preview mouse-down handler for the toggle variant. It runs before a
        /// ToggleButton's own handling of the same press.
        /// </summary>
        private static void OnDisableToggleDoubleClickPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A ToggleButton would otherwise flip twice on a double click.
            if (e.ClickCount > 1)
            {
                e.Handled = true;
            }
        }

        #endregion DisableToggleDoubleClick

        /// <summary>
        /// Adds the handler when the option turns true and removes it when it turns false.
        /// </summary>
        private static void Hook(DependencyObject d, DependencyPropertyChangedEventArgs e, MouseButtonEventHandler handler)
        {
            if (d is UIElement element)
            {
                element.PreviewMouseLeftButtonDown -= handler;
                if ((bool)e.NewValue)
                {
                    element.PreviewMouseLeftButtonDown += handler;
                }
            }
        }
    }
}
