using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using CYSAREX.Common.Helper;
using CYSAREX.Common.Type;
using CYSAREX.HttpDrive.DropBox.Type;
using CYSAREX.HttpDrive.Helper;
using CYSAREX.HttpDrive.Type;

namespace CYSAREX.HttpDrive.DropBox
{
    /// <summary>
    /// Static client for the cloud storage HTTP API. All token state is static, so every caller in
    /// the process shares one signed-in account.
    /// </summary>
    public class DropboxHttpClient
    {
        // 登陆网址
        public static readonly string _authUrl = HttpClientHelper.CombineUrl(System.Configuration.ConfigurationManager.AppSettings["DropboxAuthUrl"] ?? "https://www.dropbox.com", "/oauth2/authorize");
        //AppId
        public static readonly string _clientId = "YOUR_APP_KEY";
        //AppSecert
        public static readonly string _clientSecret = "YOUR_APP_SECRET";
        //获取AccessToken
        public static readonly string _tokenUrlHost = System.Configuration.ConfigurationManager.AppSettings["DropboxApiUrl"] ?? "https://api.dropboxapi.com";
        /// <summary>
        /// Token endpoint path; both the code exchange and the refresh POST here, joined to
        /// _tokenUrlHost.
        /// </summary>
        public static readonly string _tokenUrlPath = "/oauth2/token";
        //访问后的TokenInfo信息，后续都使用这个信息去重新获取TOKEN
        private static DropboxTokenType _tokenInfo = new DropboxTokenType();
        //Token有效期时间
        private static long _tokenValidity = 0;
        /// <summary>
        /// Checked only at the start of each GetFileInfo page, so setting it stops a scan before
        /// the next page rather than mid-page.
        /// </summary>
        public static bool IsStopScan = false;

