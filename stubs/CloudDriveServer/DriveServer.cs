// Stand-in for the OneDrive (Microsoft Graph and its login), Dropbox and Google Drive web services: serves a local folder as the drive on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudDriveServer
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 that serves one local folder as the drive of the three cloud
    /// APIs, as far as the program calls them: sign-in (the authorize page redirects straight back
    /// with a code, as if the user consented; token and refresh), account, folder listing with
    /// paging, file hashes, thumbnails, trash and delete. All three APIs share one port and one
    /// folder; point every base-URL setting at <see cref="BaseUrl"/>. Trashed items are moved to
    /// <see cref="TrashFolder"/> under their drive path.
    /// </summary>
    public partial class DriveServer : IDisposable
    {
        private const string OneDrive = "onedrive";
        private const string Dropbox = "dropbox";
        private const string Google = "google";
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly object _lock = new object();
        private readonly Dictionary<string, Grant> _codes = new Dictionary<string, Grant>();
        private readonly Dictionary<string, Grant> _refreshTokens = new Dictionary<string, Grant>();
        private readonly Dictionary<string, Grant> _accessTokens = new Dictionary<string, Grant>();
        private TcpListener _listener;

        /// <param name="driveFolder">The folder served as the drive's root.</param>
        /// <param name="trashFolder">Where trashed items go; by default a sibling "&lt;folder&gt;.trash".</param>
        public DriveServer(string driveFolder, string trashFolder = null)
        {
            DriveFolder = Path.GetFullPath(driveFolder).TrimEnd(Path.DirectorySeparatorChar);
            TrashFolder = trashFolder ?? DriveFolder + ".trash";
        }

        public string DriveFolder { get; }

        public string TrashFolder { get; }

        /// <summary>"http://127.0.0.1:PORT" once started.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>Most items one page holds, whatever the caller asks for (Graph's default is 200).</summary>
        public int PageSize { get; set; } = 200;

        /// <summary>Lifetime in seconds of the access tokens issued from now on.</summary>
        public int ExpiresIn { get; set; } = 3600;

        /// <summary>The account's address, reported by each API's account call.</summary>
        public string Email { get; set; } = Environment.UserName + "@localhost";

        /// <summary>
        /// Starts listening on 127.0.0.1 and returns the port (0 picks a free one).
        /// </summary>
        public int Start(int port = 0)
        {
            lock (_lock)
            {
                if (_listener != null)
                {
                    throw new InvalidOperationException("The server is already running.");
                }
                TcpListener listener = new TcpListener(IPAddress.Loopback, port);
                // The server closes each connection, so its port is left in TIME_WAIT; this lets a
                // new server take the same port at once.
                listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Start();
                _listener = listener;
                port = ((IPEndPoint)listener.LocalEndpoint).Port;
                BaseUrl = "http://127.0.0.1:" + port;
                new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "DriveServer" }.Start();
                return port;
            }
        }

        /// <summary>Stops listening; callers then get a refused connection. Safe to call twice.</summary>
        public void Stop()
        {
            lock (_lock)
            {
                _listener?.Stop();
                _listener = null;
            }
        }

        /// <summary>Invalidates every access and refresh token issued so far, as a revoked sign-in does.</summary>
        public void RevokeTokens()
        {
            lock (_lock)
            {
                _accessTokens.Clear();
                _refreshTokens.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        #region HTTP

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    Request request = Request.Read(stream);
                    if (request == null)
                    {
                        return;
                    }
                    Response response;
                    try
                    {
                        response = Route(request);
                    }
                    catch (Exception ex)
                    {
                        response = Response.Text(500, ex.Message);
                    }
                    response.Write(stream);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("DriveServer: " + ex.Message);
            }
        }

        private Response Route(Request r)
        {
            string p = r.Path;
            switch (p)
            {
                case "/common/oauth2/v2.0/authorize": return Authorize(r, OneDrive);
                case "/oauth2/authorize": return Authorize(r, Dropbox);
                case "/o/oauth2/v2/auth": return Authorize(r, Google);
                case "/common/oauth2/v2.0/token": return Token(r, OneDrive);
                case "/oauth2/token": return Token(r, Dropbox);
                case "/token": return Token(r, Google);
            }
            if (p.StartsWith("/content/", StringComparison.Ordinal))
            {
                // The page a webUrl / webViewLink / shared link opens: the file itself.
                string rel = RelOfId(p.Substring(9));
                return rel != null && File.Exists(FullOf(rel))
                    ? new Response(200, System.Web.MimeMapping.GetMimeMapping(rel), File.ReadAllBytes(FullOf(rel)))
                    : Response.Text(404, "Not found.");
            }
            if (p.StartsWith("/thumbnails/", StringComparison.Ordinal))
            {
                string rel = RelOfId(p.Substring(12));
                int.TryParse(r.Query("size"), out int size);
                byte[] jpeg = rel == null ? null : Thumbnail(rel, size > 0 ? size : 176, size > 0 ? size : 176);
                return jpeg != null ? new Response(200, "image/jpeg", jpeg) : Response.Text(404, "No thumbnail.");
            }
            if (p.StartsWith("/v1.0/", StringComparison.Ordinal))
            {
                return Graph(r);
            }
            if (p.StartsWith("/2/", StringComparison.Ordinal))
            {
                return DropboxApi(r);
            }
            if (p.StartsWith("/drive/v3/", StringComparison.Ordinal))
            {
                return GoogleDrive(r);
            }
            return Response.Text(404, "Unknown endpoint " + p);
        }

        /// <summary>One parsed HTTP request.</summary>
        private class Request
        {
            public string Method;
            public string Path;
            public Dictionary<string, string> QueryValues;
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public byte[] Body;

            public string Query(string key)
            {
                QueryValues.TryGetValue(key, out string value);
                return value;
            }

            public string Header(string key)
            {
                Headers.TryGetValue(key, out string value);
                return value;
            }

            public static Request Read(NetworkStream stream)
            {
                List<byte> head = new List<byte>();
                byte[] buffer = new byte[8192];
                int end;
                int read;
                while ((end = IndexOfBlankLine(head)) < 0)
                {
                    if ((read = stream.Read(buffer, 0, buffer.Length)) <= 0 || head.Count > 65536)
                    {
                        return null;
                    }
                    head.AddRange(buffer.Take(read));
                }
                string[] lines = Latin1.GetString(head.ToArray(), 0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
                string[] first = lines[0].Split(' ');
                if (first.Length < 3)
                {
                    return null;
                }
                Request r = new Request { Method = first[0] };
                foreach (string line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                    {
                        r.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                }
                string target = first[1];
                int q = target.IndexOf('?');
                r.Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
                r.QueryValues = ParseForm(q < 0 ? "" : target.Substring(q + 1));

                int.TryParse(r.Header("Content-Length"), out int length);
                List<byte> body = head.Skip(end + 4).ToList();
                if (body.Count < length && string.Equals(r.Header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] goOn = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    stream.Write(goOn, 0, goOn.Length);
                }
                while (body.Count < length && (read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    body.AddRange(buffer.Take(read));
                }
                r.Body = body.Take(length).ToArray();
                return r;
            }

            public Dictionary<string, string> Form()
            {
                return ParseForm(Encoding.UTF8.GetString(Body));
            }

            public JObject Json()
            {
                return ParseJson(Encoding.UTF8.GetString(Body));
            }

            private static int IndexOfBlankLine(List<byte> bytes)
            {
                for (int i = 0; i + 3 < bytes.Count; i++)
                {
                    if (bytes[i] == '\r' && bytes[i + 1] == '\n' && bytes[i + 2] == '\r' && bytes[i + 3] == '\n')
                    {
                        return i;
                    }
                }
                return -1;
            }

            private static Dictionary<string, string> ParseForm(string text)
            {
                Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
                foreach (string pair in text.Split('&').Where(s => s.Length > 0))
                {
                    int eq = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                    values[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
                return values;
            }
        }

        /// <summary>One HTTP response; the connection is closed after it.</summary>
        private class Response
        {
            public int Status;
            public string ContentType;
            public byte[] Body;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();

            public Response(int status, string contentType = null, byte[] body = null)
            {
                Status = status;
                ContentType = contentType;
                Body = body ?? new byte[0];
            }

            public static Response Json(int status, object value)
            {
                return new Response(status, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
            }

            public static Response Text(int status, string text)
            {
                return new Response(status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
            }

            public void Write(NetworkStream stream)
            {
                StringBuilder head = new StringBuilder();
                head.Append("HTTP/1.1 ").Append(Status).Append(' ').Append(System.Web.HttpWorkerRequest.GetStatusDescription(Status)).Append("\r\n");
                if (ContentType != null)
                {
                    head.Append("Content-Type: ").Append(ContentType).Append("\r\n");
                }
                foreach (KeyValuePair<string, string> header in Headers)
                {
                    head.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
                }
                head.Append("Content-Length: ").Append(Body.Length).Append("\r\nConnection: close\r\n\r\n");
                byte[] bytes = Latin1.GetBytes(head.ToString());
                stream.Write(bytes, 0, bytes.Length);
                stream.Write(Body, 0, Body.Length);
                stream.Flush();
            }
        }

        #endregion

        #region Sign-in

        /// <summary>What a code or token was issued for.</summary>
        private class Grant
        {
            public string Provider;
            public string ClientId;
            public string RedirectUri;
            public string Scope;
            public DateTime Expires;

            public Grant Until(DateTime expires)
            {
                Grant copy = (Grant)MemberwiseClone();
                copy.Expires = expires;
                return copy;
            }
        }

        /// <summary>
        /// The consent page: the user is taken to have agreed, and the browser is sent back to
        /// redirect_uri with a one-time code and the caller's state.
        /// </summary>
        private Response Authorize(Request r, string provider)
        {
            string redirect = r.Query("redirect_uri");
            string clientId = r.Query("client_id");
            if (r.Method != "GET" || r.Query("response_type") != "code" || string.IsNullOrEmpty(clientId)
                || !Uri.TryCreate(redirect, UriKind.Absolute, out Uri _))
            {
                return Response.Text(400, "The sign-in request needs client_id, redirect_uri and response_type=code.");
            }
            string code = NewToken();
            lock (_lock)
            {
                _codes[code] = new Grant { Provider = provider, ClientId = clientId, RedirectUri = redirect, Scope = r.Query("scope") ?? "", Expires = DateTime.UtcNow.AddMinutes(10) };
            }
            string state = r.Query("state");
            Response response = Response.Text(302, "Signed in; returning to the application.");
            response.Headers["Location"] = redirect + (redirect.Contains("?") ? "&" : "?") + "code=" + code
                + (state == null ? "" : "&state=" + Uri.EscapeDataString(state));
            return response;
        }

        /// <summary>
        /// Exchanges a code (once, for the same client and redirect_uri) or a refresh token for an
        /// access token. Only Microsoft hands out a new refresh token on refresh; Dropbox and Google
        /// keep the first one.
        /// </summary>
        private Response Token(Request r, string provider)
        {
            if (r.Method != "POST")
            {
                return Response.Text(405, "Only POST is accepted.");
            }
            Dictionary<string, string> form = r.Form();
            form.TryGetValue("grant_type", out string grantType);
            form.TryGetValue("client_id", out string clientId);
            Grant grant = null;
            lock (_lock)
            {
                if (grantType == "authorization_code" && form.TryGetValue("code", out string code) && _codes.TryGetValue(code, out Grant issued))
                {
                    _codes.Remove(code);
                    form.TryGetValue("redirect_uri", out string redirect);
                    if (issued.Provider == provider && issued.ClientId == clientId && issued.RedirectUri == redirect && issued.Expires > DateTime.UtcNow)
                    {
                        grant = issued;
                    }
                }
                else if (grantType == "refresh_token" && form.TryGetValue("refresh_token", out string refresh)
                    && _refreshTokens.TryGetValue(refresh, out Grant held) && held.Provider == provider && held.ClientId == clientId)
                {
                    grant = held;
                }
            }
            if (grant == null)
            {
                return Response.Json(400, new { error = "invalid_grant", error_description = "The code or refresh token is not valid for this client." });
            }
            string access = NewToken();
            JObject answer = new JObject
            {
                ["token_type"] = provider == OneDrive ? "Bearer" : "bearer",
                ["scope"] = grant.Scope,
                ["expires_in"] = ExpiresIn,
                ["access_token"] = access
            };
            lock (_lock)
            {
                _accessTokens[access] = grant.Until(DateTime.UtcNow.AddSeconds(ExpiresIn));
                if (grantType == "authorization_code" || provider == OneDrive)
                {
                    string refresh = NewToken();
                    _refreshTokens[refresh] = grant;
                    answer["refresh_token"] = refresh;
                }
            }
            if (provider == OneDrive)
            {
                answer["ext_expires_in"] = ExpiresIn;
            }
            return Response.Json(200, answer);
        }

        /// <summary>True when the request carries a live access token issued for this provider.</summary>
        private bool Authorized(Request r, string provider)
        {
            string header = r.Header("Authorization") ?? "";
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            lock (_lock)
            {
                return _accessTokens.TryGetValue(header.Substring(7).Trim(), out Grant grant)
                    && grant.Provider == provider && grant.Expires > DateTime.UtcNow;
            }
        }

        private static string NewToken()
        {
            byte[] bytes = new byte[24];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return Base64Url(bytes);
        }

        #endregion

        #region The drive folder

        // Items are named by their path under the drive folder with '/' separators ("" is the
        // root); ids are that path in URL-safe base64, and the root's id is "root".

        private static string Base64Url(byte[] bytes)
        {
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        private static string IdOf(string rel)
        {
            return rel.Length == 0 ? "root" : Base64Url(Encoding.UTF8.GetBytes(rel));
        }

        /// <summary>The item path an id names, or null when it names none inside the drive.</summary>
        private static string RelOfId(string id)
        {
            return id == "root" ? "" : CheckRel(FromBase64Url(id) ?? "");
        }

        private static string FromBase64Url(string text)
        {
            try
            {
                string b64 = (text ?? "").Replace('-', '+').Replace('_', '/');
                return Encoding.UTF8.GetString(Convert.FromBase64String(b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '=')));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        /// <summary>The text as a JSON object, or null when it is not one.</summary>
        private static JObject ParseJson(string text)
        {
            try
            {
                return text == null ? null : JObject.Parse(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>The path itself, or null when it is empty or could leave the drive folder.</summary>
        private static string CheckRel(string rel)
        {
            return rel.Length > 0 && rel.Split('/').All(s => s.Length > 0 && s != "." && s != ".." && s.IndexOf('\\') < 0) ? rel : null;
        }

        private static string ParentOf(string rel)
        {
            int slash = rel.LastIndexOf('/');
            return slash < 0 ? "" : rel.Substring(0, slash);
        }

        private static string NameOf(string rel)
        {
            return rel.Substring(rel.LastIndexOf('/') + 1);
        }

        private string FullOf(string rel)
        {
            return rel.Length == 0 ? DriveFolder : Path.Combine(DriveFolder, rel.Replace('/', Path.DirectorySeparatorChar));
        }

        private bool Exists(string rel)
        {
            return rel != null && (File.Exists(FullOf(rel)) || Directory.Exists(FullOf(rel)));
        }

        private bool IsFolder(string rel)
        {
            return Directory.Exists(FullOf(rel));
        }

        /// <summary>The items in a folder in a fixed order (so pages line up), each folder followed by its own items when recursive.</summary>
        private List<string> Children(string rel, bool recursive)
        {
            List<string> items = new List<string>();
            foreach (string entry in Directory.GetFileSystemEntries(FullOf(rel)).OrderBy(e => e, StringComparer.Ordinal))
            {
                string child = (rel.Length == 0 ? "" : rel + "/") + Path.GetFileName(entry);
                items.Add(child);
                if (recursive && Directory.Exists(entry))
                {
                    items.AddRange(Children(child, true));
                }
            }
            return items;
        }

        private static int PageStart(string token)
        {
            return int.TryParse(token, out int start) && start > 0 ? start : 0;
        }

        private DateTime Modified(string rel)
        {
            return IsFolder(rel) ? Directory.GetLastWriteTimeUtc(FullOf(rel)) : File.GetLastWriteTimeUtc(FullOf(rel));
        }

        private static string IsoTime(DateTime utc)
        {
            return utc.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>Moves an item to the trash folder under the same path (a name already there gets a suffix).</summary>
        private void Trash(string rel)
        {
            string target = Path.Combine(TrashFolder, rel.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            if (File.Exists(target) || Directory.Exists(target))
            {
                target += "." + DateTime.UtcNow.Ticks;
            }
            if (IsFolder(rel))
            {
                Directory.Move(FullOf(rel), target);
            }
            else
            {
                File.Move(FullOf(rel), target);
            }
        }

        private void Remove(string rel)
        {
            if (IsFolder(rel))
            {
                Directory.Delete(FullOf(rel), true);
            }
            else
            {
                File.Delete(FullOf(rel));
            }
        }

        /// <summary>Width and height of an image file, or null for anything that is no image.</summary>
        private Size? ImageSize(string rel)
        {
            try
            {
                using (Image image = Image.FromFile(FullOf(rel)))
                {
                    return image.Size;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Fits a size into a box, keeping its shape and never enlarging.</summary>
        private static Size Fit(Size size, int width, int height)
        {
            double scale = Math.Min(1.0, Math.Min(width / (double)size.Width, height / (double)size.Height));
            return new Size(Math.Max(1, (int)Math.Round(size.Width * scale)), Math.Max(1, (int)Math.Round(size.Height * scale)));
        }

        /// <summary>A JPEG of the image scaled into width x height, or null for anything that is no image.</summary>
        private byte[] Thumbnail(string rel, int width, int height)
        {
            try
            {
                using (Image image = Image.FromFile(FullOf(rel)))
                using (Bitmap small = new Bitmap(image, Fit(image.Size, width, height)))
                using (MemoryStream jpeg = new MemoryStream())
                {
                    small.Save(jpeg, ImageFormat.Jpeg);
                    return jpeg.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
    }
}
