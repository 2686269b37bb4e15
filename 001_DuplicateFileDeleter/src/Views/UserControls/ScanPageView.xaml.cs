using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DuplicateFileDeleter.ViewModels;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// The duplicate search page; its view model is ScanPageVM.
    /// </summary>
    public partial class ScanPageView : UserControl
    {
        public ScanPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A file was checked or unchecked by hand: the checked count and size follow.
        /// </summary>
        private void OnFileChecked(object sender, RoutedEventArgs e)
        {
            (DataContext as ScanPageVM)?.RootFileGroups.Update();
        }

        /// <summary>
        /// The groups' grids would keep the mouse wheel to themselves: the list of groups scrolls.
        /// </summary>
        private void OnResultsMouseWheel(object sender, MouseWheelEventArgs e)
        {
            Results.ScrollToVerticalOffset(Results.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
