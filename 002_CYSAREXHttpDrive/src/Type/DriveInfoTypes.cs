/*
 * Plain data holders for drive listings: DriveDireInfo describes a folder that can be listed or
 * scanned, and DriveFileInfo carries one file's metadata, both set from constructor arguments in
 * the order given.
 */
using Newtonsoft.Json;
using System;
using CYSAREX.HttpDrive.Type;

namespace CYSAREX.HttpDrive.Type
{
    public class DriveDireInfo
    {
        public string name { get; set; }
        /// <summary>
        /// StartScan treats an id equal to "root", ignoring case, as the drive root and passes the
        /// empty path.
        /// </summary>
        public string id { get; set; }
        public bool isChildFolder { get; set; }
        public string VirtualPath { get; set; }
        public DriveDireInfo(string name, string id, bool isChildFolder, string virtualPath)
        {
            this.name = name;
            this.id = id;
            this.isChildFolder = isChildFolder;
            VirtualPath = virtualPath;
        }
    }
    public class DriveFileInfo
    {
        public string Name { get; set; }
        /// <summary>
        /// Unsigned, so the size can never be negative.
        /// </summary>
        public UInt64 Size { get; set; }
        public DateTime LastModified { get; set; }
        public string Type { get; set; }
        public string Id { get; set; }
        public string Md5 { get; set; }
        public string WebContentLink { get; set; }
        public string ParentID { get; set; }

        public string VirtualPath { get; set; }

        public string OpenLink { get; set; }
        /// <summary>
        /// The arguments map to the properties one by one in the order declared, so swapping two
        /// string arguments compiles but stores them in the wrong fields.
        /// </summary>
        public DriveFileInfo(string name, UInt64 size, DateTime lastModified, string type, string id, string md5, string webContentLink, string parentID, string virtualPath, string openLink)
        {
            this.Name = name;
            this.Size = size;
            this.LastModified = lastModified;
            this.Type = type;
            this.Id = id;
            this.Md5 = md5;
            this.WebContentLink = webContentLink;
            this.ParentID = parentID;
            VirtualPath = virtualPath;
            OpenLink = openLink;
        }
    }
}
