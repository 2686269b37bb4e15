/*
 * Scan kinds numbered 0 to 3, followed by MAX_SCAN_TYPE, which equals their count, 4.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
	public enum  DiskScanType
	{
		FAST_SCAN,
		FORMAT_SCAN,
		DEEP_SCAN,
		COMBINE_SCAN,
		MAX_SCAN_TYPE,
	}
}
