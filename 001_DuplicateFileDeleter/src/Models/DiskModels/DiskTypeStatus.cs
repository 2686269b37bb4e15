/*
 * What a disk view holds: files, disk, directory, all, or None.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskTypeStatus
    {
        None,
        Files,
        Disk,
        Directory,
        All,
    }
}
