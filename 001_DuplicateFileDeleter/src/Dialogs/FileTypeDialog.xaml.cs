using DuplicateFileDeleter.Controls;
using DuplicateFileDeleter.Enums;
using DuplicateFileDeleter.Enums.DuplicateFile;
using TS.UI.Controls;
using System.Collections.Generic;
using System.Linq;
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
		/// 选择文件类型的窗口
		/// </summary>
		private Dictionary<FileCategory, string> _fileCategorys = new Dictionary<FileCategory, string>();
		/// <summary>
		/// Stays None when built through the parameterless constructor, which leaves the category
		/// map empty.
		/// </summary>
		private readonly FileCategory _fileCategory = FileCategory.None;

		public FileTypeDialog()
		{
			InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FileTypeDialog(FileCategory fileCategory)
		{
			_fileCategory = fileCategory;
			// The Chinese interface leaves out ICloud and offers only OneDrive and GoogleDrive;
			// every other language lists all three.
			var ws = LanguageHelper.Language == LanguageEnum.zh_cn
				? new List<FileCategory> { FileCategory.OneDrive, FileCategory.GoogleDrive }
				: new List<FileCategory> { FileCategory.ICloud, FileCategory.OneDrive, FileCategory.GoogleDrive };
			// None means offer every cloud category in the list; any other value limits the map to
			// that one category.
			_fileCategorys = EnumHelper.GetFileCategroys(_fileCategory == FileCategory.None
				? ws.ToArray()
				: new[] { _fileCategory });
		}

		/// <summary>
		/// The category passed in at construction; it is None for the parameterless constructor.
		/// </summary>
		public FileCategory FileCategory => _fileCategory;
	}
}
