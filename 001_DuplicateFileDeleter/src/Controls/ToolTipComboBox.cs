/*
 * Extends ComboBox with two dependency properties, a tooltip text and a tooltip visibility, that
 * templates or bindings can read and set; the class itself does not read either of them.
 */
namespace DuplicateFileDeleter.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// ToolTipComboBox
    /// </summary>
    public class ToolTipComboBox : ComboBox
    {
        /// <summary>
        /// Defaults to null, so there is no text until a binding or caller sets it; no change
        /// callback is registered.
        /// </summary>
        public static readonly DependencyProperty CBToolTipTextProperty = DependencyProperty.Register(
            "CBToolTipText",
            typeof(string),
            typeof(ToolTipComboBox),
            new PropertyMetadata(null));

        /// <summary>
        /// default(Visibility) is Visibility.Visible, so the tooltip counts as shown unless a
        /// binding or caller sets it otherwise.
        /// </summary>
        public static readonly DependencyProperty CBTooltipVisibilityProperty = DependencyProperty.Register(
            "CBTooltipVisibility",
            typeof(Visibility),
            typeof(ToolTipComboBox),
            new PropertyMetadata(default(Visibility)));

        public string CBToolTipText
        {
            get
            {
                return (string)this.GetValue(CBToolTipTextProperty);
            }
            set
            {
                this.SetValue(CBToolTipTextProperty, value);
            }
        }

        public Visibility CBTooltipVisibility
        {
            get
            {
                return (Visibility)this.GetValue(CBTooltipVisibilityProperty);
            }
            set
            {
                this.SetValue(CBTooltipVisibilityProperty, value);
            }
        }

        public ToolTipComboBox()
        {
        }
    }
}
