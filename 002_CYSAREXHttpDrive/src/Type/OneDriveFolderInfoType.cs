using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CYSAREX.HttpDrive.Type
{
    /// <summary>
    /// This is one page of a folder listing. nextLink is null on the last page.
    /// </summary>
    public class OneDriveFolderInfoType
    {
        /// <summary>
        /// 分页查询时用于获取下一页的链接
        /// </summary>
        [JsonProperty("@odata.nextLink")]
        public string nextLink { get; set; }

        /// <summary>
        /// 目录或文件的具体信息集合
        /// </summary>
        public List<OneDriveFolderValue> value { get; set; }
    }

    /// <summary>
    /// OneDrive 用户类型
    /// </summary>
    public class OneDriveUser
    {
        /// <summary>
        /// 用户邮箱
        /// </summary>
        public string email { get; set; }

        /// <summary>
        /// OneDrive 用户 ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        public string displayName { get; set; }
    }

    /// <summary>
    /// OneDrive 应用类型
    /// </summary>
    public class OneDriveApplication
    {
        /// <summary>
        /// 应用Id
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 应用名称
        /// </summary>
        public string displayName { get; set; }
    }

    /// <summary>
    /// OneDrive 父文件夹信息
    /// </summary>
    public class OneDriveParentReference
    {
        public string driveType { get; set; }
        public string driveId { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// 父级路径，例如 /drive/root:/word/subword
        /// </summary>
        public string path { get; set; }
        public string siteId { get; set; }
    }

    /// <summary>
    /// OneDrive 文件夹类型
    /// </summary>
    public class OneDriveFolder
    {
        /// <summary>
        /// GetFolderInfo uses zero here to skip probing for subfolders.
        /// </summary>
        public int childCount { get; set; }
    }

    public class OneDriveFolderValue
    {
        /// <summary>
        /// 是否有子文件夹
        /// </summary>
        public bool isChildrenFolder { get; set; }

        public string id { get; set; }
        public string lastModifiedDateTime { get; set; }
        public string name { get; set; }
        public string webUrl { get; set; }
        public OneDriveParentReference parentReference { get; set; }
        public OneDriveFolder folder { get; set; }
    }
}
