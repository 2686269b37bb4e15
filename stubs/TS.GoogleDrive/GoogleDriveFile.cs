// Stand-in for the outside TS.GoogleDrive.Model file model: one Google Drive API v3 file resource, with the values the program reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace TS.GoogleDrive.Model
{
    /// <summary>
    /// A file or folder as the Drive API lists it (the JSON names are the API's). Size and
    /// md5Checksum are absent for folders and for Google's own documents.
    /// </summary>
    public class GoogleDriveFile
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        [JsonProperty("parents")]
        public List<string> Parents { get; set; }

        /// <summary>Bytes, as the API writes it: a number in a string.</summary>
        [JsonProperty("size")]
        public string Size { get; set; }

        [JsonProperty("md5Checksum")]
        public string Md5Checksum { get; set; }

        [JsonProperty("modifiedTime")]
        public string ModifiedTime { get; set; }

        [JsonProperty("webViewLink")]
        public string WebViewLink { get; set; }

        [JsonProperty("fileExtension")]
        public string Extension { get; set; }

        public bool IsFolder => MimeType == "application/vnd.google-apps.folder";

        /// <summary>The first parent folder's id.</summary>
        public string ParentId => Parents != null && Parents.Count > 0 ? Parents[0] : null;

        public long SizeLong => long.TryParse(Size, NumberStyles.None, CultureInfo.InvariantCulture, out long size) ? size : 0;

        /// <summary>The extension with its dot, as the program's file entries keep it.</summary>
        public string FileExtension => string.IsNullOrEmpty(Extension) ? Path.GetExtension(Name ?? "") : "." + Extension;

        /// <summary>The modified time in local time (the API gives UTC, RFC 3339).</summary>
        public DateTime ModifyTime_DT => DateTime.TryParse(ModifiedTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime time) ? time.ToLocalTime() : DateTime.MinValue;

        /// <summary>The path shown for the file: its folders' names from the drive's top; set by the one who lists it.</summary>
        [JsonIgnore]
        public string FullPath { get; set; }

        /// <summary>Drive files have no local lock.</summary>
        public bool DirLock => false;

        public FileAttributes FileAttributes => FileAttributes.Normal;
    }
}
