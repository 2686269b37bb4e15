// Stand-in for the outside library CYSAREX.Common: a small loopback HTTP listener that catches the OAuth sign-in redirect.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CYSAREX.Common.Helper
{
    /// <summary>
    /// Listens on the host and port of a prefix such as "http://127.0.0.1:PORT/auth/" and waits
    /// for the browser to be redirected there with "?code=...&amp;state=...". When the state
    /// matches the one given to Start, the code is kept in AuthCode. Built on TcpListener, so no
    /// URL reservation or admin right is needed.
    /// </summary>
    public class HttpSimpleServer
    {
        private const int MaxHeadBytes = 16 * 1024;
        private readonly object _lock = new object();
        private TcpListener _listener;
        private string _path = "";
        private string _state = "";
        private string _authCode;

        /// <summary>
        /// The authorization code from the first redirect whose state matched, or null.
        /// Safe to poll from another thread.
        /// </summary>
        public string AuthCode
        {
            get { return Volatile.Read(ref _authCode); }
        }

        /// <summary>
        /// Starts listening on the prefix. Returns the port listened on, or -1 when the prefix is
        /// not a usable http address, the port cannot be bound, or the server is already running.
        /// </summary>
        public int Start(string urlPrefix, string state)
        {
            lock (_lock)
            {
                if (_listener != null)
                {
                    return -1;
                }
                Uri uri;
                if (string.IsNullOrWhiteSpace(urlPrefix)
                    || !Uri.TryCreate(urlPrefix, UriKind.Absolute, out uri)
                    || uri.Scheme != Uri.UriSchemeHttp)
                {
                    return -1;
                }
                IPAddress address;
                if (string.Equals(uri.DnsSafeHost, "localhost", StringComparison.OrdinalIgnoreCase))
                {
                    address = IPAddress.Loopback;
                }
                else if (!IPAddress.TryParse(uri.DnsSafeHost, out address))
                {
                    return -1;
                }
                TcpListener listener = new TcpListener(address, uri.Port);
                try
                {
                    listener.Start();
                }
                catch (SocketException)
                {
                    return -1;
                }
                _path = Uri.UnescapeDataString(uri.AbsolutePath).TrimEnd('/');
                _state = state ?? "";
                Volatile.Write(ref _authCode, null);
                _listener = listener;
                Thread thread = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "HttpSimpleServer" };
                thread.Start();
                return ((IPEndPoint)listener.LocalEndpoint).Port;
            }
        }

        /// <summary>
        /// Stops listening. Safe to call more than once and when Start failed.
        /// </summary>
        public void Stop()
        {
            lock (_lock)
            {
                if (_listener == null)
                {
                    return;
                }
                try
                {
                    _listener.Stop();
                }
                catch (SocketException)
                {
                }
                _listener = null;
            }
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                // Each connection is served on its own so an idle browser connection cannot hold
                // up the redirect.
                ThreadPool.QueueUserWorkItem(_ => HandleClient(client));
            }
        }

        private void HandleClient(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 10000;
                    client.SendTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    string head = ReadHead(stream);
                    if (head == null)
                    {
                        return;
                    }
                    int lineEnd = head.IndexOf("\r\n", StringComparison.Ordinal);
                    string[] requestLine = (lineEnd >= 0 ? head.Substring(0, lineEnd) : head).Split(' ');
                    if (requestLine.Length < 3)
                    {
                        WriteResponse(stream, 400, "Bad Request", "Bad request.");
                        return;
                    }
                    if (requestLine[0] != "GET")
                    {
                        WriteResponse(stream, 405, "Method Not Allowed", "Only GET is accepted here.");
                        return;
                    }
                    string target = requestLine[1];
                    Uri absolute;
                    if (!target.StartsWith("/", StringComparison.Ordinal) && Uri.TryCreate(target, UriKind.Absolute, out absolute))
                    {
                        target = absolute.PathAndQuery;
                    }
                    int q = target.IndexOf('?');
                    string path = q >= 0 ? target.Substring(0, q) : target;
                    string query = q >= 0 ? target.Substring(q + 1) : "";
                    if (Uri.UnescapeDataString(path).TrimEnd('/') != _path)
                    {
                        WriteResponse(stream, 404, "Not Found", "Not found.");
                        return;
                    }
                    Dictionary<string, string> values = ParseQuery(query);
                    string state;
                    values.TryGetValue("state", out state);
                    if (_state.Length > 0 && state != _state)
                    {
                        WriteResponse(stream, 400, "Bad Request", "The sign-in reply does not belong to this request.");
                        return;
                    }
                    string error;
                    if (values.TryGetValue("error", out error) && !string.IsNullOrEmpty(error))
                    {
                        string description;
                        values.TryGetValue("error_description", out description);
                        WriteResponse(stream, 200, "OK", "Sign-in was not completed: " + error
                            + (string.IsNullOrEmpty(description) ? "" : " (" + description + ")") + ". You may close this page.");
                        return;
                    }
                    string code;
                    if (!values.TryGetValue("code", out code) || string.IsNullOrWhiteSpace(code))
                    {
                        WriteResponse(stream, 400, "Bad Request", "The sign-in reply has no code.");
                        return;
                    }
                    Interlocked.CompareExchange(ref _authCode, code, null);
                    WriteResponse(stream, 200, "OK", "Sign-in complete. You may close this page and return to the application.");
                }
            }
            catch (Exception ex)
            {
                // A broken or timed-out browser connection only loses that one request.
                Console.WriteLine("HttpSimpleServer: " + ex.Message);
            }
        }

        private static string ReadHead(NetworkStream stream)
        {
            byte[] buffer = new byte[4096];
            StringBuilder sb = new StringBuilder();
            int total = 0;
            while (total < MaxHeadBytes)
            {
                int read = stream.Read(buffer, 0, buffer.Length);
                if (read <= 0)
                {
                    break;
                }
                total += read;
                sb.Append(Encoding.ASCII.GetString(buffer, 0, read));
                if (sb.ToString().Contains("\r\n\r\n"))
                {
                    break;
                }
            }
            return sb.Length == 0 ? null : sb.ToString();
        }

        private static Dictionary<string, string> ParseQuery(string query)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (string pair in query.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq >= 0 ? pair.Substring(0, eq) : pair);
                string value = eq >= 0 ? WebUtility.UrlDecode(pair.Substring(eq + 1)) : "";
                if (!values.ContainsKey(key))
                {
                    values[key] = value;
                }
            }
            return values;
        }

        private static void WriteResponse(NetworkStream stream, int status, string reason, string message)
        {
            string html = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>Sign-in</title></head><body><p>"
                + WebUtility.HtmlEncode(message) + "</p></body></html>";
            byte[] body = Encoding.UTF8.GetBytes(html);
            string header = "HTTP/1.1 " + status + " " + reason + "\r\n"
                + "Content-Type: text/html; charset=utf-8\r\n"
                + "Content-Length: " + body.Length + "\r\n"
                + "Cache-Control: no-store\r\n"
                + "Connection: close\r\n\r\n";
            byte[] head = Encoding.ASCII.GetBytes(header);
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
