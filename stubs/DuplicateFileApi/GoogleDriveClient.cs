// Stand-in for the outside Google Drive client (DuplicateFileApi.Client): sign-in in the browser and the Google Drive API v3 calls the program makes, over HTTP at the GoogleAuthUrl / GoogleTokenUrl / GoogleDriveApiUrl settings.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CYSAREX.Common.Helper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TS.GoogleDrive.Model;

namespace DuplicateFileApi.Client
{
    /// <summary>
    /// One signed-in Google account. Sign-in is OAuth with a code: the browser shows Google's
    /// consent page, which sends it back to a listener on 127.0.0.1 with the code; the code buys an
    /// access and a refresh token, kept in memory. Every call renews an expired access token first.
    /// Failures (no sign-in, a refused token, no connection) come back as false or null, never thrown.
    /// </summary>
    public class GoogleDriveClient
    {
        public const string FolderMimeType = "application/vnd.google-apps.folder";
        private const string ClientId = "YOUR_CLIENT_ID";
        private const string ClientSecret = "YOUR_CLIENT_SECRET";
        private const string Scope = "https://www.googleapis.com/auth/drive";
        private const string FileFields = "id,name,mimeType,parents,size,md5Checksum,modifiedTime,webViewLink,fileExtension";
        private static readonly string AuthUrl = Host("GoogleAuthUrl", "https://accounts.google.com") + "/o/oauth2/v2/auth";
        private static readonly string TokenUrl = Host("GoogleTokenUrl", "https://oauth2.googleapis.com") + "/token";
        private static readonly string ApiUrl = Host("GoogleDriveApiUrl", "https://www.googleapis.com") + "/drive/v3";

        private readonly object _lock = new object();
        private string _accessToken;
        private string _refreshToken;
        private DateTime _renewAt;

        /// <summary>The signed-in account's address.</summary>
        public string UserEmail { get; private set; }

        /// <summary>How long the sign-in waits for the browser to come back.</summary>
        public TimeSpan SignInTimeout { get; set; } = TimeSpan.FromSeconds(180);

        /// <summary>
        /// Opens the consent page and waits (blocking) for the redirect; true once a token and the
        /// account's address are had.
        /// </summary>
        public bool SignIn()
        {
            string state = Guid.NewGuid().ToString("N");
            string redirectUri = "http://127.0.0.1:" + FreePort() + "/auth";
            HttpSimpleServer server = new HttpSimpleServer();
            if (server.Start(redirectUri + "/", state) <= 0)
            {
                return false;
            }
            try
            {
                WebSiteHelper.OpenWebSite(AuthUrl + "?client_id=" + Uri.EscapeDataString(ClientId) + "&response_type=code&access_type=offline"
                    + "&redirect_uri=" + Uri.EscapeDataString(redirectUri) + "&scope=" + Uri.EscapeDataString(Scope) + "&state=" + state);
                DateTime until = DateTime.UtcNow + SignInTimeout;
                while (string.IsNullOrEmpty(server.AuthCode) && DateTime.UtcNow < until)
                {
                    Thread.Sleep(300);
                }
                string code = server.AuthCode;
                return !string.IsNullOrEmpty(code)
                    && RequestToken("grant_type=authorization_code&code=" + Uri.EscapeDataString(code) + "&redirect_uri=" + Uri.EscapeDataString(redirectUri))
                    && IsAuth();
            }
            finally
            {
                server.Stop();
            }
        }

        /// <summary>True when the account answers with the token held (renewed first when due).</summary>
        public bool IsAuth()
        {
            JObject about = Send("GET", "/about?fields=user", null);
            UserEmail = (string)about?["user"]?["emailAddress"] ?? UserEmail;
            return about != null;
        }

        /// <summary>Every folder of the drive (not in the trash), or null when the listing fails.</summary>
        public List<GoogleDriveFile> GetFolders()
        {
            List<GoogleDriveFile> folders = new List<GoogleDriveFile>();
            return List("mimeType = '" + FolderMimeType + "' and trashed = false", folders.AddRange) ? folders : null;
        }

