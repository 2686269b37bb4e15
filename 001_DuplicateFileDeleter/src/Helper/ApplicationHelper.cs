using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DuplicateFileDeleter.Helper
{
    /// <summary>
    /// Facts about this program.
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>
        /// The program's GUID attribute; without one, a GUID made from its name.
        /// </summary>
        public static Guid GetApplicationGuid()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var attribute = assembly.GetCustomAttribute<GuidAttribute>();
            if (attribute != null)
            {
                return new Guid(attribute.Value);
            }
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(assembly.GetName().Name)));
            }
        }
    }
}
