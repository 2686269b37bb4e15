using System.Collections.Generic;

namespace DuplicateFileDeleter.Models
{
    /// <summary>
    /// Download table of known programs (folder and versions) the one-click clean reads to find old
    /// dated program folders; Current is null until a table is loaded.
    /// </summary>
    public class XmlConfigModel
    {
        public static XmlConfigModel Current { get; set; }

        public List<XmlConfigData> Data { get; set; } = new List<XmlConfigData>();
    }

    public class XmlConfigData
    {
        /// <summary>Folder the program downloads into, e.g. "Window7\Programs\".</summary>
        public string DownLoadDic { get; set; }

        public List<XmlConfigVersion> DownLoadTab { get; set; } = new List<XmlConfigVersion>();
    }

    public class XmlConfigVersion
    {
        public string VersionType { get; set; }

        public string VersionNumber { get; set; }

        public string Version { get; set; }
    }
}
