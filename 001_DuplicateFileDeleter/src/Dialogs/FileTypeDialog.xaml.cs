using DuplicateFileDeleter.Enums.DuplicateFile;
using TS.UI.Controls;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace DuplicateFileDeleter.Dialogs
{
	/// <summary>
	/// FileTypeDialog.xaml 的交互逻辑
	/// </summary>
	public partial class FileTypeDialog : ModernWindow
	{
		/// <summary>
		/// The category box's name for every extension (FileCategory.All).
		/// </summary>
		public const string ALL_SUFFIX = "*";

		/// <summary>
		/// What the dialog does with the files of a category.
		/// </summary>
		public enum FormMode
		{
			Delete,
		}

		/// <summary>
		/// Stays None when built through the parameterless constructor.
		/// </summary>
		private readonly FileCategory _fileCategory = FileCategory.None;

		public FileTypeDialog()
		{
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTypeDialog(FileCategory fileCategory) : this()
		{
			_fileCategory = fileCategory;
		}

		/// <summary>
		/// The category passed in at construction; it is None for the parameterless constructor.
		/// </summary>
		public FileCategory FileCategory => _fileCategory;

		/// <summary>
		/// The window the view model closes (this one).
		/// </summary>
		public FileTypeDialog MainWindow => this;

		public bool CanClose { get; set; }
	}
}
