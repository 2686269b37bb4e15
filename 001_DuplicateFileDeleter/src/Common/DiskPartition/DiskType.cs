/*
 * Disk kinds; Unkown is 0, so a default value reads as unknown.
 */
namespace DuplicateFileDeleter.Common.DiskPartition
{
    public enum DiskType
    {
        Unkown,
        HDD,
        SSD,
        SCM
    }
}
