// Stand-in for the Microsoft Graph OneDrive API (graph.microsoft.com/v1.0/me/...): the drive folder as the signed-in user's drive.
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudDriveServer
{
    public partial class DriveServer
    {
        private const string GraphDrive = "/v1.0/me/drive/";

        /// <summary>
        /// GET /v1.0/me; and on /v1.0/me/drive/root or /v1.0/me/drive/items/{id}: GET (item),
        /// GET /children ($filter folder/file ne null, $top, $skiptoken; an absolute
        /// @odata.nextLink while more remain), GET /thumbnails, DELETE (to the recycle bin) and
        /// POST /permanentDelete (both 204).
        /// </summary>
        private Response Graph(Request r)
        {
            if (!Authorized(r, OneDrive))
            {
                return GraphError(401, "InvalidAuthenticationToken", "Access token is empty, invalid or expired.");
            }
            string path = r.Path.TrimEnd('/');
            if (path == "/v1.0/me" && r.Method == "GET")
            {
                return Response.Json(200, new { id = IdOf(Email), displayName = Email.Split('@')[0], mail = Email, userPrincipalName = Email });
            }
            string rel;
            string rest;
            if (path.StartsWith(GraphDrive + "root", System.StringComparison.Ordinal))
            {
                rel = "";
                rest = path.Substring(GraphDrive.Length + 4);
            }
            else if (path.StartsWith(GraphDrive + "items/", System.StringComparison.Ordinal))
            {
                string idAndRest = path.Substring(GraphDrive.Length + 6);
                int slash = idAndRest.IndexOf('/');
                rel = RelOfId(slash < 0 ? idAndRest : idAndRest.Substring(0, slash));
                rest = slash < 0 ? "" : idAndRest.Substring(slash);
            }
            else
            {
                // The drive resource itself (/v1.0/me/drive) ends here with 400, while Graph
                // returns it.
                return GraphError(400, "invalidRequest", "Unsupported segment in " + path);
            }
            if (!Exists(rel))
            {
                return GraphError(404, "itemNotFound", "The resource could not be found.");
            }
            switch (r.Method + " " + rest)
            {
                case "GET ":
                    return Response.Json(200, GraphItem(rel));
                case "GET /children":
                    return IsFolder(rel) ? GraphChildren(r, rel) : GraphError(400, "invalidRequest", "The item is not a folder.");
                case "GET /thumbnails":
                    return Response.Json(200, new { value = GraphThumbnails(rel) });
                case "DELETE ":
                case "POST /permanentDelete":
                    if (rel.Length == 0)
                    {
                        return GraphError(403, "accessDenied", "The drive root cannot be deleted.");
                    }
                    if (r.Method == "DELETE")
                    {
                        Trash(rel);
                    }
                    else
                    {
                        Remove(rel);
                    }
                    return new Response(204);
            }
            // Path addressing such as root:/a/b: leaves rest as ":/a/b:" and ends here with 405,
            // though Graph resolves such paths.
            return GraphError(405, "invalidRequest", r.Method + " is not supported on " + path);
        }

        private Response GraphChildren(Request r, string rel)
        {
            string filter = r.Query("$filter");
            List<string> items = Children(rel, false);
            if (filter == "folder ne null" || filter == "file ne null")
            {
                items = items.Where(i => IsFolder(i) == (filter == "folder ne null")).ToList();
            }
            else if (filter != null)
            {
                return GraphError(400, "invalidRequest", "Invalid filter clause");
            }
            int top = int.TryParse(r.Query("$top"), out int asked) && asked > 0 ? System.Math.Min(asked, PageSize) : PageSize;
            int start = PageStart(r.Query("$skiptoken"));
            JObject page = new JObject { ["value"] = new JArray(items.Skip(start).Take(top).Select(GraphItem)) };
            if (start + top < items.Count)
            {
                page["@odata.nextLink"] = BaseUrl + r.Path + "?" + (filter == null ? "" : "$filter=" + System.Uri.EscapeDataString(filter) + "&")
                    + "$top=" + top + "&$skiptoken=" + (start + top);
            }
            return Response.Json(200, page);
        }

        private JObject GraphItem(string rel)
        {
            string id = IdOf(rel);
            JObject item = new JObject
            {
                ["id"] = id,
                ["name"] = rel.Length == 0 ? "root" : NameOf(rel),
                ["lastModifiedDateTime"] = IsoTime(Modified(rel)),
                ["webUrl"] = BaseUrl + "/content/" + id
            };
            if (rel.Length > 0)
            {
                string parent = ParentOf(rel);
                item["parentReference"] = new JObject
                {
                    ["driveType"] = "personal",
                    ["id"] = IdOf(parent),
                    ["path"] = "/drive/root:" + (parent.Length == 0 ? "" : "/" + parent)
                };
            }
            if (IsFolder(rel))
            {
                item["folder"] = new JObject { ["childCount"] = Children(rel, false).Count };
            }
            else
            {
                item["size"] = new FileInfo(FullOf(rel)).Length;
                item["file"] = new JObject
                {
                    ["mimeType"] = System.Web.MimeMapping.GetMimeMapping(rel),
                    ["hashes"] = new JObject { ["quickXorHash"] = DriveHashes.QuickXorHash(FullOf(rel)) }
                };
            }
            return item;
        }

        /// <summary>One thumbnail set (small 96, medium 176, large 800 pixels) for images, none for anything else.</summary>
        private JArray GraphThumbnails(string rel)
        {
            Size? size = IsFolder(rel) ? null : ImageSize(rel);
            JArray sets = new JArray();
            if (size != null)
            {
                JObject set = new JObject { ["id"] = "0" };
                foreach (KeyValuePair<string, int> edge in new Dictionary<string, int> { ["small"] = 96, ["medium"] = 176, ["large"] = 800 })
                {
                    Size fit = Fit(size.Value, edge.Value, edge.Value);
                    set[edge.Key] = new JObject
                    {
                        ["height"] = fit.Height,
                        ["width"] = fit.Width,
                        ["url"] = BaseUrl + "/thumbnails/" + IdOf(rel) + "?size=" + edge.Value
                    };
                }
                sets.Add(set);
            }
            return sets;
        }

        private static Response GraphError(int status, string code, string message)
        {
            return Response.Json(status, new { error = new { code, message } });
        }
    }
}
