using DuplicateFileApi;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// Static facade for the similar-photo scan; all state is shared process-wide, so only one
	/// scan's callbacks and results exist at a time.
	/// </summary>
	public static class SimilarImageManager
	{
		private static DuplicateFileWrapper DuplicateFileWrapper;

		private static bool mIsScaning;

		private static Action _scanCompleteAction;

		private static Action<StructProgressData> _scanProessAction;

		private static Action<PhotoGroup> _scanedDataAction;

		public static ConcurrentDictionary<string, int> SortBySizeDic;

		public static ConcurrentDictionary<string, int> SortByQuantityDic;

		private static object mlock;

		/// <summary>
		/// Explicit accessors combine handlers into one delegate; with no subscribers the delegate
		/// stays null, so raising it needs a null check.
		/// </summary>
		public static event Action ScanCompleteAction
		{
			add
			{
				_scanCompleteAction += value;
			}
			remove
			{
				_scanCompleteAction -= value;
			}
		}

		public static event Action<StructProgressData> ScanProessAction
		{
			add
			{
				_scanProessAction += value;
			}
			remove
			{
				_scanProessAction -= value;
			}
		}

		public static event Action<PhotoGroup> ScanedDataAction
		{
			add
			{
				_scanedDataAction += value;
			}
			remove
			{
				_scanedDataAction -= value;
			}
		}

		/// <summary>
		/// maxSize and minSize default to zero and exceptDirects to null; hidden items are filtered
		/// unless isFilterHidden is false.
		/// </summary>
		public static void StartScanData(List<string> scanDirects, double similarFiled, bool isNeedColor = false, long maxSize = 0L, long minSize = 0L, List<string> exceptDirects = null, bool isFilterHidden = true)
		{
		}

		private static void OnScanProgress(object sender, StructProgressData progress, int index)
		{
		}

		private static void OnImageScanned(object sender, StructImageData imageData)
		{
		}

		public static void Stop()
		{
		}

		public static void ResetComplete()
		{
		}

		/// <summary>
		/// Everything starts empty: no wrapper, no sort tables, no handlers and not scanning. mlock
		/// is the only object created eagerly.
		/// </summary>
		static SimilarImageManager()
		{
			mlock = new object();
			SortBySizeDic = null;
			SortByQuantityDic = null;
			DuplicateFileWrapper = null;
			mIsScaning = false;
			_scanCompleteAction = null;
			_scanProessAction = null;
			_scanedDataAction = null;
		}
	}
}
