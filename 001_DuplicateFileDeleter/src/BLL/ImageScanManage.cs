using DuplicateFileApi;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DuplicateFileDeleter.Enums.SimlarImage;
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// One scanned picture: its path, last write time and size in bytes.
	/// </summary>
	public class Photo
	{
		private string mFilePath;

		private DateTime mLastModifyTime;

		private long mFileSize;

		public string FilePath
		{
			get
			{
				return mFilePath;
			}
			set
			{
				mFilePath = value;
			}
		}

		public DateTime LastModifyTime
		{
			get
			{
				return mLastModifyTime;
			}
			set
			{
				mLastModifyTime = value;
			}
		}

		public long FileSize
		{
			get
			{
				return mFileSize;
			}
			set
			{
				mFileSize = value;
			}
		}
	}
}
namespace DuplicateFileDeleter.BLL
{
	/// <summary>
	/// A set of photos judged similar, keyed by the group identifier string. Photos starts as null
	/// until assigned.
	/// </summary>
	public class PhotoGroup
	{
		private string _groupIndentify;

		private List<Photo> _photos;

		public string GroupIndentify
		{
			get
			{
				return _groupIndentify;
			}
			set
			{
				_groupIndentify = value;
			}
		}

		public List<Photo> Photos
		{
			get
			{
				return _photos;
			}
			set
			{
				_photos = value;
			}
		}
	}

	/// <summary>
	/// The auto-select rules that name one photo of a group.
	/// </summary>
	public static class AutoSelectRule
	{
		/// <summary>
		/// The photo the rule names in one group (the first of equals), or default for the rules
		/// that name none (None, Reverse, NotAll).
		/// </summary>
		public static T Pick<T>(IList<T> photos, AutoSelectType type, Func<T, long> size, Func<T, DateTime> time, Func<T, long> pixels)
		{
			switch (type)
			{
				case AutoSelectType.Biggest:
					return photos.OrderByDescending(size).FirstOrDefault();
				case AutoSelectType.Smallest:
					return photos.OrderBy(size).FirstOrDefault();
				case AutoSelectType.Newest:
					return photos.OrderByDescending(time).FirstOrDefault();
				case AutoSelectType.Oldest:
					return photos.OrderBy(time).FirstOrDefault();
				case AutoSelectType.HighestResolution:
					return photos.OrderByDescending(pixels).FirstOrDefault();
				default:
					return default(T);
			}
		}
	}
}
