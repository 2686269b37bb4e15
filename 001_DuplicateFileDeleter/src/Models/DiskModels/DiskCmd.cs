/*
 * Commands for disk queries, sbyte-backed and numbered 0 to 5.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskCmd : sbyte
	{
		Enum,
		DiskExist,
		PartitionExist,
		GetPartitionInfo,
		GetPartitionNumber,  
		GetPartitionFileSystem, 
	}
}
