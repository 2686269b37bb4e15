/*
 * Kinds of scan data, where None is -1, ScanThumb is 0, and the rest count up to FAT32GA at 7.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum ScanDataType
    {
        None=-1,
        ScanThumb = 0,
        ScanPartition,
        ScanStatus,
        ScanProgress,
        ScanData,
        MinMemory,
        BadTrack,//坏道扫描;;;
		FAT32GA,//fat32的GA文本数据
	}
}
