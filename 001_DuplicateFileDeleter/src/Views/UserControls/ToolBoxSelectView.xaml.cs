using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// Start of the disk analysis (ToolBoxSelectVM).
    /// </summary>
    public partial class ToolBoxSelectView : UserControl
    {
        public ToolBoxSelectView()
        {
            InitializeComponent();
        }
    }
}
