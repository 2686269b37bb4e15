/*
 * Describes one file found during a duplicate scan: its paths, size, change time, image
 * dimensions, state flags and a check mark kept through the base class's Get and Set. Display text
 * is built on each read rather than stored. FileSizeStr formats FileSize with ToSizeString, and
 * FileInfo joins FullPath, that size text, ImageSize and LastChangedTime into three lines. A
 * static thread-safe dictionary keyed by FileStatus is shared by all instances.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using DuplicateFileDeleter.Enums.DuplicateFile;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Base;

namespace DuplicateFileDeleter.ViewModels
{
	/// <summary>
	/// 相片 详细数据Model
	/// </summary> 
	public class PhotoModel : VMBase, IFileInfoBase, IIndex
	{
		#region Cached

		/// <summary>
		/// Static, so one cache is shared by every PhotoModel. ConcurrentDictionary lets several
		/// threads read and add entries without outside locking. Each FileStatus maps to its own
		/// inner string-to-string dictionary.
		/// </summary>
		private static readonly ConcurrentDictionary<FileStatus, ConcurrentDictionary<string, string>> FileStatusTempCache =
		new ConcurrentDictionary<FileStatus, ConcurrentDictionary<string, string>>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetStatusText(FileStatus status)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string GetStatusText(FileStatus status, string languageName)
		{
			return null;
		}

		#endregion

		#region 属性

		/// <summary>
		/// Not assigned by the constructors; it stays 0 until a caller sets it.
		/// </summary>
		public int Id { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public string ThumbPath { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public string FileName
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string FileId
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string GroupIndentify { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public string OriginalFilePath
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public DateTime LastChangedTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public long FileSize
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public bool IsMaxSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public bool IsMinSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public bool IsNewest { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public bool IsOldest { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// FileSize in B, KB, MB, GB or TB.
		/// </summary>
		public string FileSizeStr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Nothing is cached here, so a change to FileSize shows up on the next read.
				return ToSizeString(FileSize);
			}
		}

		/// <summary>
		/// The path, size, resolution and last change in one text.
		/// </summary>
		public string FileInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// For example, FullPath C:\a.jpg, FileSize 2048 and ImageSize 800x600 give
				// "C:\a.jpg", then "2 KB  800x600", then the time in the current culture's short
				// date and short time ('g'). A null FullPath or ImageSize prints as empty text.
				return string.Format("{0}\n{1}  {2}\n{3:g}", FullPath, FileSizeStr, ImageSize, LastChangedTime);
			}
		}

		/// <summary>
		/// A byte count in the largest unit that keeps it at 1 or more.
		/// </summary>
		public static string ToSizeString(long size)
		{
			// The order of the units must match the loop below: each step up the array is one
			// division by 1024.
			string[] units = { "B", "KB", "MB", "GB", "TB" };
			double value = size;
			int unit = 0;
			// The loop stops when the value drops below 1024, or once TB is reached, so the index
			// never runs past the array. For example, 1536 is divided once to 1.5 and gives "1.5
			// KB", and 5,000,000 gives 4882.8 and then 4.77, so "4.77 MB". Sizes of 1024 TB or
			// more stay in TB. Zero and negative sizes skip the loop and print in B.
			for (; value >= 1024 && unit < units.Length - 1; unit++)
				value /= 1024;
			// "0.##" keeps at most two decimals and drops trailing zeros, so 1024 prints as "1
			// KB", not "1.00 KB".
			return string.Format("{0:0.##} {1}", value, units[unit]);
		}

		public string UnRegisterFileInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public string WarningInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WarningInfoChange(string newLanguageName)
		{
		}

		public string ImageSize
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int ImageWidth { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int ImageHeight { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public long ResolutionPixels { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public bool CanReadResolution { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public bool IsBrokenImage { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public bool CanPreview { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// Unlike the auto-properties around it, the check state goes through the base class's Get
		/// and Set, like the group's selection flags.
		/// </summary>
		public bool IsChecked { [MethodImpl(MethodImplOptions.NoInlining)] get => Get<bool>(); [MethodImpl(MethodImplOptions.NoInlining)] set => Set(value); }

		public long ParentSize { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public int ParentCount { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PhotoModel()
		{
		}

		#endregion

		#region 非数据库属性

		public string FullPath
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public Visibility WarningVisibility { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public FileStatus FileStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		/// <summary>
		/// Kept apart from the long FileSize. Nothing here copies one into the other, so each must
		/// be set on its own.
		/// </summary>
		public ulong Size { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		#endregion

		#region m_lockObj

		protected static readonly object _lockObj;

		#endregion

		#region m_idIndex

		protected static int _idIndex;

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		static PhotoModel()
		{
			// Runs once for the type. The lock and the counter that starts at 100 belong to
			// PhotoModel alone, apart from PhotoGroupModel's fields of the same names.
			_lockObj = new object();
			_idIndex = 100;
		}
	}
}
