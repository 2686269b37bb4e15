using System.Windows;
using System.Windows.Controls;
using TS.ControlLibV2.Interfaces;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// Folder list of the disk analysis; folders, files and shortcuts dropped here go to its view
    /// model.
    /// </summary>
    public partial class DiskHomeView : UserControl
    {
        public DiskHomeView()
        {
            InitializeComponent();
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (DataContext is IDragDropFiles target && e.Data.GetData(DataFormats.FileDrop) is string[] files)
            {
                target.DropFiles(UIPathList.Name, files);
            }
        }
    }
}
