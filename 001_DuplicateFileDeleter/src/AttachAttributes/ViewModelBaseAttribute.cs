/*
 * Attached SetView property for windows. When it is set on a Window to an IWindowBase object, that
 * object becomes the window's DataContext and has its Closing method called when the window starts
 * closing. Setting it on anything other than a Window does nothing.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace DuplicateFileDeleter.AttachAttributes
{
    public class ViewModelBaseAttribute
    {
        private static bool isInit;
        public static readonly DependencyProperty SetViewProperty = DependencyProperty.RegisterAttached("SetView", typeof(object), typeof(ViewModelBaseAttribute), new PropertyMetadata(null,
            (d, e) => {

                Window window = d as Window;
                if (window == null)
                {
                    return ;
                }

                // Only IWindowBase values are wired up. Any other value, including null when the
                // property is cleared, leaves the window unchanged.
                if (!(e.NewValue is IWindowBase))
                {
                    return;
                }
                IWindowBase viewModelBase = e.NewValue as IWindowBase;

                window.DataContext = viewModelBase;
                window.Unloaded += (sender, args) =>
                {
 
                };
                // Each accepted change adds another handler, so a window that is given two view
                // models calls Closing on both.
                window.Closing += (sender, args) =>
                {
                   
                    viewModelBase.Closing();
                };

            })); 
      

        public static void Init()
        {
            
        }
        private static void Loaded(object sender,RoutedEventArgs e)
        {
            (sender as Window).Loaded -= Loaded;
           
        }
        private static void Unloaded(object sender, RoutedEventArgs e)
        {
            (sender as Window).Unloaded -= Unloaded;
         
        }
        private static void Closing(object sender, CancelEventArgs e)
        {
            (sender as Window).Closing -= Closing;
        }
        
 


        public static void SetSetView(DependencyObject dp, Object value)
        {
            dp.SetValue(SetViewProperty, value);
        }

        public static Object GetSetView(DependencyObject dp)
        {
            return dp.GetValue(SetViewProperty);
        }
    }
}
