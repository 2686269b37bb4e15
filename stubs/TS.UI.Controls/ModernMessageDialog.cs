// Stand-in for the outside TS.UI.Controls message box: a modal window with a title, a message and
// OK/Cancel buttons; OK closes it with DialogResult true, Cancel with false.
using System.Windows;
using System.Windows.Controls;

namespace TS.UI.Controls
{
    public class ModernMessageDialog : ModernDialog
    {
        public Button OKButton { get; } = new Button { Content = "OK", IsDefault = true, MinWidth = 80, Margin = new Thickness(4) };

        public Button CancelButton { get; } = new Button { Content = "Cancel", IsCancel = true, MinWidth = 80, Margin = new Thickness(4) };

        public ModernMessageDialog(Window owner, string title, string message)
        {
            Owner = owner;
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            OKButton.Click += (s, e) => DialogResult = true;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(OKButton);
            buttons.Children.Add(CancelButton);
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400, Margin = new Thickness(0, 0, 0, 12) });
            panel.Children.Add(buttons);
            Content = panel;
        }
    }
}
