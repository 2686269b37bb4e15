// Stand-in for the outside TS.ControlLibV2.Controls.PopupButton: a toggle button whose popup content shows under it while it is checked and closes when it loses focus.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TS.ControlLibV2.Controls
{
    public class PopupButton : ToggleButton
    {
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(UIElement), typeof(PopupButton), new PropertyMetadata(null, (d, e) => ((PopupButton)d)._popup.Child = (UIElement)e.NewValue));

        private readonly Popup _popup = new Popup { Placement = PlacementMode.Bottom, StaysOpen = true };

        public PopupButton()
        {
            _popup.PlacementTarget = this;
            _popup.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { Source = this });
        }

        public UIElement PopupContent
        {
            get { return (UIElement)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            IsChecked = false;
        }
    }
}
