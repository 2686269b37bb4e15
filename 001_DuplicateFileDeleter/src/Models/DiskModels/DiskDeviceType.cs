/*
 * Device kinds in one byte, numbered 0 to 4, with DEV_UNKNOWN as zero.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [Flags]
    public enum DiskDeviceType: byte
    {
        DEV_UNKNOWN,
        DEV_DISK,
        DEV_ANDROID,
        DEV_IPHONE,
        DEV_CAMERA
    }
}
