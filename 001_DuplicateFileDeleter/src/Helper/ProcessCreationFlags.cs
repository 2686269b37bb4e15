/*
 * Mirrors the Win32 process creation flag bits as a combinable enum, with None as zero.
 */
using System;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Flags allows members to be combined with OR, so CREATE_SUSPENDED | CREATE_NO_WINDOW gives
    /// 0x08000004.
    /// </summary>
    [Flags]
    public enum ProcessCreationFlags
    {
        None,
        DEBUG_PROCESS = 0x00000001,
        DEBUG_ONLY_THIS_PROCESS = 0x00000002,
        CREATE_SUSPENDED = 0x00000004,
        DETACHED_PROCESS = 0x00000008,

        CREATE_NEW_CONSOLE = 0x00000010,

        /// <summary>
        /// Priority classes are separate bits here, including BELOW_NORMAL and ABOVE_NORMAL further
        /// down at 0x4000 and 0x8000.
        /// </summary>
        NORMAL_PRIORITY_CLASS = 0x00000020,
        IDLE_PRIORITY_CLASS = 0x00000040,
        HIGH_PRIORITY_CLASS = 0x00000080,
        REALTIME_PRIORITY_CLASS = 0x00000100,

        CREATE_NEW_PROCESS_GROUP = 0x00000200,
        CREATE_UNICODE_ENVIRONMENT = 0x00000400,

        CREATE_SEPARATE_WOW_VDM = 0x00000800,
        CREATE_SHARED_WOW_VDM = 0x00001000,
        CREATE_FORCEDOS = 0x00002000,

        BELOW_NORMAL_PRIORITY_CLASS = 0x00004000,
        ABOVE_NORMAL_PRIORITY_CLASS = 0x00008000,

        INHERIT_PARENT_AFFINITY = 0x00010000,
        INHERIT_CALLER_PRIORITY = 0x00020000,

        CREATE_PROTECTED_PROCESS = 0x00040000,
        EXTENDED_STARTUPINFO_PRESENT = 0x00080000,
        PROCESS_MODE_BACKGROUND_BEGIN = 0x00100000,
        PROCESS_MODE_BACKGROUND_END = 0x00200000,

        /// <summary>
        /// No member uses bit 0x00800000, so values jump from here to 0x01000000.
        /// </summary>
        CREATE_SECURE_PROCESS = 0x00400000,

        CREATE_BREAKAWAY_FROM_JOB = 0x01000000,
        CREATE_PRESERVE_CODE_AUTHZ_LEVEL = 0x02000000,
        CREATE_DEFAULT_ERROR_MODE = 0x04000000,
        CREATE_NO_WINDOW = 0x08000000,

        /// <summary>
        /// The PROFILE members take the top three bits below the sign bit, and 0x40000000 is the
        /// largest member.
        /// </summary>
        PROFILE_USER = 0x10000000,
        PROFILE_KERNEL = 0x20000000,
        PROFILE_SERVER = 0x40000000
    }
}
