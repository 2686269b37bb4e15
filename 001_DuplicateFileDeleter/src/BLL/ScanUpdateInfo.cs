using TS.ControlLibV2.Extends;
using DuplicateFileDeleter.Enums.DuplicateFile;
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// Snapshot of scan progress: totals across all categories, the file being scanned, percent
	/// done and elapsed time as display text. Plain fields raise no change notifications.
	/// </summary>
	public class ScanUpdateInfo
	{
		private ulong mAllCount;

		private ulong mAllSize;

		private string mCurrentFilePath;

		private double mPercent;

		private string mUsedTime;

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
			}
		}

		public ScanUpdateInfo()
		{
			// Created here so a new instance always has an empty, non-null collection; the setter
			// can still replace it with null.
			_ScanInfoDict = new BindableCollection<ScanUpdateItemInfo>();
		}
	}
}
