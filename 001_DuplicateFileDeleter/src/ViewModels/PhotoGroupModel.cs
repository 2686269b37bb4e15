/*
 * Holds one group of duplicate photos for display. The identifying text and the thumbnail path are
 * plain auto-properties. The count, total size, size text, selected count and the two selection
 * flags are read and written through the base class's Get and Set. The member photos sit in an
 * ObservableCollection, which raises change events when items are added or removed.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Base;

namespace DuplicateFileDeleter.ViewModels
{
	/// <summary>
	/// 相片分组 数据模型
	/// </summary>
	public class PhotoGroupModel : VMBase, IIndex
	{
		#region 属性

		public int Id { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public string GroupThumbPath
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string GroupIndentify
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public int GroupPhotosCount
		{
			// Get<T>() and Set(value) keep the value in the base class rather than in a field of
			// this class; a new property meant to behave like these should follow the same
			// pattern.
			get => Get<int>();
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Set(value);
		}

		public long GroupPhotosSize
		{
			get => Get<long>();
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Set(value);
		}

		public string GroupPhotosSizeStr
		{
			get => Get<string>();
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Set(value);
		}

		public bool IsSelectGroup
		{
			get => Get<bool>();
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Set(value);
		}

		public bool IsSelectGroupChild
		{
			get => Get<bool>();
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Set(value);
		}

		public int SelectedCount
		{
			get => Get<int>();
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => Set(value);
		}

		/// <summary>
		/// The group's photos, shown under its header.
		/// </summary>
		public ObservableCollection<PhotoModel> Photos { get; } = new ObservableCollection<PhotoModel>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PhotoGroupModel()
		{
		}

		#endregion

		#region m_lockObj

		protected static readonly object _lockObj;

		#endregion

		#region m_idIndex

		protected static int _idIndex;

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		static PhotoGroupModel()
		{
			// Runs once before the type is first used, so every instance shares this lock object
			// and the counter that starts at 100, apart from PhotoModel's fields of the same
			// names.
			_lockObj = new object();
			_idIndex = 100;
		}
	}
}
