/*
 * Code-behind for the similar-image page: shows or hides the no-file animation and briefly blocks
 * hit testing on a zoom control after a mouse press. PlayNoFileGif sets a source only when it
 * makes the element visible, and clears it when it collapses it. A repeated call with the same
 * flag does nothing.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;
using static DuplicateFileApi.CommonUtil;
using DuplicateFileDeleter.Helper;
using DuplicateFileDeleter.ViewModels;
using System.Windows.Interop;
using System.Windows.Threading;

namespace DuplicateFileDeleter.Views
{
    /// <summary>
    /// SimilarImagePage.xaml 的交互逻辑
    /// </summary>
    public partial class SimilarImagePage : UserControl
    {
        public SimilarImagePage()
        {
            InitializeComponent();
        }

        public void PlayNoFileGif(bool play)
        {
            if (nofilegif != null)
            {
                if (play && nofilegif.Visibility != Visibility.Visible)
                {
                    nofilegif.Visibility = Visibility.Visible;
                    XamlAnimatedGif.AnimationBehavior.SetSourceUri(nofilegif, new Uri("pack://application:,,,/DuplicateFileDeleter;component/Images/Background-nofile.gif"));

                }
                else if (!play && nofilegif.Visibility != Visibility.Collapsed)
                {
                    nofilegif.Visibility = Visibility.Collapsed;
                    // Clearing the source stops the animation while the element is hidden.
                    XamlAnimatedGif.AnimationBehavior.SetSourceUri(nofilegif, null);
                }
            }
        }

        private void mouseDownZoom_PreviewTest(object sender, MouseButtonEventArgs e)
        {
            // if receive mouse move event, zoom_tool process zoom-in event, but listview receive previewlistview_MouseDown event, 
            // which causes multiselect bug, so Pretreatment in advance
            if(sender is FrameworkElement zoom_tool)
            {
                zoom_tool.IsHitTestVisible = false;
                Task.Run(delegate {
                    // The wait is the tooltip delay plus 300 ms; a 500 ms delay, for example,
                    // keeps the tool unclickable for 800 ms.
                    System.Threading.Thread.Sleep(GeneralGlobalSetting.TooltipExcuteDelay + 300);
                    // Dispatcher.Invoke runs the reset on the UI thread, which owns the element,
                    // because this code runs on a pool thread.
                    Dispatcher.Invoke(delegate {
                        zoom_tool.IsHitTestVisible = true;
                    });
                });
            }
        }

    }
}
