/*
 * Holds the bindable state of the scan-progress view. ScanUpdateInfo carries the overall totals,
 * the current file, the percent done and the elapsed-time text, and it owns a collection of
 * ScanUpdateItemInfo rows, one for each category. Each setter raises a notification under its own
 * property name.
 */
using TS.ControlLibV2.Extends;
using DuplicateFileDeleter.Common.Bases;
using DuplicateFileDeleter.Enums.DuplicateFile;
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// Snapshot of scan progress: totals across all categories, the file being scanned, percent
	/// done and elapsed time as display text. Each setter tells the bindings.
	/// </summary>
	public class ScanUpdateInfo : NotifyPropertyChanged
	{
		/// <summary>
		/// Overall totals are unsigned, so they cannot go below zero.
		/// </summary>
		private ulong mAllCount;

		private ulong mAllSize;

		private string mCurrentFilePath;

		private double mPercent;

		private string mUsedTime;

		/// <summary>
		/// Holds the category rows. The constructor creates it empty, so it stays non-null unless a
		/// caller assigns null through the setter.
		/// </summary>
		private BindableCollection<ScanUpdateItemInfo> _ScanInfoDict;

		public ulong AllCount
		{
			get
			{
				return mAllCount;
			}
			set
			{
				mAllCount = value;
				// The string must match the property name exactly, or bound views will not refresh
				// for that property.
				OnPropertyChanged("AllCount");
			}
		}

		public ulong AllSize
		{
			get
			{
				return mAllSize;
			}
			set
			{
				mAllSize = value;
				OnPropertyChanged("AllSize");
			}
		}

		public string CurrentFilePath
		{
			get
			{
				return mCurrentFilePath;
			}
			set
			{
				mCurrentFilePath = value;
				OnPropertyChanged("CurrentFilePath");
			}
		}

		public double Percent
		{
			get
			{
				return mPercent;
			}
			set
			{
				mPercent = value;
				OnPropertyChanged("Percent");
			}
		}

		public string UsedTime
		{
			get
			{
				return mUsedTime;
			}
			set
			{
				mUsedTime = value;
				OnPropertyChanged("UsedTime");
			}
		}

		public BindableCollection<ScanUpdateItemInfo> ScanInfoDict
		{
			get
			{
				return _ScanInfoDict;
			}
			set
			{
				_ScanInfoDict = value;
				OnPropertyChanged("ScanInfoDict");
			}
		}

		public ScanUpdateInfo()
		{
			// This writes the field directly, so no change notification fires while the object is
			// being built.
			_ScanInfoDict = new BindableCollection<ScanUpdateItemInfo>();
		}
	}
}
