/*
 * Presents a File-style API over string paths, with overloads taking an Encoding or an overwrite
 * flag. Writing, copying, moving, deleting and setting attributes or times leave the file system
 * as it was. Reads give null, and every handle or stream getter gives null. Exists answers true
 * for any path. ThrowWin32Exception differs from the rest: it turns the calling thread's last
 * Win32 error into an exception, so it must run straight after a call marked SetLastError, such as
 * those in LongFileHelpers, before another call can overwrite that error.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.IO;
using System.Security.AccessControl;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Text;

namespace DuplicateFileDeleter.Common.IO
{
    /// <summary>
    /// Static helpers meant to mirror System.IO.File for paths the standard API rejects.
    /// Every member returns a constant or does nothing, so callers get no real file access.
    /// </summary>
    public static class LongFile
    {
        /// <summary>
        /// An explicit static constructor, even an empty one, stops the type being marked
        /// beforefieldinit, so type initialization happens exactly at first use of a member.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LongFile()
        {
        }

        /// <summary>
        /// True for any input, including null, an empty string or a path that does not exist. An
        /// Exists-then-Delete sequence therefore goes ahead and finishes without error or effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Exists(string path)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Delete(string path)
        {
        }

        /// <summary>
        /// The contents, and the encoding in the overload below, are ignored. Nothing is created or
        /// appended, and no exception signals that.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AppendAllText(string path, string contents)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AppendAllText(string path, string contents, Encoding encoding)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAllText(string path, string contents)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAllText(string path, string contents, Encoding encoding)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteAllBytes(string path, byte[] bytes)
        {
        }

        /// <summary>
        /// Neither overload touches the destination. In the second, overwrite has no effect whether
        /// true or false, and an existing destination file raises no error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Copy(string sourceFileName, string destFileName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Move(string sourceFileName, string destFileName)
        {
        }

        /// <summary>
        /// Returns null rather than an empty string, so calling .Length on the result throws
        /// NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadAllText(string path)
        {
            return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadAllText(string path, Encoding encoding)
        {
            return default(string);
        }

        /// <summary>
        /// Both overloads return a null array, not an empty one, so a foreach over the result
        /// throws NullReferenceException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] ReadAllLines(string path)
        {
            return default(string[]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] ReadAllLines(string path, Encoding encoding)
        {
            return default(string[]);
        }

        /// <summary>
        /// Null rather than a zero-length array, so code that reads .Length must check for null
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] ReadAllBytes(string path)
        {
            return default(byte[]);
         }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAttributes(string path, FileAttributes attributes)
        {
        }

        /// <summary>
        /// The handle getters here and below all return null. A C# using statement accepts a null
        /// resource and skips Dispose, but any call that passes the handle on will fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SafeFileHandle OpenReadHandle(string path)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SafeFileHandle OpenWriteHandle(string path)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SafeFileHandle GetFileHandle(string path)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SafeFileHandle GetFileHandleWithWrite(string path)
        {
            return null;
        }

        /// <summary>
        /// The access argument defaults to Read and is not consulted. The null stream means a using
        /// block around it runs without disposal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FileStream GetFileStream(string filename, FileAccess access = FileAccess.Read)
        {
            return null;
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this body, so a break on the throw
        /// shows up at the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [DebuggerStepThrough]
        public static void ThrowWin32Exception()
        {
            // GetLastWin32Error gives the code saved by the latest P/Invoke on this thread
            // declared with SetLastError=true. Zero means nothing was recorded, and the method
            // returns quietly. A nonzero code such as 5 becomes Win32Exception(5), whose
            // NativeErrorCode is 5 and whose Message is the system text for that code.
            int code = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
            if (code != 0)
                throw new System.ComponentModel.Win32Exception(code);
        }

        /// <summary>
        /// Returns null for any path, and CombineLongPath below does the same, so any path built
        /// from these results is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetWin32LongPath(string path)
        {
              return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string CombineLongPath(string first, string second)
        {
            return null;
        }

        /// <summary>
        /// The three time setters leave the file's timestamps unchanged, whatever DateTime Kind the
        /// argument carries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetCreationTime(string path, DateTime creationTime)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLastAccessTime(string path, DateTime lastAccessTime)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLastWriteTime(string path, DateTime lastWriteTime)
        {
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue with Kind Unspecified, so in comparisons every
        /// file looks older than any real timestamp.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetLastWriteTime(string path)
        {
            return default(DateTime);
        }

        /// <summary>
        /// Zero for any argument, so a loop bounded by this length runs no iterations.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetLength(object value)
        {
                return 0;
        }

        /// <summary>
        /// True for any value, non-empty strings included, and CheckReady and CheckState below are
        /// also always true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckReady()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool CheckState()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeAction(object target, object first, object second)
        {
        }

        /// <summary>
        /// GetValue, ConvertValue and CombineValues each return null whatever they receive, so
        /// results chained through them stay null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetValue(object value)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConvertValue(object value)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CombineValues(object first, object second)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetValue(object target, object key, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateString(object length)
        {
            return null;
        }

        /// <summary>
        /// Copies nothing for any index or length, so the target is left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyItems(object source, object target, int index, int length)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Release(object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Apply(object target, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CopyEntry(object source, object destination, bool overwrite)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentContext()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadValue(object reader)
        {
            return null;
        }

        /// <summary>
        /// A position of 0 whatever stream is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static long GetPosition(object stream)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMember(object source, object name)
        {
            return null;
        }

        /// <summary>
        /// Returns 0, which most read loops take as end of input, so a loop that stops on 0 ends
        /// after its first call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ReadBlock(object source, object buffer, int offset, int count)
        {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeWithArgument(object target, object argument)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUnderlyingStream(object writer)
        {
            return null;
        }

        /// <summary>
        /// True for every argument, null included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsValid(object value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartWorker()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetResourceString(int index)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object InvokeWithValue(object target, object value)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultValue()
        {
            return null;
        }

        /// <summary>
        /// The factory and lookup helpers here and below give null, so callers that use the created
        /// instance or delegate must check for null first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateInstance(object type, object first, object second)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateDelegate(object target, object method)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateTypedInstance(object type, object first, object second)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetTypeDefault(object type)
        {
            return null;
        }
    }
}
