/*
 * Code-behind for the main window: picks the background content template and, on application exit,
 * detaches event handlers from the main frame's current page. The template selector passes each
 * template through unchanged unless KernelDetect reports IsVirtual. In that case it swaps in the
 * resource stored under BackgroundContentTemplateNoVisualResourceKey.
 */
using System.Windows;
using System.Windows.Controls;
using DuplicateFileDeleter.ViewModels;
using NLog;
using System.Diagnostics;
using TS.UI.Controls;

namespace DuplicateFileDeleter.Views
{
    public class BackgroundContentTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The swap needs the item to be a DataTemplate and the container a FrameworkElement,
            // so the replacement can be looked up from that element's resources.
            if (TS.SystemInformation.KernelDetect.Instance.IsVirtual && item is DataTemplate template && container is FrameworkElement element)
            {
                return element.FindResource(BackgroundUtil.BackgroundContentTemplateNoVisualResourceKey) as DataTemplate;
            }
            // A non-template item yields null here.
            return item as DataTemplate;
        }
    }

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : ModernWindow
    {
        private readonly ILogger Logger = TSLoggerManager.GetCurrentClassLogger(typeof(MainWindow));

        public MainWindow()
        {
            InitializeComponent();
            // Handlers are removed when the application exits, not when the page unloads, and only
            // direct logical children of the frame content are visited.
            Application.Current.Exit += (sender, args) =>
            {
                Logger.Debug("Frame Content Unloaded Begin");
                // The enumerator stays null when the frame holds no DependencyObject content, so
                // the loop below is skipped.
                var children = mainFrame.Content is DependencyObject content ? LogicalTreeHelper.GetChildren(content).GetEnumerator() : null;
                while (children != null && children.MoveNext())
                {
                    DependencyObject element = (DependencyObject)children.Current;
                    // Children that are not FrameworkElements are skipped without logging.
                    if (element is FrameworkElement)
                    {
                        Logger.Trace("Unload Event of " +
                        element.GetType().ToString() + ": " + System.Windows.Media.VisualTreeHelper.GetChildrenCount(element).ToString());
                        if (element is CloudListView cloudListView)
                        {
                            cloudListView.MouseMove -= cloudListView.CloudListView_MouseMove;
                        }
                        else if (element is DuplicateListPage duplicateListPage && duplicateListPage.duplicateListViewScrollViewer is ScrollViewer scrollViewer)
                        {
                            scrollViewer.ScrollChanged -= duplicateListPage.ScrollviewerScrollChanged;
                        }
                    }
                }
                Logger.Debug("Frame Content Unloaded End");
            };
        }


    }
}