        /// <summary>
        /// 显示用户授权验证界面（浏览器）
        /// </summary>
        public static CloudStateType DropBoxLogin()
        {
            //
            string host = "127.0.0.1";
            // The redirect URI built from host, port and path must match exactly in the authorize
            // URL and in GetToken, or the code exchange is rejected.
            string path = "/auth";

            //自动Form验证 start
            string state = HttpClientHelper.GetRandomStrBase64(32);
            //获取可用端口
            int port = HttpClientHelper.GetFreePort();
            // Set by the timeout task on another thread and polled by the wait loop below; it is a
            // plain field, not volatile.
            bool isTimeOut = false;
            //回调地址
            string redirectUri = string.Format("http://{0}:{1}{2}", host, port, path);
            //生成监听web服务
            HttpSimpleServer server = new HttpSimpleServer();
            if (server.Start(redirectUri + "/", state) <= 0)
            {
                return CloudStateType.CloudLoginFail;
            }
            // token_access_type=offline asks for a refresh token, which RefreshToken needs once
            // the access token expires.
            WebSiteHelper.OpenWebSite(_authUrl + "?client_id=" + _clientId + "&state=" + state + "&redirect_uri=" + HttpClientHelper.UrlEncode(redirectUri) + "&response_type=code&token_access_type=offline");
            //设置超时时间
            Task.Run(async () =>
            {
                // Three-minute window for the user to finish signing in. The task keeps running
                // after a successful login and still stops the server when it fires.
                await Task.Delay(3 * 60 * 1000);
                isTimeOut = true;
                server.Stop();
            });

            //等待收到获取的验证码消息
            while (string.IsNullOrWhiteSpace(server.AuthCode) && !isTimeOut)
            {
                // This blocks the calling thread, polling every 300 ms, until a code arrives or
                // the timeout fires.
                Task.Delay(300).Wait();
            }

            // Timeout is checked first, so a code that arrives in the same instant as the timeout
            // still reports a timeout.
            if (isTimeOut)
            {
                return CloudStateType.CloudLoginTimeOut;
            }
            if (string.IsNullOrWhiteSpace(server.AuthCode))
            {
                return CloudStateType.CloudLoginFail;
            }
            if (!GetToken(server.AuthCode, redirectUri))
            {
                return CloudStateType.CloudLoginFail;
            }

            //获取用户信息
            _tokenValidity = (long)(DateTimeOffset.Now - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalSeconds + Convert.ToInt64(_tokenInfo.expires_in * 0.8);
            // The result is ignored; this call only checks the new token against the account
            // endpoint.
            GetUserInfo();
            return CloudStateType.CloudLoginSuccess;
        }

        /// <summary>
        /// 获取TOKEN的函数
        /// </summary>
        /// <param name="code"></param>
        public static bool GetToken(string code, string redirectUri)
        {
            string url = HttpClientHelper.CombineUrl(_tokenUrlHost, _tokenUrlPath);
            // Values are concatenated without form-encoding; the redirect URI is sent raw here but
            // percent-encoded in the authorize URL.
            string param = "client_id=" + _clientId + "&grant_type=authorization_code&client_secret=" + _clientSecret + "&code=" + code + "" +
                "&redirect_uri=" + redirectUri;
            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                // Failure to open or write the request stream is reported as false, with no
                // detail.
                return false;
            }

            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        //授权结果
                        _tokenInfo = ConvertHelper.DeserializeObject<DropboxTokenType>(reader.ReadToEnd());
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                // ex.Response is null for connection errors such as DNS or timeout, so this block
                // runs only when an HTTP error response was received.
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true without a request while the cached expiry time has not passed. Otherwise it
        /// exchanges the stored refresh token for a new access token.
        /// </summary>
        public static bool RefreshToken()
        {
            long nowTime = (long)(DateTimeOffset.Now - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalSeconds;
            // _tokenValidity starts at 0, so before any login this check always falls through to
            // the refresh-token test.
            if (nowTime <= _tokenValidity)
            {
                return true;
            }
            // With no refresh token, from no login or a failed parse, the caller gets false and
            // must sign in again.
            if (_tokenInfo == null || string.IsNullOrEmpty(_tokenInfo.refresh_token))
            {
                return false;
            }
            //重新获取
            string param = "client_id=" + _clientId + "&grant_type=refresh_token" + "&refresh_token=" + _tokenInfo.refresh_token+ "&client_secret=" + _clientSecret;
            string url = HttpClientHelper.CombineUrl(_tokenUrlHost, _tokenUrlPath); 
            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                return false;
            }

            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        //授权结果
                        DropboxTokenType tokenInfo = ConvertHelper.DeserializeObject<DropboxTokenType>(reader.ReadToEnd());
                        // The refresh answer carries no refresh_token; the one held stays in use.
                        tokenInfo.refresh_token = tokenInfo.refresh_token ?? _tokenInfo.refresh_token;
                        _tokenInfo = tokenInfo;
                        // Same 80% margin as at login. tokenInfo is null if parsing failed, which
                        // throws here.
                        _tokenValidity = nowTime + Convert.ToInt64(tokenInfo.expires_in * 0.8);
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                    }
                }
                return false;
            }
        }


        #region 获取用户信息
        /// <summary>
        /// 获取用户信息json
        /// 通过获取信息是否成功判断用户授权是否成功
        /// </summary>
        public static DropboxUserInfoType GetUserInfo(bool isGetAuth = false)
        {
            // isGetAuth skips the refresh so IsAuth can test the current token as it stands.
            if (!isGetAuth)
            {
                if (!RefreshToken())
                {
                    return null;
                }
            }

            string jsonStr = "";
            // The body is empty, so bc.Length is 0 and the write below is skipped; the call sends
            // no body and no content type.
            byte[] bc = Encoding.UTF8.GetBytes(jsonStr);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/users/get_current_account"));
            request.Method = "POST";
            request.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            if (bc.Length != 0)
            {
                try
                {
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bc, 0, bc.Length);
                    }
                }
                catch
                {
                    return null;
                }
            }
            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)request.GetResponse())
                {
                    if (wr.StatusCode == HttpStatusCode.OK)
                    {

                        using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                        {
                            return ConvertHelper.DeserializeObject<DropboxUserInfoType>(reader.ReadToEnd());
                        }
                    }
                    else
                    {
                        Console.WriteLine("Error: " + wr.StatusCode);
                    }
                }
            }
            catch (WebException exception)
            {
                if (exception.Response != null)
                {
                    using (HttpWebResponse httpResponse = (HttpWebResponse)exception.Response)
                    {
                        Console.WriteLine("Error status: " + httpResponse.StatusCode);
                        using (StreamReader responseReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            string responseText = responseReader.ReadToEnd();
                            Console.WriteLine(responseText);
                        }
                    }
                }
                else
                {
                    Console.WriteLine("WebException: " + exception.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// 验证授权
        /// </summary>
        /// <returns></returns>
        public static bool IsAuth()
        {
            // True only when the account endpoint returns 200 and the body parses into a user-info
            // object.
            if (GetUserInfo(true) != null)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 文件夹目录部分
        /// <summary>
        /// 返回文件夹的子集（文件夹集合）
        /// </summary>
        /// <param name="folderPath">文件夹路径，根目录为空</param>
        /// <returns></returns>
        public static List<DriveDireInfo> GetFolderInfo(string folderPath, out CloudStateType cloudStateType, bool isNextLink = false)
        {
            // Returned as is on early failures, so callers get an empty list, not null, except
            // after a non-web error.
            List<DriveDireInfo> driveDireInfos = new List<DriveDireInfo>();
            if (!RefreshToken())
            {
                cloudStateType = CloudStateType.CloudLoginFail;
                return driveDireInfos;
            }

            string param = "";
            string url = "";

            // With isNextLink, folderPath holds a paging cursor from a previous response, not a
            // path.
            if (isNextLink)
            {
                var paramObject = new { cursor = folderPath };
                url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/list_folder/continue");
                param = JsonConvert.SerializeObject(paramObject);
            }
            else
            {
                // The root folder is the empty string. recursive=false lists direct children only,
                // up to 1000 entries per page.
                var paramObject = new { path = folderPath, recursive = false, include_media_info = false, include_deleted = false, include_has_explicit_shared_members = false, include_mounted_folders = true, include_non_downloadable_files = true, limit = 1000 };
                url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/list_folder");
                param = JsonConvert.SerializeObject(paramObject);
            }
            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            req.ContentType = "application/json";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                cloudStateType = CloudStateType.CloudLoginFail;
                return driveDireInfos;
            }

            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        //转成实体列表
                        DropboxInfoType dropboxInfoType = ConvertHelper.DeserializeObject<DropboxInfoType>(reader.ReadToEnd());
                        foreach (var entry in dropboxInfoType.entries)
                        {
                            // Only folders are kept. Each one costs at least one more list_folder
                            // request in HasChildrenFolder.
                            if (entry.tag == "folder")
                            {
                                //文件列表的第三个参数存为 有无文件夹
                                bool hasChildrenFolder = HasChildrenFolder(entry.path_display);
                                driveDireInfos.Add(new DriveDireInfo(entry.name, entry.id, hasChildrenFolder, entry.path_display));
                            }
                        }
                        if (dropboxInfoType.has_more)
                        {
                            // Each further page recurses and sets cloudStateType, which stands,
                            // so a failed later page is not reported as success.
                            driveDireInfos.AddRange(GetFolderInfo(dropboxInfoType.cursor, out cloudStateType, true));
                            return driveDireInfos;
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                    }
                }
                // A web error ends with CloudLoginFail and the partial list.
                cloudStateType = CloudStateType.CloudLoginFail;
                return driveDireInfos;
            }
            catch (Exception)
            {
                cloudStateType = CloudStateType.CloudError;
                // This is the only path that returns null instead of a list.
                return null;
            }
            // Reached only when the last page of the listing was read.
            cloudStateType = CloudStateType.CloudLoginSuccess;
            return driveDireInfos;

        }


        /// <summary>
        /// 判断是否有子文件夹
        /// </summary>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        public static bool HasChildrenFolder(string folderPath, bool isNextLink = false)
        {
            if (!RefreshToken())
            {
                return false;
            }

            string param = "";
            string url = "";

            if (isNextLink)
            {
                var paramObject = new { cursor = folderPath };
                url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/list_folder/continue");
                param = JsonConvert.SerializeObject(paramObject);
            }
            else
            {
                // limit=100 because one folder entry is enough to answer. Pages are still followed
                // when the first one has only files.
                var paramObject = new { path = folderPath, recursive = false, include_media_info = false, include_deleted = false, include_has_explicit_shared_members = false, include_mounted_folders = true, include_non_downloadable_files = true, limit = 100 };
                url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/list_folder");
                param = JsonConvert.SerializeObject(paramObject);
            }

            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            req.ContentType = "application/json";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                return false;
            }

            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        JObject jsonObj = JObject.Parse(reader.ReadToEnd());
                        var entries = jsonObj["entries"];
                        //检测是否包含文件夹类型
                        foreach (var entry in entries)
                        {
                            // Dropbox tags entries as "folder", "file" or "deleted", using the
                            // ".tag" key.
                            if (entry[".tag"].ToString() == "folder")
                            {
                                return true;
                            }
                        }
                        // jsonObj["has_more"] is cast to bool directly and throws if the key is
                        // missing. Non-web exceptions are not caught in this method.
                        if ((bool)jsonObj["has_more"])
                        {
                            return HasChildrenFolder(jsonObj["cursor"].ToString(), true);
                        }

                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                    }
                }
                return false;
            }
            // Reached when every page has been read and no folder was found.
            return false;
        }


        //获取文件列表
        public static void GetFileInfo(string folderPath, bool isNextLink = false)
        {
            List<DriveFileInfo> driveFileInfos = new List<DriveFileInfo>();
            if (!RefreshToken() || IsStopScan)
            {
                return;
            }
            string param = "";
            string url = "";

            if (isNextLink)
            {
                var paramObject = new { cursor = folderPath };
                url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/list_folder/continue");
                param = JsonConvert.SerializeObject(paramObject);
            }
            else
            {
                // recursive=true, so one cursor walks every descendant file of folderPath.
                var paramObject = new { path = folderPath, recursive = true, include_media_info = false, include_deleted = false, include_has_explicit_shared_members = false, include_mounted_folders = true, include_non_downloadable_files = true, limit = 50 };
                url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/list_folder");
                param = JsonConvert.SerializeObject(paramObject);
            }
            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            req.ContentType = "application/json";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                return;
            }

            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        //转成实体列表
                        DropboxInfoType dropboxInfoType = ConvertHelper.DeserializeObject<DropboxInfoType>(reader.ReadToEnd());
                        foreach (var entry in dropboxInfoType.entries)
                        {
                            try
                            {
                                if (entry.tag == "file")
                                {
                                    DateTime lastModified;
                                    // client_modified is an ISO 8601 UTC string. RoundtripKind
                                    // keeps it as DateTimeKind.Utc; if parsing fails, the local
                                    // time now is used instead.
                                    if (!DateTime.TryParse(entry.client_modified, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastModified))
                                    {
                                        lastModified = DateTime.Now;
                                    }
                                    // GetDirectoryPath takes the parent path, e.g. "/a/b/c.jpg"
                                    // becomes "/a/b".
                                    driveFileInfos.Add(new DriveFileInfo(
                                        entry.name,
                                        entry.size,
                                        lastModified,
                                        "",
                                        entry.id,
                                        entry.content_hash,
                                        "",
                                        HttpClientHelper.GetDirectoryPath(entry.path_display),
                                        entry.path_display,
                                        ""));
                                }
                            }
                            catch (Exception exception)
                            {
                                Console.WriteLine("Add File Failed，ex: " + exception.ToString());
                            }
                        }
                        // Each page is pushed before the next is fetched, so the consumer sees
                        // results in batches and deep listings don't build up in memory.
                        DropboxDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                        if (dropboxInfoType.has_more)
                        {
                            // One recursion per page; very large trees mean deep call stacks.
                            GetFileInfo(dropboxInfoType.cursor, true);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                        // On a web error the files gathered so far (usually none) are still
                        // pushed, so the consumer gets a final callback.
                        DropboxDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsDeleteFile(string filePath, bool isDeleteForever)
        {
            // Returns true only for an HTTP 200 from delete_v2. isDeleteForever=true always
            // returns false without a request.
            bool result = false;
            if (!RefreshToken())
            {
                return result;
            }
            //不永久删除文件
            if (isDeleteForever)
            {
                // delete_v2 moves the item to the server's deleted files, so it can be restored;
                // permanent deletion is refused here.
                return false;
            }
            string url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/files/delete_v2");
            string param = "";
            var paramObject = new { path = filePath };
            param = JsonConvert.SerializeObject(paramObject);
            byte[] bc = Encoding.UTF8.GetBytes(param);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            request.ContentLength = bc.Length;
            if (bc.Length != 0)
            {
                try
                {
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bc, 0, bc.Length);
                    }
                }
                catch
                {
                    return result;
                }
            }
            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        if (wr.StatusCode == HttpStatusCode.OK)
                        {
                            result = true;
                        }
                        else
                        {
                            Console.WriteLine("Error: " + wr.StatusCode);
                        }

                    }
                }
            }
            catch (WebException exception)
            {
                if (exception.Response != null)
                {
                    using (HttpWebResponse httpResponse = (HttpWebResponse)exception.Response)
                    {
                        Console.WriteLine("Error status: " + httpResponse.StatusCode);
                        using (StreamReader responseReader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            string responseText = responseReader.ReadToEnd();
                            Console.WriteLine(responseText);
                        }
                    }
                }
                else
                {
                    Console.WriteLine("WebException: " + exception.Message);
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// 将windows路径分隔符转为网盘使用的分隔符
        /// </summary>
        /// <param name="oriString"></param>
        /// <returns></returns>
        public static string ConvertSeparator(string oriString)
        {
            // Maps Windows separators to the forward slashes the server paths use, e.g. "a\\b"
            // becomes "a/b".
            return oriString.Replace('\\', '/');
        }

        /// <summary>
        /// 获取公开分享url
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileOpenUri(string filePath)
        {
            string result = string.Empty;
            if (!RefreshToken())
            {
                return result;
            }
            string param = "";
            string url = "";
            // Dropbox answers this call with an error when a shared link already exists for the
            // path, so a second call for the same file returns empty.
            var paramObject = new { path = filePath, settings = new { requested_visibility = "public" } };
            url = HttpClientHelper.CombineUrl(_tokenUrlHost, "/2/sharing/create_shared_link_with_settings");
            param = JsonConvert.SerializeObject(paramObject);
            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            req.ContentType = "application/json";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                return result;
            }

            try
            {
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(wr.GetResponseStream()))
                    {
                        JObject jsonObj = JObject.Parse(reader.ReadToEnd());
                        result = jsonObj["url"].ToString();
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the JPEG thumbnail bytes, or null on failure.
        /// </summary>
        public static byte[] GetFileThumb(string filePath)
        {
            byte[] result = null;
            //必须检测token是否在有效期
            if (!RefreshToken())
            {
                return result;
            }
            string param = "";
            string url = "";

            //无请求体，路径通过Dropbox-API-Arg请求头传递
            url = HttpClientHelper.CombineUrl(System.Configuration.ConfigurationManager.AppSettings["DropboxContentUrl"] ?? "https://content.dropboxapi.com", "/2/files/get_thumbnail_v2");

            // param is empty, so the request sends a zero-length body; all arguments go in the
            // Dropbox-API-Arg header.
            byte[] bs = Encoding.UTF8.GetBytes(param);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            //jpeg，png
            //大小usage_restriction的w64h64~ w960h640
            req.Headers.Add("Dropbox-API-Arg", "{\"format\":\"jpeg\",\"mode\":\"strict\",\"quality\":\"quality_80\",\"resource\":{\".tag\":\"path\",\"path\":" + JsonConvert.SerializeObject(filePath, new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii }) + "},\"size\":\"w960h640\"}");
            req.ContentType = "application/octet-stream";
            req.ContentLength = bs.Length;
            try
            {
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(bs, 0, bs.Length);
                }
            }
            catch
            {
                return result;
            }

            try
            {
                //流转图片
                //https://stackoverflow.com/questions/18355652/convert-stream-to-jpeg-and-save-with-c-sharp
                using (HttpWebResponse wr = (HttpWebResponse)req.GetResponse())
                {
                    using (var memoryStream = new MemoryStream())
                    {
                        // The whole image is buffered in memory before it is returned.
                        wr.GetResponseStream().CopyTo(memoryStream);
                        return memoryStream.ToArray();
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (WebResponse response = ex.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    Console.WriteLine("Error code: {0}", httpResponse.StatusCode);
                    using (Stream data = response.GetResponseStream())
                    using (var reader = new StreamReader(data))
                    {
                        Console.WriteLine(reader.ReadToEnd());
                    }
                }
            }
            return result;
        }
    }
}
