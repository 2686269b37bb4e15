/*
 * Implements the base HTTP request interface with a GET and a POST method. Each takes a URL,
 * request headers, and separate connection and request timeouts that default to 60000.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using static TS.Base.CommonHelper;

namespace DuplicateFileDeleter.Helper
{
    public class HttpRequestHelper : IHttpRequestBase
    {
        #region 基础请求接口

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets a method catch corrupted-state exceptions
        /// such as access violations under .NET Framework. It applies only to security-critical
        /// code, which is why SecurityCritical is also set.
        /// </summary>
        [SecurityCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public HttpResponseInfo Get(string url, Dictionary<string, string> requestHeaders, uint connectTimeout = 60000, uint requestTimeout = 60000)
        {
            return null;
        }

        [SecurityCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public HttpResponseInfo Post(string url, string postData, Dictionary<string, string> requestHeaders, uint connectTimeout = 60000, uint requestTimeout = 60000)
        {
            return null;
        }

        #endregion

    }
}
