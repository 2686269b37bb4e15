/*
 * Progress sub-kinds numbered 0 to 6, with TYPE_UNKNOWN as zero.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
	[Flags]
	public enum ProgressSubType : int
	{
		TYPE_UNKNOWN,
		TYPE_RECOVER_FILE,
		TYPE_FAST_SCAN,
		TYPE_FORMAT_SCAN,
		TYPE_SINGLE_FORMAT_SCAN,
		TYPE_DEEP_SCAN,
		TYPE_COMBINE_SCAN,
	}
}
