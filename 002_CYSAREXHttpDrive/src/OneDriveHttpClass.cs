/*
 * Talks to the Microsoft Graph OneDrive API over HTTP through static methods that share one token
 * state. OneDriveLogin runs the OAuth authorization-code flow through a loopback listener and the
 * browser, and GetToken exchanges the returned code. Every later call first goes through
 * RefreshToken, which renews the token once the stored expiry time has passed. GetFolderInfo lists
 * folders page by page, while GetFileInfo and GetNextLinkFiles walk a folder tree depth first and
 * hand each page of hashed files to OneDriveWrapper.Instance. The static IsStopScan flag lets
 * another caller cut a scan short, and thumbnail lookup and deletion reuse the same bearer token.
 */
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
using CYSAREX.HttpDrive.Helper;
using CYSAREX.HttpDrive.Type;

namespace CYSAREX.HttpDrive
{
    public partial class OneDriveHttpClass
    {
        /// <summary>
        /// Sent as client_id in the browser authorization URL and in both the token and refresh
        /// form posts, so all three requests name the same app registration.
        /// </summary>
        public static readonly string _clientId = "YOUR_CLIENT_ID"; // 您的 Azure AD 应用客户端 ID
        // OneDrive 授权的作用域 (Scope)，根据需要修改
        public static readonly string _cloudUrlHost = System.Configuration.ConfigurationManager.AppSettings["OneDriveGraphUrl"] ?? "https://graph.microsoft.com";
        /// <summary>
        /// Host of the token endpoint used by GetToken and RefreshToken, read from the same
        /// OneDriveLoginUrl setting that _authUrl reads below.
        /// </summary>
        public static readonly string _tokenUrlHost = System.Configuration.ConfigurationManager.AppSettings["OneDriveLoginUrl"] ?? "https://login.microsoftonline.com";
        public static readonly string _tokenUrlPath = "/common/oauth2/v2.0/token";
        public static readonly string _clientSecret = "YOUR_CLIENT_SECRET";

        /// <summary>
        /// Built once at type initialization, so a changed OneDriveLoginUrl setting takes effect
        /// only in a new process.
        /// </summary>
        public static readonly string _authUrl = HttpClientHelper.CombineUrl(System.Configuration.ConfigurationManager.AppSettings["OneDriveLoginUrl"] ?? "https://login.microsoftonline.com", "/common/oauth2/v2.0/authorize");

        /// <summary>
        /// The space-separated scopes are URL-encoded into the authorize request; offline_access is
        /// the scope under which a refresh token is issued, and RefreshToken depends on that token.
        /// </summary>
        public static readonly string _oneDriveScope = "Files.ReadWrite offline_access User.Read Sites.ReadWrite.All";
        /// <summary>
        /// Shared by every request method: access_token goes into each Authorization header and
        /// refresh_token feeds RefreshToken. GetToken and RefreshToken replace the whole object
        /// rather than updating fields.
        /// </summary>
        private static OneDriveTokenJsonDataType _tokenInfo = new OneDriveTokenJsonDataType(); // 存储 Access Token, Refresh Token等信息
        /// <summary>
        /// Unix time in seconds after which RefreshToken renews the token. Zero means any current
        /// time is past it, so before login every call attempts a refresh.
        /// </summary>
        private static long _tokenValidity = 0;
        /// <summary>
        /// Read before each page and after each item by GetFileInfo and GetNextLinkFiles; setting
        /// it true makes them deliver the files gathered so far and return.
        /// OneDriveWrapper.StartScan resets it to false.
        /// </summary>
        public static bool IsStopScan = false;

