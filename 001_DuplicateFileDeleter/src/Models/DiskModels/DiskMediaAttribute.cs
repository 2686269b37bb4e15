/*
 * Media kinds in an sbyte: UNKNOWN is -1, REMOVEABLE 0 and FIXED 1.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
	[Flags]
	public enum DiskMediaAttribute : sbyte
    {
		DMA_UNKNOWN = -1,
		DMA_REMOVEABLE =0,
        DMA_FIXED//非移动硬盘
    }
}
