// Stand-in for the outside ModernUI.Controls.CheckState: the three states of a check box that the converters read.
namespace ModernUI.Controls
{
    public enum CheckState
    {
        Unchecked,
        Checked,
        Indeterminate
    }
}
