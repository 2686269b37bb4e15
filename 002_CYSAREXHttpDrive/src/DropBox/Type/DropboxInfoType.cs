using System;
using System.Collections.Generic;

namespace CYSAREX.HttpDrive.DropBox.Type
{
    /// <summary>
    /// 目录列表
    /// https://www.dropbox.com/developers/documentation/http/documentation#files-list_folder
    /// </summary>
    public class DropboxInfoType
    {
        /// <summary>
        /// Pass to list_folder/continue to get the next page; only meaningful while has_more is
        /// true.
        /// </summary>
        public string cursor { set; get; }
        public List<EntriesItem> entries { set; get; }
        public bool has_more { set; get; }
    }
}
