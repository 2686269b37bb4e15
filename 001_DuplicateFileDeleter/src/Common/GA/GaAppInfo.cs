/*
 * Keeps four strings that are set once per instance and read through properties, plus static state
 * that every caller shares. The static constructor creates that state: a logger, a stopwatch and a
 * thread-safe dictionary. The static helpers give fixed answers whatever they are passed. Object
 * and string results are null, enum results are the zero value, and every bool check is true. The
 * void helpers return at once. So callers' branches and lookups come out the same for any input.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DuplicateFileDeleter.Common.DiskPartition;
using DuplicateFileDeleter.Enums.GA;
using NLog;
using PathChoicePageToken = DuplicateFileDeleter.Enums.PageToken.PathChoicePageToken;

namespace DuplicateFileDeleter.Common.GA
{

    public class GaAppInfo
    {
        /// <summary>
        /// These are readonly and only the constructor assigns them, so an instance's values cannot
        /// change once built. The getters hand back exactly what was passed in, null included.
        /// </summary>
        private readonly string _appName;
        private readonly string _gaId;
        private readonly string _version;
        private readonly string _dimension;
        

        /// <summary>
        /// Static and shared by all instances. It is assigned in the static constructor, which runs
        /// before any static member is first used or any instance is created.
        /// </summary>
        protected static ILogger _logger;
        private static ConcurrentDictionary<string, string> _dic;
        /// <summary>
        /// Public, mutable and shared, so any code can start, stop or reset it. A reading then
        /// reflects every caller that touched it, not one operation.
        /// </summary>
        public static Stopwatch _stopWatch;

        public string AppName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _appName;
            }
        }

        public string GaId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _gaId;
            }
        }

        public string Version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _version;
            }
        }

        public string Dimension
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _dimension;
            }
        }

        /// <summary>
        /// Stores the arguments as given, with no check, so null or empty strings are accepted and
        /// show up unchanged in the properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GaAppInfo(string appName, string gaId, string version, string dimension)
        {
            _appName = appName;
            _gaId = gaId;
            _version = version;
            _dimension = dimension;

        }

        /// <summary>
        /// default of an enum is the value whose underlying number is zero. That value is returned
        /// even if the enum names no member for zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GACoreFunc CoreFuncName()
        {
            return default(GACoreFunc);
        }

        /// <summary>
        /// Returns null for every call, so a caller that dereferences the result throws
        /// NullReferenceException, while string concatenation treats it as empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDeviceType()
        {
            return null;
        }

        /// <summary>
        /// Does nothing, so the cache stays empty and later drive lookups find no recorded
        /// media type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetDriveLetterInfo(string diskName, MediaType mediaType)
        {
        }

        /// <summary>
        /// Ignores the path and returns null. Nothing recorded through SetDriveLetterInfo affects
        /// the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDriveInfo(string path)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any list, including an empty or null one, without enumerating it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDriveTypes(List<string> paths)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GALabelConfigs()
        {
            
        }

        /// <summary>
        /// The dictionary is created empty and ConcurrentDictionary permits concurrent reads and
        /// writes without outside locking. GetCurrentClassLogger names the logger after this class,
        /// so NLog rules keyed on that name apply to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static GaAppInfo()
        {
            _logger = LogManager.GetCurrentClassLogger();
            _stopWatch = new Stopwatch();
            _dic = new ConcurrentDictionary<string, string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Prepare(object value)
        {
        }

        /// <summary>
        /// Both readiness checks answer true on every call, so callers that wait for or trigger
        /// initialization on these results see the same outcome each time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInitializationRequired()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsReady()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSelectedFile()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetValue(object value)
        {
            return null;
        }

        /// <summary>
        /// Ignores its argument and gives the zero value of the token enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static PathChoicePageToken GetCurrentWorkToken(object selectedFile)
        {
            return default(PathChoicePageToken);
        }

        /// <summary>
        /// True for any arguments, null included. For example, ContainsKey(null, "x") reports a
        /// hit, so code that fetches after a positive check gets GetValue's null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ContainsKey(object dictionary, object key)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static MediaType GetMediaType(object value)
        {
            return default(MediaType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object JoinValues(object separator, object values)
        {
            return null;
        }

        /// <summary>
        /// True even for non-empty input: IsNullOrEmpty("abc") returns true, so callers always take
        /// their empty branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsNullOrEmpty(object value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int index)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Normalize(object value)
        {
            return null;
        }

        /// <summary>
        /// Every flag number, zero and negatives included, is reported as set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsFlagSet(int flag)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLabelConfig()
        {
            return null;
        }

        /// <summary>
        /// Each of the four predicates here returns true for any argument, null included, so
        /// features gated on them are always treated as present and on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasValue(object value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsEnabled(object value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSupported(object value)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAvailable(object value)
        {
            return true;
        }

        /// <summary>
        /// The message is dropped and the static logger is not called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Log(object message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLogger()
        {
            return null;
        }

        /// <summary>
        /// The five setters ignore both target and value, so the target object keeps whatever it
        /// held before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetLabel(object target, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCategory(object target, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAction(object target, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDimension(object target, object value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetValue(object target, object value)
        {
        }
    }
}