        /// <summary>
        /// The files and folders right inside a folder ("root": the top of the drive), one call of
        /// onPage per page the API returns; false when a page fails.
        /// </summary>
        public bool GetChildren(string folderId, Action<List<GoogleDriveFile>> onPage)
        {
            return List("'" + folderId.Replace("\\", "\\\\").Replace("'", "\\'") + "' in parents and trashed = false", onPage);
        }

        /// <summary>Moves a file to the drive's trash.</summary>
        public bool TrashFile(string fileId)
        {
            return Send("PATCH", "/files/" + Uri.EscapeDataString(fileId), "{\"trashed\":true}") != null;
        }

        /// <summary>Deletes a file for good.</summary>
        public bool DeleteFile(string fileId)
        {
            return Send("DELETE", "/files/" + Uri.EscapeDataString(fileId), null) != null;
        }

        private bool List(string query, Action<List<GoogleDriveFile>> onPage)
        {
            string pageToken = null;
            do
            {
                JObject page = Send("GET", "/files?q=" + Uri.EscapeDataString(query) + "&pageSize=1000&fields="
                    + Uri.EscapeDataString("nextPageToken,files(" + FileFields + ")")
                    + (pageToken == null ? "" : "&pageToken=" + Uri.EscapeDataString(pageToken)), null);
                if (page == null)
                {
                    return false;
                }
                onPage(page["files"]?.ToObject<List<GoogleDriveFile>>() ?? new List<GoogleDriveFile>());
                pageToken = (string)page["nextPageToken"];
            }
            while (!string.IsNullOrEmpty(pageToken));
            return true;
        }

        /// <summary>
        /// One API call with the access token; the answer's JSON (an empty object for an empty
        /// answer), or null when there is no token or the call fails.
        /// </summary>
        private JObject Send(string method, string pathAndQuery, string json)
        {
            string token = Token();
            if (token == null)
            {
                return null;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ApiUrl + pathAndQuery);
            request.Method = method;
            request.Headers.Add("Authorization", "Bearer " + token);
            if (json != null)
            {
                request.ContentType = "application/json";
            }
            else if (method == "DELETE")
            {
                // Without a length Mono at times fails writing the headers of a DELETE.
                request.ContentLength = 0;
            }
            return Read(request, json);
        }

        /// <summary>The access token, renewed with the refresh token when due; null when not signed in.</summary>
        private string Token()
        {
            lock (_lock)
            {
                if (_accessToken != null && DateTime.UtcNow >= _renewAt && _refreshToken != null)
                {
                    RequestToken("grant_type=refresh_token&refresh_token=" + Uri.EscapeDataString(_refreshToken));
                }
                return _accessToken;
            }
        }

        /// <summary>
        /// Buys a token. A refresh answer carries no new refresh token, so the first one is kept.
        /// The token is renewed after 80 % of its lifetime.
        /// </summary>
        private bool RequestToken(string grant)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(TokenUrl);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            JObject answer = Read(request, "client_id=" + Uri.EscapeDataString(ClientId) + "&client_secret=" + Uri.EscapeDataString(ClientSecret) + "&" + grant);
            string access = (string)answer?["access_token"];
            lock (_lock)
            {
                if (access == null)
                {
                    _accessToken = null;
                    return false;
                }
                _accessToken = access;
                _refreshToken = (string)answer["refresh_token"] ?? _refreshToken;
                _renewAt = DateTime.UtcNow.AddSeconds(((int?)answer["expires_in"] ?? 3600) * 0.8);
                return true;
            }
        }

        private static JObject Read(HttpWebRequest request, string body)
        {
            try
            {
                if (body != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    request.ContentLength = bytes.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    string text = reader.ReadToEnd();
                    return text.Trim().Length == 0 ? new JObject() : JObject.Parse(text);
                }
            }
            catch (WebException ex)
            {
                // An HTTP error (401 for a refused token, 404 for a file gone) or no connection.
                ex.Response?.Close();
                Console.WriteLine("Google Drive: " + request.Method + " " + request.RequestUri.AbsolutePath + ": " + ex.Message);
                return null;
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException)
            {
                Console.WriteLine("Google Drive: " + ex.Message);
                return null;
            }
        }

        private static string Host(string key, string real)
        {
            return (ConfigurationManager.AppSettings[key] ?? real).TrimEnd('/');
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
