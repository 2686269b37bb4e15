/*
 * Runs one similar-image scan at a time on a background task, through a DuplicateFileWrapper. It
 * relays progress, found groups and completion to static subscribers. StartScanData replaces any
 * running scan under mlock and resets the collected groups and both sort tables. The wrapper
 * callbacks check that their sender is still the current wrapper before passing anything on. When
 * Scan returns, the groups are ranked into the two sort tables and the completion handler runs
 * outside the lock.
 */
using DuplicateFileApi;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
namespace DuplicateFileDeleter.BLL
{
	public static class SimilarImageManager
	{
		private static DuplicateFileWrapper _wrapper;

		/// <summary>
		/// This is true from StartScanData until that scan's ranking finishes or ResetComplete
		/// runs.
		/// </summary>
		private static bool mIsScaning;

		private static Action _scanCompleteAction;

		private static Action<StructProgressData> _scanProessAction;

		private static Action<PhotoGroup> _scanedDataAction;

		/// <summary>
		/// Maps GroupIndentify to a rank by total file size, where 0 is the largest group. It is
		/// null until a scan starts and again after ResetComplete.
		/// </summary>
		public static ConcurrentDictionary<string, int> SortBySizeDic;

		public static ConcurrentDictionary<string, int> SortByQuantityDic;

		/// <summary>
		/// Guards _wrapper, mScanedGroups, mIsScaning and the sort tables. The subscriber handlers
		/// are always invoked after it is released.
		/// </summary>
		private static object mlock;

		/// <summary>
		/// The groups the running scan has reported, ranked into the sort tables when it completes.
		/// </summary>
		private static List<PhotoGroup> mScanedGroups;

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

		public static void StartScanData(List<string> scanDirects, double similarFiled, bool isNeedColor = false, long maxSize = 0L, long minSize = 0L, List<string> exceptDirects = null, bool isFilterHidden = true)
		{
			// The wrapper is created outside the lock. Only its assignment to _wrapper below makes
			// it the current scan.
			DuplicateFileWrapper wrapper = new DuplicateFileWrapper();
			lock (mlock)
			{
				// A scan still running is stopped; its late events no longer reach the handlers.
				_wrapper?.Stop();
				_wrapper = wrapper;
				mIsScaning = true;
				mScanedGroups = new List<PhotoGroup>();
				SortBySizeDic = new ConcurrentDictionary<string, int>();
				SortByQuantityDic = new ConcurrentDictionary<string, int>();
			}
			// The handlers are subscribed after _wrapper is set, so the sender checks already
			// accept this wrapper's first events.
			wrapper.ScanProgress += OnScanProgress;
			wrapper.ImageScanned += OnImageScanned;
			Task.Run(() =>
			{
				// Only groups that reached OnImageScanned before Scan returned are ranked below.
				wrapper.Scan(scanDirects, similarFiled, isNeedColor, maxSize, minSize, exceptDirects, isFilterHidden);
				Action complete;
				lock (mlock)
				{
					// A scan replaced by a newer StartScanData, or cleared by ResetComplete (which
					// sets _wrapper to null), returns here without ranking or completing.
					if (wrapper != _wrapper)
						return;
					int rank = 0;
					// Take group A with 3 photos totalling 10 MB and group B with 5 photos
					// totalling 2 MB. By size, A gets rank 0 and B gets 1; by quantity, B gets 0
					// and A gets 1. Ties keep arrival order, and a repeated identifier keeps the
					// later rank.
					foreach (PhotoGroup group in mScanedGroups.OrderByDescending(g => g.Photos.Sum(p => p.FileSize)))
						SortBySizeDic[group.GroupIndentify] = rank++;
					rank = 0;
					foreach (PhotoGroup group in mScanedGroups.OrderByDescending(g => g.Photos.Count))
						SortByQuantityDic[group.GroupIndentify] = rank++;
					mIsScaning = false;
					// The handler is read under the lock and invoked after the lock is released,
					// so it runs without holding mlock.
					complete = _scanCompleteAction;
				}
				complete?.Invoke();
			});
		}

		private static void OnScanProgress(object sender, StructProgressData progress, int index)
		{
			// Progress from any wrapper that is no longer current is dropped.
			if (sender == _wrapper)
			{
				_scanProessAction?.Invoke(progress);
			}
		}

		private static void OnImageScanned(object sender, StructImageData imageData)
		{
			// FileInfo reads each file's size and write time from disk, so this work happens
			// before the lock is taken.
			PhotoGroup group = new PhotoGroup
			{
				GroupIndentify = imageData.GroupIndex.ToString(),
				Photos = imageData.FilePaths.Select(path => new FileInfo(path)).Select(file => new Photo
				{
					FilePath = file.FullName,
					LastModifyTime = file.LastWriteTime,
					FileSize = file.Length
				}).ToList()
			};
			lock (mlock)
			{
				if (sender != _wrapper)
					return;
				mScanedGroups.Add(group);
			}
			_scanedDataAction?.Invoke(group);
		}

		public static void Stop()
		{
			lock (mlock)
			{
				// This only signals the current wrapper; all state and handlers remain. The task
				// therefore still ranks the groups and fires completion once Scan returns.
				_wrapper?.Stop();
			}
		}

		/// <summary>
		/// Back to the start state once a scan's results are done with: the running scan (if any) is
		/// stopped and its handlers and sort tables are dropped.
		/// </summary>
		public static void ResetComplete()
		{
			lock (mlock)
			{
				_wrapper?.Stop();
				_wrapper = null;
				mIsScaning = false;
				mScanedGroups = null;
				SortBySizeDic = null;
				SortByQuantityDic = null;
				_scanCompleteAction = null;
				_scanProessAction = null;
				_scanedDataAction = null;
			}
		}

		/// <summary>
		/// Creates mlock before any member can lock on it.
		/// </summary>
		static SimilarImageManager()
		{
			mlock = new object();
			SortBySizeDic = null;
			SortByQuantityDic = null;
			_wrapper = null;
			mIsScaning = false;
			_scanCompleteAction = null;
			_scanProessAction = null;
			_scanedDataAction = null;
		}
	}
}
