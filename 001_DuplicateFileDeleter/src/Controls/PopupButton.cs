/*
 * Subclasses the library PopupButton, changing only how it reacts to losing focus.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Controls
{
    using TS.MvvmLight.Common.Controls;

    /// <summary>
    /// PopupButton
    /// </summary>
    public class PopupButton : TS.ControlLibV2.Controls.PopupButton
    {
        /// <summary>
        /// The body is empty and base.OnLostFocus is not called, so the base class's lost-focus
        /// handling does not run.
        /// </summary>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
        }

        public PopupButton()
        {
        }
    }
}
