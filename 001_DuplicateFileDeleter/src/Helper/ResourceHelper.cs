using System.Resources;
using System.Windows;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// 资源读取
    /// </summary>
    public class ResourceHelper
    {
        /// <summary>
        /// Looks up a theme resource by key. It always returns default(T), which is null for
        /// reference types and zero for numeric types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetThemeResource<T>(string key)
        {
            return default(T);
        }
    }
}
