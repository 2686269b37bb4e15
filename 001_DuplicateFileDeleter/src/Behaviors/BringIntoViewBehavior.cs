/*
 * Adds two attached bool properties to WPF elements: Disabled stops an element's bring-into-view
 * requests from reaching its ancestors, and Enable scrolls the element into view whenever it
 * loads. Each property's change callback adds or removes a handler on the element, and both
 * properties are registered in the static constructor with a default of false.
 */
using System.Windows;

namespace DuplicateFileDeleter.Behaviors
{
    public static class BringIntoViewBehavior
    {
        public static readonly DependencyProperty DisabledProperty;

        public static readonly DependencyProperty EnableProperty;

        public static bool GetDisabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(DisabledProperty);
        }

        public static void SetDisabled(DependencyObject obj, bool value)
        {
            obj.SetValue(DisabledProperty, value);
        }

        private static void OnDisabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            // Targets that are not FrameworkElement are ignored, and the value is stored without
            // effect.
            if (element == null)
            {
                return;
            }
            // Dependency property callbacks fire only when the value actually changes, so setting
            // true twice does not attach the handler twice.
            if ((bool)e.NewValue)
            {
                element.RequestBringIntoView += OnRequestBringIntoView;
            }
            else
            {
                element.RequestBringIntoView -= OnRequestBringIntoView;
            }
        }

        private static void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the bubbling RequestBringIntoView event handled keeps an enclosing
            // ScrollViewer from scrolling to this element.
            e.Handled = true;
        }

        public static bool GetEnable(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableProperty, value);
        }

        private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                element.Loaded += OnElementLoaded;
            }
            else
            {
                element.Loaded -= OnElementLoaded;
            }
        }

        /// <summary>
        /// Loaded can fire again when the element re-enters the visual tree, so each such load
        /// scrolls it into view again.
        /// </summary>
        private static void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            if (element != null)
            {
                element.BringIntoView();
            }
        }

        static BringIntoViewBehavior()
        {
            DisabledProperty = DependencyProperty.RegisterAttached("Disabled", typeof(bool), typeof(BringIntoViewBehavior), new PropertyMetadata(false, new PropertyChangedCallback(OnDisabledChanged)));
            EnableProperty = DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(BringIntoViewBehavior), new PropertyMetadata(false, new PropertyChangedCallback(OnEnableChanged)));
        }
    }
}
