using TS.ControlLibV2.Bases;
using DuplicateFileDeleter.Enums.DuplicateFile;
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// Per-category totals for one row of the progress view. Although the base class supports
	/// change notification, these setters never raise it, so bound views see new values only when
	/// the item is re-read.
	/// </summary>
	public class ScanUpdateItemInfo : NotifyPropertyChangedBase
	{
		private FileCategory _Category;

		private ulong _AllCount;

		private ulong _AllSize;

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
			}
		}
	}
}
