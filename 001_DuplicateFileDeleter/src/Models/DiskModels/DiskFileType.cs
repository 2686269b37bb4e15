/*
 * Uses one bit per kind, where OTHER is 4096 and ALL, 0xFFFF, covers every member.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
	public enum DiskFileType
	{
		SCAN_FILE_PHOTO = 1<<0,
		SCAN_FILE_VIDEO = 1<<1,
		SCAN_FILE_AUDIO = 1<<2,
		SCAN_FILE_DOCUMENT = 1<<3,
		SCAN_FILE_SYSTEM = 1 << 4,
		SCAN_FILE_OTHER = 1<<12,
		SCAN_FILE_ALL = 0x0FFFF,
	}
}
