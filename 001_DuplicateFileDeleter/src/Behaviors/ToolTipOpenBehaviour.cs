/*
 * Behavior that subscribes to the associated element's ToolTipOpening event when attached, and
 * calls the base hooks on attach and detach.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
 
namespace DuplicateFileDeleter.Behaviors
{
    public class ToolTipOpenBehaviour : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.ToolTipOpening += (sender, e) =>
            {
   
            };
        }

        

        protected override void OnDetaching()
        {
            base.OnDetaching();
           
        }
    }
}
