using System.Windows.Controls;

namespace DuplicateFileDeleter.Views.UserControls
{
    /// <summary>
    /// Choice of music and photos or a local folder (TypeChoiceVM).
    /// </summary>
    public partial class TypeChoiceView : UserControl
    {
        public TypeChoiceView()
        {
            InitializeComponent();
        }
    }
}
