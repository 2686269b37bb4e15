// Stand-in for the Dropbox API v2 (api.dropboxapi.com and content.dropboxapi.com /2/...): the drive folder as the app's Dropbox.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudDriveServer
{
    public partial class DriveServer
    {
        private readonly HashSet<string> _sharedLinks = new HashSet<string>();

        /// <summary>
        /// POST /2/users/get_current_account, /2/files/list_folder (+ /continue; cursor and
        /// has_more), /2/files/delete_v2 (to the trash), /2/sharing/create_shared_link_with_settings
        /// and /2/files/get_thumbnail_v2 (arguments in the Dropbox-API-Arg header, JPEG back).
        /// Paths are "" (the root), "/a/b" or "id:...". Errors are 409 with an error_summary.
        /// </summary>
        private Response DropboxApi(Request r)
        {
            if (r.Method != "POST")
            {
                return Response.Text(405, "Only POST is accepted.");
            }
            if (!Authorized(r, Dropbox))
            {
                return Response.Json(401, DropboxError("invalid_access_token", new JObject { [".tag"] = "invalid_access_token" }));
            }
            if (r.Path == "/2/users/get_current_account")
            {
                return Response.Json(200, new
                {
                    account_id = "dbid:" + IdOf(Email),
                    email = Email,
                    name = new { display_name = Email.Split('@')[0] },
                    country = RegionInfo.CurrentRegion.TwoLetterISORegionName,
                    locale = CultureInfo.CurrentCulture.TwoLetterISOLanguageName
                });
            }
            JObject args = r.Path == "/2/files/get_thumbnail_v2" ? ParseJson(r.Header("Dropbox-API-Arg")) : r.Json();
            if (args == null)
            {
                return Response.Text(400, "Error in call to API function \"" + r.Path + "\": could not decode input as JSON");
            }
            if (r.Path == "/2/files/list_folder/continue")
            {
                JObject cursor = ParseJson(FromBase64Url((string)args["cursor"]));
                return cursor == null
                    ? Response.Json(409, DropboxError("reset", new JObject { [".tag"] = "reset" }))
                    : DropboxList(CheckRel((string)cursor["path"]) ?? "", (bool)cursor["recursive"], (int)cursor["limit"], (int)cursor["start"]);
            }
            string path = (string)(args["path"] ?? args["resource"]?["path"]) ?? "";
            string rel = DropboxRel(path);
            if (!Exists(rel))
            {
                return Response.Json(409, DropboxError("path/not_found", new JObject { [".tag"] = "path", ["path"] = new JObject { [".tag"] = "not_found" } }));
            }
            switch (r.Path)
            {
                case "/2/files/list_folder":
                    return IsFolder(rel)
                        ? DropboxList(rel, (bool?)args["recursive"] ?? false, (int?)args["limit"] ?? 2000, 0)
                        : Response.Json(409, DropboxError("path/not_folder", new JObject { [".tag"] = "path", ["path"] = new JObject { [".tag"] = "not_folder" } }));
                case "/2/files/delete_v2":
                    if (rel.Length == 0)
                    {
                        return Response.Json(409, DropboxError("path_lookup/not_found", new JObject { [".tag"] = "path_lookup" }));
                    }
                    JObject metadata = DropboxEntry(rel);
                    Trash(rel);
                    return Response.Json(200, new JObject { ["metadata"] = metadata });
                case "/2/sharing/create_shared_link_with_settings":
                    lock (_lock)
                    {
                        if (!_sharedLinks.Add(rel))
                        {
                            return Response.Json(409, DropboxError("shared_link_already_exists", new JObject { [".tag"] = "shared_link_already_exists" }));
                        }
                    }
                    JObject link = DropboxEntry(rel);
                    link["url"] = BaseUrl + "/content/" + IdOf(rel);
                    return Response.Json(200, link);
                case "/2/files/get_thumbnail_v2":
                    Match box = Regex.Match((string)args["size"] ?? "w64h64", @"^w(\d+)h(\d+)$");
                    byte[] jpeg = IsFolder(rel) || !box.Success ? null : Thumbnail(rel, int.Parse(box.Groups[1].Value), int.Parse(box.Groups[2].Value));
                    if (jpeg == null)
                    {
                        return Response.Json(409, DropboxError("unsupported_extension", new JObject { [".tag"] = "unsupported_extension" }));
                    }
                    Response image = new Response(200, "application/octet-stream", jpeg);
                    image.Headers["Dropbox-API-Result"] = JsonConvert.SerializeObject(DropboxEntry(rel), new JsonSerializerSettings { StringEscapeHandling = StringEscapeHandling.EscapeNonAscii });
                    return image;
            }
            return Response.Text(404, "Unknown API function " + r.Path);
        }

        /// <summary>One page of a folder's entries (every descendant when recursive) from item number start on.</summary>
        private Response DropboxList(string rel, bool recursive, int limit, int start)
        {
            List<string> items = Children(rel, recursive);
            int take = Math.Min(Math.Max(1, Math.Min(limit, 2000)), PageSize);
            JObject next = new JObject { ["path"] = rel, ["recursive"] = recursive, ["limit"] = limit, ["start"] = start + take };
            return Response.Json(200, new JObject
            {
                ["entries"] = new JArray(items.Skip(start).Take(take).Select(DropboxEntry)),
                ["cursor"] = Base64Url(Encoding.UTF8.GetBytes(next.ToString(Formatting.None))),
                ["has_more"] = start + take < items.Count
            });
        }

        private JObject DropboxEntry(string rel)
        {
            JObject entry = new JObject
            {
                [".tag"] = IsFolder(rel) ? "folder" : "file",
                ["name"] = NameOf(rel),
                ["id"] = "id:" + IdOf(rel),
                ["path_lower"] = "/" + rel.ToLowerInvariant(),
                ["path_display"] = "/" + rel
            };
            if (!IsFolder(rel))
            {
                // Here client_modified always equals server_modified, while on Dropbox
                // client_modified is the time the uploading client gave, so the two can differ.
                // File entries here also carry no rev, which Dropbox file metadata always has.
                entry["client_modified"] = IsoTime(Modified(rel));
                entry["server_modified"] = IsoTime(Modified(rel));
                entry["size"] = new FileInfo(FullOf(rel)).Length;
                entry["content_hash"] = DriveHashes.DropboxContentHash(FullOf(rel));
            }
            return entry;
        }

        /// <summary>The item a Dropbox path names: "" is the root, "id:..." an id, "/a/b" a path; null if none.</summary>
        private static string DropboxRel(string path)
        {
            if (path.Length == 0)
            {
                return "";
            }
            return path.StartsWith("id:", StringComparison.Ordinal) ? RelOfId(path.Substring(3))
                : path.StartsWith("/", StringComparison.Ordinal) ? CheckRel(path.Substring(1)) : null;
        }

        private static JObject DropboxError(string summary, JObject error)
        {
            return new JObject { ["error_summary"] = summary + "/", ["error"] = error };
        }
    }
}
