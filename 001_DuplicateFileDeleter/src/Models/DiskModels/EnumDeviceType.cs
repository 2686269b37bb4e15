/*
 * Device kinds to enumerate, where VOLUME_V1 is (1 << 16) + 2 = 65538, and its low 16 bits equal
 * VOLUME_V0's value of 2.
 */
namespace DuplicateFileDeleter.Models.DiskModels
{
    public enum EnumDeviceType : int
    {
        ENUM_DEV_UNKNOWN,
        ENUM_DEV_DISK_PART,
        ENUM_DEV_VOLUME_V0,
        ENUM_DEV_VOLUME_V1 = (1 << 16) + 2
    }
}
