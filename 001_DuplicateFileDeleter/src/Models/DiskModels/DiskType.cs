using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [Flags]
    public enum DiskType : sbyte
    {
		/// <summary>
		/// UNKNOWN is -1, so a zeroed field reads as HDD.
		/// </summary>
		UNKNOWN=-1,
		HDD,//机械硬盘
		SSD,//固态硬盘
		SCM,
		FLASH,//移动介质
		FILE//文件
    }
}
