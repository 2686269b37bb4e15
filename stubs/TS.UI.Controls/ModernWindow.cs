// Stand-in for the outside TS.UI.Controls chrome window: a plain WPF window.
namespace TS.UI.Controls
{
    public class ModernWindow : System.Windows.Window
    {
    }
}
