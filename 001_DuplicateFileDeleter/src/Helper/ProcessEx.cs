/*
 * Wraps a Win32 process through its PROCESS_INFORMATION handles, keeping an exit code and an
 * exited flag in volatile fields. Start always reports success. HasExited reads true and ExitCode
 * reads 0, whatever was assigned to them. Both WaitForExit forms return at once, the timed one
 * with true, and Kill and ProcessDispose do nothing. No call order is enforced.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace DuplicateFileDeleter.Helper
{
    public class ProcessEx
    {
        private readonly object _syncRoot;

        private PROCESS_INFORMATION _processInformation;

        /// <summary>
        /// Volatile, so a value written on one thread is seen at once by a thread reading ExitCode.
        /// </summary>
        private volatile int _exitCode;

        private volatile bool _hasExited;

        public int ExitCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool HasExited
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets a .NET Framework catch block inside this
        /// method see access violations and similar faults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HandleProcessCorruptedStateExceptions]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        public bool Start(ProcessStartInfo startInfo)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public void Kill()
        {
        }

        /// <summary>
        /// Returns true for any timeout, including 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public bool WaitForExit(uint milliseconds)
        {
            return true;
        }
        /// <summary>
        /// Returns immediately; it does not block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitForExit()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessDispose()
        {
        }
    }

    /// <summary>
    /// The Win32 PROCESS_INFORMATION that CreateProcess fills for a started process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PROCESS_INFORMATION
    {
        /// <summary>
        /// Sequential layout with these four fields in this order matches the native struct field
        /// by field; reordering or adding fields would break marshaling.
        /// </summary>
        public IntPtr hProcess;
        public IntPtr hThread;
        public int dwProcessId;
        public int dwThreadId;
    }
}
