// Stand-in for the outside DuplicateFileApi.ApiCommon.FriendlyHelper helpers: byte streams, file bytes and a WebClient's request as an awaitable response.
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace DuplicateFileApi.ApiCommon.FriendlyHelper
{
    public static class HelpTools
    {
        public static Stream BytesToStreamObj(byte[] bytes) => new MemoryStream(bytes);
    }

    public static class FileHelpers
    {
        public static class ReadByteFile
        {
            /// <summary>The file's bytes, or null when it cannot be read.</summary>
            public static byte[] Read(string path)
            {
                try
                {
                    return File.ReadAllBytes(path);
                }
                catch (IOException)
                {
                    return null;
                }
            }
        }
    }

    public static class WebClientExtensions
    {
        /// <summary>GET of url with the client's headers (those a request may set directly).</summary>
        public static async Task<WebResponse> GetWebResponseAsync(this WebClient client, string url)
        {
            WebRequest request = WebRequest.Create(url);
            foreach (string key in client.Headers)
            {
                if (!WebHeaderCollection.IsRestricted(key))
                    request.Headers[key] = client.Headers[key];
            }
            return await request.GetResponseAsync();
        }
    }
}
