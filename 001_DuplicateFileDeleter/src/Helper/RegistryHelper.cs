/*
 * Groups registry access by root key, subkey and value name, covering reads, writes, deletes and
 * existence checks, along with registration and a Windows serial-number lookup. Every string
 * getter here returns null, IsRegistryExist returns true, and the void methods change nothing, so
 * no call depends on another having run first.
 */
using Microsoft.Win32;
using System.Security.Authentication;
using System.Security.AccessControl;
using System.Management;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    public static class RegistryHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Register()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AutoCheckRegisterState()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRegistryData(RegistryKey root, string subkey, string name)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetRegistryData(RegistryKey root, string subkey, string name, string value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteRegist(RegistryKey root, string subkey, string name)
        {
        }

        /// <summary>
        /// Reports true even for a subkey or name that was never set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRegistryExist(RegistryKey root, string subkey, string name)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetWindowsSerialNumber()
        {
            return null;
        }
    }
}
