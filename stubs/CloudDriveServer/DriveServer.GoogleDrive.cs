// Stand-in for the Google Drive API v3 (www.googleapis.com/drive/v3/...): the drive folder as the user's My Drive.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CloudDriveServer
{
    public partial class DriveServer
    {
        private const string GoogleFolderType = "application/vnd.google-apps.folder";
        private const string GoogleDocType = "application/vnd.google-apps.document";

        /// <summary>
        /// GET /drive/v3/about (user); GET /drive/v3/files (q of "'ID' in parents", "trashed = ..",
        /// "mimeType = / != '..'" joined by "and"; pageSize, pageToken → nextPageToken); and on
        /// /drive/v3/files/{id}: GET (metadata, or the bytes with alt=media), PATCH
        /// {"trashed": true} (to the trash) and DELETE (for good, 204). Without a parents clause the
        /// list holds every item of the drive. Trashed items leave the folder, so "trashed = true"
        /// matches none.
        /// </summary>
        private Response GoogleDrive(Request r)
        {
            if (!Authorized(r, Google))
            {
                return GoogleError(401, "Request had invalid authentication credentials.");
            }
            if (r.Path == "/drive/v3/about" && r.Method == "GET")
            {
                return Response.Json(200, new { kind = "drive#about", user = new { kind = "drive#user", displayName = Email.Split('@')[0], emailAddress = Email } });
            }
            if (r.Path == "/drive/v3/files" && r.Method == "GET")
            {
                return GoogleList(r);
            }
            if (!r.Path.StartsWith("/drive/v3/files/", System.StringComparison.Ordinal))
            {
                return GoogleError(404, "Not Found");
            }
            string id = r.Path.Substring(16);
            string rel = RelOfId(id);
            if (!Exists(rel))
            {
                return GoogleError(404, "File not found: " + id + ".");
            }
            switch (r.Method)
            {
                case "GET":
                    if (r.Query("alt") != "media")
                    {
                        return Response.Json(200, GoogleFile(rel));
                    }
                    // A .gdoc file's bytes are served here as they are, while Drive answers 403
                    // for a Google Doc, which has to be exported instead.
                    return IsFolder(rel) ? GoogleError(403, "Only files with binary content can be downloaded.")
                        : new Response(200, System.Web.MimeMapping.GetMimeMapping(rel), File.ReadAllBytes(FullOf(rel)));
                case "PATCH":
                    JObject change = r.Json();
                    if (change == null)
                    {
                        return GoogleError(400, "Invalid JSON payload received.");
                    }
                    JObject file = GoogleFile(rel);
                    // Only "trashed": true is acted on. Other fields in the body, such as name,
                    // are ignored here, where Drive would apply them.
                    if ((bool?)change["trashed"] == true && rel.Length > 0)
                    {
                        Trash(rel);
                        file["trashed"] = true;
                    }
                    return Response.Json(200, file);
                case "DELETE":
                    if (rel.Length == 0)
                    {
                        return GoogleError(403, "The user does not have sufficient permissions for this file.");
                    }
                    Remove(rel);
                    return new Response(204);
            }
            return GoogleError(405, "Method not allowed.");
        }

        private Response GoogleList(Request r)
        {
            string parent = null;
            bool trashed = false;
            List<System.Func<string, bool>> tests = new List<System.Func<string, bool>>();
            foreach (string clause in Regex.Split(r.Query("q") ?? "", @"\s+and\s+", RegexOptions.IgnoreCase).Select(c => c.Trim()).Where(c => c.Length > 0))
            {
                Match m;
                if ((m = Regex.Match(clause, @"^'([^']*)'\s+in\s+parents$")).Success)
                {
                    parent = m.Groups[1].Value;
                }
                else if ((m = Regex.Match(clause, @"^trashed\s*=\s*(true|false)$")).Success)
                {
                    trashed = m.Groups[1].Value == "true";
                }
                else if ((m = Regex.Match(clause, @"^mimeType\s*(!?=)\s*'([^']*)'$")).Success)
                {
                    bool equal = m.Groups[1].Value == "=";
                    string type = m.Groups[2].Value;
                    tests.Add(rel => (GoogleMimeType(rel) == type) == equal);
                }
                else
                {
                    // Only these three clause forms are understood. Others that Drive accepts,
                    // such as name contains or clauses joined by or, give 400 here.
                    return GoogleError(400, "Invalid Value");
                }
            }
            string parentRel = parent == null ? "" : RelOfId(parent);
            List<string> items = trashed || !Exists(parentRel) || !IsFolder(parentRel) ? new List<string>()
                : Children(parentRel, parent == null).Where(rel => tests.All(t => t(rel))).ToList();
            int size = int.TryParse(r.Query("pageSize"), out int asked) && asked > 0 ? System.Math.Min(asked, 1000) : 100;
            size = System.Math.Min(size, PageSize);
            int start = PageStart(r.Query("pageToken"));
            JObject page = new JObject
            {
                ["kind"] = "drive#fileList",
                ["incompleteSearch"] = false,
                ["files"] = new JArray(items.Skip(start).Take(size).Select(GoogleFile))
            };
            if (start + size < items.Count)
            {
                page["nextPageToken"] = (start + size).ToString();
            }
            return Response.Json(200, page);
        }

        /// <summary>
        /// A .gdoc file (as Google's desktop client keeps a Google Doc) is served as a Google Doc,
        /// which the API gives no md5Checksum for.
        /// </summary>
        private string GoogleMimeType(string rel)
        {
            return IsFolder(rel) ? GoogleFolderType : rel.EndsWith(".gdoc", System.StringComparison.OrdinalIgnoreCase) ? GoogleDocType : System.Web.MimeMapping.GetMimeMapping(rel);
        }

        private JObject GoogleFile(string rel)
        {
            string id = IdOf(rel);
            JObject file = new JObject
            {
                ["kind"] = "drive#file",
                ["id"] = id,
                ["name"] = rel.Length == 0 ? "My Drive" : NameOf(rel),
                ["mimeType"] = GoogleMimeType(rel),
                ["trashed"] = false,
                ["modifiedTime"] = IsoTime(Modified(rel)),
                ["webViewLink"] = BaseUrl + "/content/" + id
            };
            if (rel.Length > 0)
            {
                file["parents"] = new JArray(IdOf(ParentOf(rel)));
            }
            if (!IsFolder(rel))
            {
                file["size"] = new FileInfo(FullOf(rel)).Length.ToString();
                if ((string)file["mimeType"] != GoogleDocType)
                {
                    file["md5Checksum"] = DriveHashes.Md5(FullOf(rel));
                }
                file["fileExtension"] = Path.GetExtension(rel).TrimStart('.');
                if (ImageSize(rel) != null)
                {
                    file["thumbnailLink"] = BaseUrl + "/thumbnails/" + id + "?size=220";
                }
            }
            return file;
        }

        private static Response GoogleError(int status, string message)
        {
            return Response.Json(status, new { error = new { code = status, message } });
        }
    }
}
