// Stand-in for the outside TS.ControlLibV2.Controls.PopupButton: a toggle button that unchecks when it loses focus.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TS.ControlLibV2.Controls
{
    public class PopupButton : ToggleButton
    {
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            IsChecked = false;
        }
    }
}
