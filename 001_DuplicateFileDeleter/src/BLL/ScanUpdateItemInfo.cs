/*
 * Holds the totals for one file category in the progress view. It takes its notification base
 * under an alias, and each setter raises an event named after its own property. Instances are
 * gathered in ScanUpdateInfo.ScanInfoDict.
 */
using NotifyPropertyChangedBase = DuplicateFileDeleter.Common.Bases.NotifyPropertyChanged;
using DuplicateFileDeleter.Enums.DuplicateFile;
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// Per-category totals for one row of the progress view; each setter tells the bindings.
	/// </summary>
	public class ScanUpdateItemInfo : NotifyPropertyChangedBase
	{
		private FileCategory _Category;

		private ulong _AllCount;

		private ulong _AllSize;

		/// <summary>
		/// This field is protected, so derived classes can write it directly, and such a write
		/// raises no CategoryTitles notification.
		/// </summary>
		protected string _categoryTitles;

		public FileCategory Category
		{
			get
			{
				return _Category;
			}
			set
			{
				_Category = value;
				OnPropertyChanged("Category");
			}
		}

		public ulong AllCount
		{
			get
			{
				return _AllCount;
			}
			set
			{
				_AllCount = value;
				OnPropertyChanged("AllCount");
			}
		}

		public ulong AllSize
		{
			get
			{
				return _AllSize;
			}
			set
			{
				_AllSize = value;
				OnPropertyChanged("AllSize");
			}
		}

		public string CategoryTitles
		{
			get
			{
				return _categoryTitles;
			}
			set
			{
				_categoryTitles = value;
				OnPropertyChanged("CategoryTitles");
			}
		}
	}
}
