using Newtonsoft.Json;
using System;

namespace CYSAREX.HttpDrive.Helper
{
    /// <summary>
    /// JSON序列化工具
    /// </summary>
    public class ConvertHelper
    {
        /// <summary>
        /// Returns default(T), which is null for classes, on blank input or on any parse error, so
        /// callers must check the result for null.
        /// </summary>
        public static T DeserializeObject<T>(string jsonStr)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(jsonStr))
                {
                    return default(T);
                }
                return JsonConvert.DeserializeObject<T>(jsonStr);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Returns an empty string for a null object or when serialization throws.
        /// </summary>
        public static string SerializeObject(object obj)
        {
            try
            {
                if (obj == null)
                {
                    return string.Empty;
                }
                return JsonConvert.SerializeObject(obj);
            }
            catch
            {
                return string.Empty;
            }
        }
    }


}
