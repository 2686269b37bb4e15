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
        /// Looks up a theme resource by key in the application resources. A missing key, a resource
        /// of another type or no running Application gives default(T).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetThemeResource<T>(string key)
        {
            return System.Windows.Application.Current?.TryFindResource(key) is T value ? value : default(T);
        }
    }
}
