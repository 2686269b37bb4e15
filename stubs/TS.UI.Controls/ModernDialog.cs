// Stand-in for the outside TS.UI.Controls dialog window: a plain WPF window.
namespace TS.UI.Controls
{
    public class ModernDialog : ModernWindow
    {
    }
}
