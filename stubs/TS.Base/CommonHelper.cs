// Stand-in for the outside TS.Base.CommonHelper: the HTTP request contract the program's request helper fulfils, and the response it returns.
using System.Collections.Generic;

namespace TS.Base
{
    public static class CommonHelper
    {
        public interface IHttpRequestBase
        {
            HttpResponseInfo Get(string url, Dictionary<string, string> requestHeaders, uint connectTimeout = 60000, uint requestTimeout = 60000);

            HttpResponseInfo Post(string url, string postData, Dictionary<string, string> requestHeaders, uint connectTimeout = 60000, uint requestTimeout = 60000);
        }

        public class HttpResponseInfo
        {
        }
    }
}
