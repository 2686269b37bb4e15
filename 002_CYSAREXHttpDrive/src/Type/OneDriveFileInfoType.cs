using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CYSAREX.HttpDrive.Type
{
    /// <summary>
    /// 从 OneDrive Graph API 返回的顶层结构
    /// 例如：https://graph.microsoft.com/v1.0/me/drive/items/{id}/children?$top=10
    /// </summary>
    public class OneDriveFileInfoType
    {
        /// <summary>
        /// 分页查询时用于获取下一页的链接
        /// </summary>
        [JsonProperty("@odata.nextLink")]
        public string nextLink { get; set; }

        /// <summary>
        /// 目录或文件的具体信息集合
        /// </summary>
        public List<OneDriveFileValueType> value { get; set; }
    }

    /// <summary>
    /// 文件类型信息（包含 mimeType 和哈希信息）
    /// </summary>
    public class OneDriveFile
    {
        /// <summary>
        /// MIME 类型，如 video/mp4, text/plain, application/pdf
        /// </summary>
        public string mimeType { get; set; }

        /// <summary>
        /// 哈希信息
        /// </summary>
        public OneDriveHashInfo hashes { get; set; }
    }

    /// <summary>
    /// 文件哈希
    /// </summary>
    public class OneDriveHashInfo
    {
        /// <summary>
        /// OneDrive 的 quickXorHash
        /// </summary>
        public string quickXorHash { get; set; }
    }

    /// <summary>
    /// OneDrive FilesItemInfo
    /// </summary>
    public class OneDriveFileValueType
    {
        /// <summary>
        /// OneDrive 文件 ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 最后修改时间，示例 "2023-10-15T08:00:00Z"
        /// </summary>
        public string lastModifiedDateTime { get; set; }

        /// <summary>
        /// 文件或文件夹名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 文件或目录的网页访问链接
        /// </summary>
        public string webUrl { get; set; }

        /// <summary>
        /// 文件大小（字节）。若为目录，可能是 0 或其他值
        /// </summary>
        public ulong size { get; set; }

        /// <summary>
        /// 父级目录引用
        /// </summary>
        public OneDriveParentReference parentReference { get; set; }

        /// <summary>
        /// 文件特有信息（文件类型、哈希等）
        /// 如果 item 不是文件，可能为 null
        /// </summary>
        public OneDriveFile file { get; set; }

        /// <summary>
        /// 文件夹特有信息
        /// 如果 item 不是文件夹，可能为 null
        /// </summary>
        public OneDriveFolder folder { get; set; }
    }
}
