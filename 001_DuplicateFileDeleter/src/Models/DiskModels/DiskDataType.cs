/*
 * Bit flags for deleted and existing data, where SCAN_ALL_DATA is both bits, value 3.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskDataType
	{
		SCAN_DELETE_DATA=1<<0,
		SCAN_EXIST_DATA=1<<1,
		SCAN_ALL_DATA=SCAN_DELETE_DATA|SCAN_EXIST_DATA,
	}
}
