/*
 * Partition table kinds in a byte: RAW is 0, GPT 1 and MBR 2.
 */
using System;

namespace DuplicateFileDeleter.Models.DiskModels
{
    [Flags]
    public enum DiskPTType : byte
    {
        RAW,
        GPT,
        MBR
    }
}
