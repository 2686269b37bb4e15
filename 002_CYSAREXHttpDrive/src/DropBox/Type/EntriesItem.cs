using System;

namespace CYSAREX.HttpDrive.DropBox.Type
{
    //条目实体：文件或文件夹
    public class EntriesItem
    {
        /// <summary>
        /// 类型判断
        /// folder：文件夹 file：文件
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = ".tag")]
        public string tag { set; get; }

        //客户端修改时间
        public string client_modified { set; get; }

        /// <summary>
        /// 文件内容哈希
        /// </summary>
        public string content_hash { set; get; }

        //id为Dropbox的唯一标识符，path_display为文件路径信息。
        /// <summary>
        /// 文件ID
        /// </summary>
        public string id { set; get; }
        /// <summary>
        /// Display name without the parent path.
        /// </summary>
        public string name { set; get; }
        /// <summary>
        /// Path with its case as stored. It is used both as the key for later API calls and for
        /// display.
        /// </summary>
        public string path_display { set; get; }
        /// <summary>
        /// Set only for files; folders deserialize to 0.
        /// </summary>
        public ulong size { set; get; }

        //预览链接
        public string preview_url { set; get; }
    }
}
