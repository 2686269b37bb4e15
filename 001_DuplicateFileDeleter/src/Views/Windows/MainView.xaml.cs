/*
 * Code-behind for the main view window, adding a loading-animation switch to its XAML content.
 * PlayLoadingGif finds the CanvasGif canvas by name. It either shows the canvas and attaches
 * GifSource to loadingGif, or collapses it and detaches the source.
 */
using DuplicateFileDeleter.Views.UserControls;
using System.Windows;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.Windows
{
    /// <summary>
    /// MainView.xaml 的交互逻辑
    /// </summary>
    public partial class MainView : TS.UI.Controls.ModernWindow
    {
        public MainView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The loading animation PlayLoadingGif shows.
        /// </summary>
        public System.Uri GifSource { get; } = new System.Uri("pack://application:,,,/DuplicateFileDeleter;component/Images/loading.gif");


        /// <summary>
        /// this function only play loading gif
        /// </summary>
        public void PlayLoadingGif(bool play)
        {
            // FindName returns null when no element named CanvasGif exists, and the method then
            // does nothing.
            if(!(this.FindName("CanvasGif") is Canvas canvasGif))
            {
                return;
            }
            // Checking the current visibility makes a repeated call with the same flag a no-op, so
            // a running animation is not restarted.
            if (play && canvasGif.Visibility != System.Windows.Visibility.Visible)
            {
                canvasGif.Visibility = System.Windows.Visibility.Visible;
                XamlAnimatedGif.AnimationBehavior.SetSourceUri(loadingGif, GifSource);
            }
            else if (!play && canvasGif.Visibility != System.Windows.Visibility.Collapsed)
            {
                canvasGif.Visibility = System.Windows.Visibility.Collapsed;
                XamlAnimatedGif.AnimationBehavior.SetSourceUri(loadingGif, null);
            }
        }
    }
}
