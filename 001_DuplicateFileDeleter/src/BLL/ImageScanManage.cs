using DuplicateFileApi;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
}
