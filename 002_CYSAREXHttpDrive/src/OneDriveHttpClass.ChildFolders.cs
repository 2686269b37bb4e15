using System;
using System.IO;
using System.Net;
using CYSAREX.HttpDrive.Helper;
using CYSAREX.HttpDrive.Type;

namespace CYSAREX.HttpDrive
{
    public partial class OneDriveHttpClass
    {
        /// <summary>
        /// 判断是否有子文件夹
        /// Asks for at most one child folder, so a single entry answers the question. An empty
        /// page that still carries a nextLink is followed, as the Dropbox client does with has_more.
        /// </summary>
        /// <param name="folderID">item id, or the nextLink when isNextLink is true</param>
        /// <param name="isNextLink"></param>
        /// <returns></returns>
        public static bool HasChildrenFolder(string folderID, bool isNextLink = false)
        {
            // Without a fresh token the answer is false, the same as for a folder with no
            // subfolders.
            if (!RefreshToken())
            {
                return false;
            }

            string url = "";
            if (isNextLink)
            {
                // A nextLink is a complete URL, query included, and is requested as it is.
                url = folderID;
            }
            else if (string.Compare(folderID, "root", true) == 0)
            {
                // "root" matches in any letter case and is addressed by the drive's root path
                // instead of an item id.
                url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/" + folderID + "/children?$filter=folder ne null&$top=1");
            }
            else
            {
                url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/items/" + folderID + "/children?$filter=folder ne null&$top=1");
            }
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        var json = reader.ReadToEnd();
                        var folderInfos = ConvertHelper.DeserializeObject<OneDriveFolderInfoType>(json);
                        if (folderInfos == null)
                        {
                            return false;
                        }
                        // Any entry is enough, since the filter lets only folders through.
                        if (folderInfos.value != null && folderInfos.value.Count > 0)
                        {
                            return true;
                        }
                        if (folderInfos.nextLink != null)
                        {
                            // Each empty page that carries a nextLink costs one more request and
                            // one more stack frame.
                            return HasChildrenFolder(folderInfos.nextLink, true);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // Every WebException ends in false; the status and body reach only the console.
                if (ex.Response != null)
                {
                    using (var errResp = (HttpWebResponse)ex.Response)
                    {
                        Console.WriteLine($"Error status: {errResp.StatusCode}");
                        using (var stream = new StreamReader(errResp.GetResponseStream()))
                        {
                            Console.WriteLine(stream.ReadToEnd());
                        }
                    }
                }
                else
                {
                    Console.WriteLine("WebException: " + ex.Message);
                }
                return false;
            }
            // An empty last page means there are no subfolders.
            return false;
        }
    }
}
