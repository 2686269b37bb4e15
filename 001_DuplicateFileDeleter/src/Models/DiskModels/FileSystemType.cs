/*
 * File system kinds in an sbyte: three special kinds are negative, UNKNOWN is zero, and real
 * formats run from HFS at 1 to BTRFS at 12.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
	[Flags]
    public enum FileSystemType:sbyte
    {
		FILESYSTEM_MICROSOFT = -3,
		FILESYSTEM_SYSTEM_HIDE = -2, //系统隐藏分区（EFI等）
		FILESYSTEM_CORE_STORAGE=-1,//（苹果双系统使用）(只支持Fat32)
        FILESYSTEM_UNKNOWN,//未知格式
		FILESYSTEM_HFS,//苹果系统文件格式
		FILESYSTEM_APFS,//最新的苹果系统的文件格式
        FILESYSTEM_NTFS,//磁盘系统
        FILESYSTEM_FAT12,
        FILESYSTEM_FAT16,
        FILESYSTEM_FAT32,
        FILESYSTEM_EXFAT,
        FILESYSTEM_EXT2,
        FILESYSTEM_EXT3,
        FILESYSTEM_EXT4,
        FILESYSTEM_REFS,
        FILESYSTEM_BTRFS,
    }
}
