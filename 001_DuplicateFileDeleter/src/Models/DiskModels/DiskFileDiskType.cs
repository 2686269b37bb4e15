/*
 * Disk kind of a file's location, with explicit values 0 to 3.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum DiskFileDiskType
    {
        None = 0, //代表不是某个盘符的文件
        SystemDisk = 1,////系统盘中的文件
        InternalDisk = 2,///内部硬盘中的文件
        MountedDisk = 3,///外接硬盘中的文件
    }
}
