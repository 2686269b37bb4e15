/*
 * Volume kinds, with SP_UNKNOWN as zero and explicit values 1 to 6.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [Flags]
    public enum VolumeType
    {
        SP_UNKNOWN,
        SP_EXIST = 1,
        SP_ESP = 2,
        SP_MSR = 3,
        SP_LOST = 4,
        SP_OEM = 5,
        SP_WRE = 6
    }
}
