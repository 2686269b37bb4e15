/*
 * Byte-sized categories for partitions and locations, covering local, external, lost and unknown
 * disks, cameras, user folders, the recycle bin and NAS.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskPartitionType:byte
    {
        None,
        System,
        Local,
        External,
        LocalLost,
        LocalUnknow,
        ExternalLost,
        ExternalUnknow,
        Camera,
        Desktop,
        Document,
        ReycleBin,
        AllLocal,
        NAS,
        NASVoume,
        DiskSearch
    }
}