        public static CloudStateType OneDriveLogin()
        {
            string redirectHost = "127.0.0.1";
            string redirectUrlPath = "/auth";
            // The random state is passed to the listener and is also placed in the authorize URL;
            // the identity provider echoes it back on the redirect.
            string state = HttpClientHelper.GetRandomStrBase64(32);
            int redirectPort = HttpClientHelper.GetFreePort();
            // Written by the timer task and read by the polling loop below.
            bool isTimeOut = false;
            // 1. 构建重定向 URI
            string redirectUri = string.Format("http://{0}:{1}{2}", redirectHost, redirectPort, redirectUrlPath);

            HttpSimpleServer server = new HttpSimpleServer();
            // 启动监听
            int result = server.Start(redirectUri + "/", state);
            // A result of zero or less from Start counts as a failure to listen, and in that case
            // no browser is opened.
            if (result <= 0)
            {
                return CloudStateType.CloudLoginFail;
            }
            // 2. 构建授权 URL
            string authorizationUrl = $"{_authUrl}?client_id={_clientId}" +
                                      $"&response_type=code" +  // 使用授权码模式
                                      $"&redirect_uri={HttpClientHelper.UrlEncode(redirectUri)}" +
                                      $"&scope={HttpClientHelper.UrlEncode(_oneDriveScope)}" +
                                      $"&state={state}";

            // 3. 打开浏览器进行授权
            WebSiteHelper.OpenWebSite(authorizationUrl);
            // Background timer: after 180 seconds it flags the timeout and stops the listener. It
            // is not cancelled when a code arrives earlier, so Stop still runs at the 180-second
            // mark.
            Task.Run(async () =>
            {
                await Task.Delay(180000); // 等待180秒
                isTimeOut = true;
                server.Stop();
            });
            // 4. 等待授权码或错误
            while (string.IsNullOrWhiteSpace(server.AuthCode) && !isTimeOut)
            {
                // Polls every 300 ms and blocks the calling thread. The loop ends as soon as the
                // listener holds a non-blank code or the timer has fired.
                Task.Delay(300).Wait(); // 等待300ms
            }

            // The timeout check comes first, so if the timer fires just as a code arrives, the
            // result is still CloudLoginTimeOut.
            if (isTimeOut)
            {
                return CloudStateType.CloudLoginTimeOut; // 登陆超时
            }

            if (string.IsNullOrWhiteSpace(server.AuthCode))
            {
                return CloudStateType.CloudLoginFail; // 授权失败
            }

            // 用Auth码取Token
            if (!GetToken(server.AuthCode, redirectUri))
            {
                // The redirect URI handed to GetToken is the same string used in the authorize
                // URL, as the token endpoint requires. On failure, _tokenValidity is left
                // unchanged.
                return CloudStateType.CloudLoginFail; // 授权失败
            }
            // Expiry is set to 80% of the reported lifetime from now, in Unix seconds, so the
            // token is renewed before it lapses. For example, expires_in 3600 with now 1,000,000
            // gives 1,002,880, which is 48 minutes later.
            _tokenValidity = (long)(DateTimeOffset.Now - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalSeconds + Convert.ToInt64(_tokenInfo.expires_in * 0.8);
            return CloudStateType.CloudLoginSuccess;
        }
        /// <summary>
        /// 换取Token
        /// </summary>
        /// <param name="authCode"></param>
        /// <param name="redirectUrl"></param>
        /// <returns></returns>
        public static bool GetToken(string authCode, string redirectUrl)
        {
            // The code and redirect URI are appended to the form body as they are, without URL
            // encoding, unlike in the authorize URL.
            string url = HttpClientHelper.CombineUrl(_tokenUrlHost, _tokenUrlPath);
            var querystring = "client_id=" + _clientId + "&grant_type=authorization_code&code=" + authCode + "&redirect_uri=" + redirectUrl;
            byte[] data = Encoding.UTF8.GetBytes(querystring);

            HttpWebRequest postReq = (HttpWebRequest)WebRequest.Create(url);
            postReq.Method = "POST";
            postReq.ContentType = "application/x-www-form-urlencoded";
            postReq.ContentLength = data.Length;

            // A failure while opening or writing the request stream returns false without logging
            // anything.
            try
            {
                using (Stream post = postReq.GetRequestStream())
                {
                    post.Write(data, 0, data.Length);
                }
            }
            catch
            {
                return false;
            }
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)postReq.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        // Only _tokenInfo is replaced here; the expiry time is computed by the
                        // caller, OneDriveLogin.
                        _tokenInfo = ConvertHelper.DeserializeObject<OneDriveTokenJsonDataType>(reader.ReadToEnd());
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                // GetResponse throws WebException for error statuses, so a rejected code lands
                // here and its status and body go to the console. Other exception types, such as a
                // failure while deserializing, are not caught.
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var errorStream = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(errorStream))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 1.4.3 刷新 Token
        /// </summary>
        public static bool RefreshToken()
        {
            // Current Unix time in seconds. It is compared with the stored expiry and reused below
            // as the base for the new expiry.
            long now = (long)(DateTimeOffset.Now - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalSeconds;
            // While the 80% window has not passed, the existing access token is reused without any
            // network call. This is what lets every Graph method call RefreshToken first.
            if (now <= _tokenValidity)
            {
                // Token 未过期，无需刷新
                return true;
            }
            // With no refresh token there is nothing to renew with, and callers treat false as a
            // login failure.
            if (_tokenInfo == null || string.IsNullOrEmpty(_tokenInfo.refresh_token))
            {
                return false;
            }
            // OneDrive 的刷新令牌参数
            var querystring = "client_id=" + _clientId + "&grant_type=refresh_token&refresh_token=" + _tokenInfo.refresh_token;

            // OneDrive 的 Token URL
            string url = HttpClientHelper.CombineUrl(_tokenUrlHost, _tokenUrlPath);

            byte[] data = Encoding.UTF8.GetBytes(querystring);

            HttpWebRequest postReq = (HttpWebRequest)WebRequest.Create(url);
            postReq.Method = "POST";
            postReq.ContentType = "application/x-www-form-urlencoded";
            postReq.ContentLength = data.Length;

            // 发送请求
            try
            {
                using (Stream post = postReq.GetRequestStream())
                {
                    post.Write(data, 0, data.Length);
                }
            }
            catch
            {
                return false;
            }
            // 发送请求
            try
            {

                using (HttpWebResponse response = (HttpWebResponse)postReq.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        OneDriveTokenJsonDataType tokenInfo = ConvertHelper.DeserializeObject<OneDriveTokenJsonDataType>(reader.ReadToEnd());
                        _tokenInfo = tokenInfo;
                        // Expiry is measured from the time taken before the request. For example,
                        // now 2,000,000 with expires_in 3600 gives 2,002,880.
                        _tokenValidity = now + Convert.ToInt64(tokenInfo.expires_in * 0.8);
                        return true;
                    }
                }
            }
            catch (WebException ex)
            {
                // A failure leaves _tokenInfo and _tokenValidity unchanged, so the next call
                // attempts the refresh again.
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var errorStream = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(errorStream))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// 是否认证
        /// </summary>
        /// <returns></returns>
        public static bool IsAuth()
        {
            // Passing true makes GetUserInfo skip RefreshToken, so the held access token is probed
            // as it is. An expired or missing token yields false instead of triggering a refresh.
            if (GetUserInfo(true) != null)
            {
                return true;
            }
            return false;
        }
        public static OneDriveUserInfoType GetUserInfo(bool isGetAuth = false)
        {
            // With isGetAuth false, the token is first renewed when due, and a failed renewal
            // returns null before any request is sent.
            if (!isGetAuth && !RefreshToken())
            {
                return null;
            }

            string url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/");
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    // Only non-200 success codes reach the else branch; error statuses throw and
                    // are handled in the catch.
                    if (response.StatusCode == HttpStatusCode.OK) // 200
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            return ConvertHelper.DeserializeObject<OneDriveUserInfoType>(reader.ReadToEnd());
                        }
                    }
                    else
                    {
                        Console.WriteLine($"Error: {response.StatusCode}");
                        return null;
                    }
                }
            }
            catch (WebException ex)
            {
                // 处理错误响应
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
                // Every failure path returns null, which IsAuth and LoginOneDrive both read as no
                // user.
                return null;
            }
        }
        #region 录像分析相关
        /// <summary>
        /// 1.6.1 获取 item 的 children（存储根目录）
        /// 取得指定item下的子目录
        /// </summary>
        /// <returns></returns>
        public static List<DriveDireInfo> GetFolderInfo(string folderID, out CloudStateType cloudStateType)
        {
            // Returned empty, not null, together with CloudLoginFail when the token cannot be
            // renewed. Failures after the request is sent return null instead.
            List<DriveDireInfo> driveDireList = new List<DriveDireInfo>();
            if (!RefreshToken())
            {
                cloudStateType = CloudStateType.CloudLoginFail;
                return driveDireList;
            }

            string url = "";
            // The match ignores case, so "Root" also takes the drive-root path, while any other
            // value is treated as an item id. The filter keeps only folders in the listing.
            if (string.Compare(folderID, "root", true) == 0)
            {
                url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/" + folderID + "/children?$filter=folder ne null&top=1000");
            }
            else
            {
                url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/items/" + folderID + "/children?$filter=folder ne null&top=1000");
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
                        foreach (OneDriveFolderValue folder in folderInfos.value)
                        {
                            bool hasChildrenFolder = false;
                            // A folder's childCount includes files, so a non-zero count costs one
                            // extra HasChildrenFolder request per folder. A zero count skips that
                            // request and records no subfolders.
                            if (folder.folder.childCount != 0)
                            {
                                hasChildrenFolder = HasChildrenFolder(folder.id);
                            }
                            // The display path comes from FormattedPath. For example, parent
                            // "/drive/root:/word" with name "sub" gives "MyDrive\word\sub" on
                            // Windows.
                            driveDireList.Add(new DriveDireInfo(folder.name, folder.id, hasChildrenFolder, FormattedPath(folder.parentReference.path, folder.name)));
                        }
                        // Later pages come from GetNextLinkFolder, which recurses once per page,
                        // and are appended after this page's folders.
                        if (folderInfos.nextLink != null)
                        {
                            List<DriveDireInfo> subChildrenInfo = GetNextLinkFolder(folderInfos.nextLink);
                            driveDireList.AddRange(subChildrenInfo);
                        }
                        cloudStateType = CloudStateType.CloudLoginSuccess;
                        return driveDireList;
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var data = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(data))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                        }
                    }
                }
                cloudStateType = CloudStateType.CloudLoginFail;
                return null;
            }
            catch (Exception)
            {
                // Any non-web exception, for example from a malformed response, is reported as
                // CloudError rather than as a login failure.
                cloudStateType = CloudStateType.CloudError;
                return null;
            }
        }
        /// <summary>
        /// 1.6.2 递归获取子文件夹
        /// </summary>
        /// <param name="nextLink"></param>
        /// <returns></returns>
        public static List<DriveDireInfo> GetNextLinkFolder(string nextLink)
        {
            // Handles each folder the same way as GetFolderInfo, but requests the full
            // @odata.nextLink URL as it is.
            List<DriveDireInfo> driveDireList = new List<DriveDireInfo>();
            // A failed renewal returns an empty list, so the caller keeps the pages it already
            // has.
            if (!RefreshToken())
            {
                return driveDireList;
            }
            var req = (HttpWebRequest)WebRequest.Create(nextLink);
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
                        foreach (OneDriveFolderValue folder in folderInfos.value)
                        {
                            bool hasChildrenFolder = false;
                            if (folder.folder.childCount != 0)
                            {
                                hasChildrenFolder = HasChildrenFolder(folder.id);
                            }
                            driveDireList.Add(new DriveDireInfo(folder.name, folder.id, hasChildrenFolder, FormattedPath(folder.parentReference.path, folder.name)));
                        }
                        if (folderInfos.nextLink != null)
                        {
                            // The call depth grows by one for each remaining page.
                            List<DriveDireInfo> subChildrenInfo = GetNextLinkFolder(folderInfos.nextLink);
                            driveDireList.AddRange(subChildrenInfo);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var data = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(data))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                        }
                    }
                }
                return null;
            }
            return driveDireList;
        }
        /// <summary>
        /// 1.6.3 取得指定item下的file
        /// </summary>
        /// <param name="folderID"></param>
        public static void GetFileInfo(string folderID)
        {
            // Collects this page's hashed files. The list is delivered once at the end of the
            // page, on a stop, or after a logged HTTP error.
            List<DriveFileInfo> driveFileInfos = new List<DriveFileInfo>();
            // Nothing is delivered when the token cannot be renewed or when a stop was requested
            // before this page was fetched.
            if (!RefreshToken() || IsStopScan)
            {
                return;
            }
            string url = "";
            // Unlike GetFolderInfo, this comparison is case-sensitive, so only "root" maps to the
            // drive root. Pages hold 20 children, with files and folders mixed.
            if (folderID == "root")
            {
                url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/" + folderID + "/children?$top=20");
            }
            else
            {
                url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/items/" + folderID + "/children?$top=20");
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
                        var dataInfos = ConvertHelper.DeserializeObject<OneDriveFileInfoType>(json);
                        foreach (OneDriveFileValueType file in dataInfos.value)
                        {
                            // Subfolders are scanned depth first, before this page's files are
                            // delivered, so a child folder's batches reach the event before its
                            // parent's batch.
                            if (file?.folder != null)
                            {
                                GetFileInfo(file?.id);
                            }
                            else
                            {
                                // RoundtripKind keeps a trailing Z as a UTC DateTime. A missing or
                                // unparsable value falls back to the local current time.
                                if (!DateTime.TryParse(file.lastModifiedDateTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime lastModifiedDateTime))
                                {
                                    lastModifiedDateTime = DateTime.Now;
                                }
                                // Items without a quickXorHash are left out entirely. This
                                // continue also skips the stop check below for that item.
                                if (string.IsNullOrEmpty(file.file?.hashes?.quickXorHash))
                                {
                                    continue;
                                }
                                driveFileInfos.Add(new DriveFileInfo(file.name, Convert.ToUInt64(file.size), lastModifiedDateTime,
                                    file.file.mimeType, file.id, file.file.hashes.quickXorHash, "", file.parentReference.id,
                                    FormattedPath(file.parentReference.path, file.name), file.webUrl));
                            }
                            // Checked after each item so a stop takes effect mid-page. The files
                            // gathered so far are delivered, and the next link is not followed.
                            if (IsStopScan)
                            {
                                OneDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                                return;
                            }
                        }
                        // OnAnalysisFileInfoAction ignores an empty list, so a page holding only
                        // folders or hashless files raises no event.
                        OneDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                        if (dataInfos.nextLink != null)
                        {
                            // The next page is fetched only after this page's files have been
                            // delivered.
                            GetNextLinkFiles(dataInfos.nextLink);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // Only a WebException that carries a response is logged and followed by delivering
                // the partial list. Without a response nothing is delivered, and other exception
                // types are not caught here.
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var data = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(data))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                            OneDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                            return;
                        }
                    }
                }
            }
        }

        // 树状路径转为大白话路径
        public static string FormattedPath(string filePath, string fileName)
        {
            // Only the drive-root prefix is replaced. For example, "/drive/root:/word/subword"
            // with "a.mp4" becomes "MyDrive\word/subword\a.mp4", and the remaining slashes are
            // left as they are; "/drive/root:" with "a.mp4" becomes "MyDrive\a.mp4".
            return Path.Combine(filePath.Replace("/drive/root:/", "MyDrive\\").Replace("/drive/root:", "MyDrive"), fileName);
        }
        /// <summary>
        /// 1.6.4 遍历file——>nextLink
        /// </summary>
        /// <param name="nextLink"></param>
        public static void GetNextLinkFiles(string nextLink)
        {
            // Works like GetFileInfo for one page reached through @odata.nextLink. It calls back
            // into GetFileInfo for subfolders and into itself for the following page, so both deep
            // trees and long listings deepen the stack.
            List<DriveFileInfo> driveFileInfos = new List<DriveFileInfo>();
            if (!RefreshToken() || IsStopScan)
            {
                return;
            }
            var req = (HttpWebRequest)WebRequest.Create(nextLink);
            req.Method = "GET";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        var json = reader.ReadToEnd();
                        var dataInfos = ConvertHelper.DeserializeObject<OneDriveFileInfoType>(json);
                        foreach (OneDriveFileValueType file in dataInfos.value)
                        {
                            if (file?.folder != null)
                            {
                                GetFileInfo(file?.id);
                            }
                            else
                            {
                                if (!DateTime.TryParse(file.lastModifiedDateTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime lastModifiedDateTime))
                                {
                                    lastModifiedDateTime = DateTime.Now;
                                }
                                if (string.IsNullOrEmpty(file.file?.hashes?.quickXorHash))
                                {
                                    continue;
                                }
                                driveFileInfos.Add(new DriveFileInfo(file.name, Convert.ToUInt64(file.size), lastModifiedDateTime,
                                    file.file.mimeType, file.id, file.file.hashes.quickXorHash, "", file.parentReference.id,
                                    FormattedPath(file.parentReference.path, file.name), file.webUrl));
                            }
                            // Same stop rule as in GetFileInfo: the partial batch is delivered,
                            // and the remaining items and pages are dropped.
                            if (IsStopScan)
                            {
                                OneDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                                return;
                            }
                        }
                        OneDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                        if (dataInfos.nextLink != null)
                        {
                            GetNextLinkFiles(dataInfos.nextLink);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var data = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(data))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                            OneDriveWrapper.Instance.OnAnalysisFileInfoAction(driveFileInfos);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取缩略图
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public static string GetThumbnails(string fileID)
        {
            // Returns an empty string, never null, for a failed renewal, an empty thumbnail list,
            // an HTTP error, or a set with no usable size.
            if (!RefreshToken())
            {
                return string.Empty;
            }
            string url = HttpClientHelper.CombineUrl(_cloudUrlHost, "/v1.0/me/drive/items/" + fileID + "/thumbnails");

            // 1. 使用 var 来声明组件
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.Headers.Add("Authorization", "Bearer " + _tokenInfo.access_token);

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    // 2. 解析结果
                    string json = reader.ReadToEnd();
                    var thumbInfo = ConvertHelper.DeserializeObject<OneDriveThumbInfoType>(json);

                    // 3. 检查 value 集合是否存在且非空
                    if (thumbInfo != null && thumbInfo.value != null && thumbInfo.value.Any())
                    {
                        // 4. 获取第一组缩略图，存在null情况
                        var thumbnailSet = thumbInfo.value.FirstOrDefault();
                        // Only the first thumbnail set is used. The list can hold null entries,
                        // hence this check.
                        if (thumbnailSet != null)
                        {
                            return SelectThumbUri(thumbnailSet);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                using (var errorResponse = ex.Response)
                {
                    var resp = (HttpWebResponse)errorResponse;
                    Console.WriteLine($"Error code: {resp.StatusCode}");
                    using (var data = errorResponse.GetResponseStream())
                    {
                        using (var reader = new StreamReader(data))
                        {
                            Console.WriteLine(reader.ReadToEnd());
                        }
                    }
                }
                return "";
            }
            return "";
        }

        /// <summary>
        /// A size counts only if its object exists and its url is non-empty. For example, a set
        /// with an empty large url and a filled medium url returns the medium url.
        /// </summary>
        public static string SelectThumbUri(OneDriveThumbInfo thumbInfo)
        {
            if (thumbInfo == null)
            {
                return "";
            }
            // 优先取 large
            if (thumbInfo.large != null && !string.IsNullOrEmpty(thumbInfo.large.url))
            {
                return thumbInfo.large.url;
            }
            // 其次取 medium
            if (thumbInfo.medium != null && !string.IsNullOrEmpty(thumbInfo.medium.url))
            {
                return thumbInfo.medium.url;
            }
            // 最后取 small
            if (thumbInfo.small != null && !string.IsNullOrEmpty(thumbInfo.small.url))
            {
                return thumbInfo.small.url;
            }
            return "";
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="isForeverDel"></param>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public static bool DeleteFile(bool isForeverDel, string fileID)
        {
            // Returns true only for 204 No Content. With isForeverDel a POST to permanentDelete is
            // sent; otherwise a plain DELETE is sent on the item.
            if (!RefreshToken())
            {
                return false;
            }
            bool result = false;
            // A new HttpClient is created for each call and disposed at the end; it carries the
            // bearer token as a default header.
            using (var httpClient = new System.Net.Http.HttpClient())
            {
                httpClient.DefaultRequestHeaders.Authorization =
                    new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _tokenInfo.access_token);
                string url;
                System.Net.Http.HttpResponseMessage response;
                try
                {
                    if (isForeverDel)
                    {
                        // permanentDelete takes no body, so empty string content is posted.
                        var content = new System.Net.Http.StringContent(string.Empty);
                        url = HttpClientHelper.CombineUrl(_cloudUrlHost, $"/v1.0/me/drive/items/{fileID}/permanentDelete");
                        response = httpClient.PostAsync(url, content).Result;
                    }
                    else
                    {
                        url = HttpClientHelper.CombineUrl(_cloudUrlHost, $"/v1.0/me/drive/items/{fileID}");
                        response = httpClient.DeleteAsync(url).Result;
                    }
                }
                catch (AggregateException ex)
                {
                    // No answer (no network, refused, timed out): nothing was deleted.
                    Console.WriteLine("Error: " + ex.InnerException?.Message);
                    return false;
                }

                // 4) 判断结果: OneDrive 删除成功会返回 204 No Content
                result = response.StatusCode == HttpStatusCode.NoContent;
            }
            // Any other status, such as 404 for an unknown id, gives false, and the response body
            // is never read.
            return result;
        }

        #endregion
    }
}
