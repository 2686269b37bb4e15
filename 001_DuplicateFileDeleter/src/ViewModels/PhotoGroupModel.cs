using System.Runtime.CompilerServices;
using DuplicateFileDeleter.Models;
using DuplicateFileDeleter.Models.Base;
using DuplicateFileDeleter.Properties;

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

		/// <summary>
		/// Stored count; it is not worked out from any photo collection in this class.
		/// </summary>
		public int GroupPhotosCount
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public long GroupPhotosSize
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Set on its own; nothing here formats it from GroupPhotosSize.
		/// </summary>
		public string GroupPhotosSizeStr
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public bool IsSelectGroup
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public bool IsSelectGroupChild
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		/// <summary>
		/// Stored value; nothing in this class keeps it in step with IsChecked on member photos.
		/// </summary>
		public int SelectedCount
		{
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PhotoGroupModel()
		{
		}

		#endregion

		#region m_lockObj

		/// <summary>
		/// Separate from PhotoModel's lock object, so locking one never blocks the other.
		/// </summary>
		protected static readonly object _lockObj;

		#endregion

		#region m_idIndex

		protected static int _idIndex;

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		static PhotoGroupModel()
		{
			_lockObj = new object();
			// Starts at 100 like PhotoModel's counter, but the two counters are separate.
			_idIndex = 100;
		}
	}
}
