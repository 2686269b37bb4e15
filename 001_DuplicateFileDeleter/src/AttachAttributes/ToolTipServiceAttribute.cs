using System.Windows;

namespace DuplicateFileDeleter.AttachAttributes
{
    public class ToolTipServiceAttribute
    {
        /// <summary>
        /// Attached flag for showing tooltips on disabled controls; defaults to false, and its
        /// change callback passes the value on to ToolTipService.ShowOnDisabled.
        /// </summary>
        public static readonly DependencyProperty EnableToolTipOnDisabledProperty = DependencyProperty.RegisterAttached("EnableToolTipOnDisabled", typeof(bool), typeof(ToolTipServiceAttribute),
            new PropertyMetadata(false, (d, e) =>
            {
                System.Windows.Controls.ToolTipService.SetShowOnDisabled(d, (bool)e.NewValue);
            }));

        public static bool GetEnableToolTipOnDisabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableToolTipOnDisabledProperty);
        }
        public static void SetEnableToolTipOnDisabled(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableToolTipOnDisabledProperty, value);
        }
    }
}
