using System;

namespace CYSAREX.HttpDrive.DropBox.Type
{
    //定义从JSON获取验证信息的实体
    public class DropboxTokenType
    {
        /// <summary>
        /// 令牌类型
        /// </summary>
        public string token_type { get; set; }
        /// <summary>
        /// 范围集和
        /// 表示TOKEN获取授权能访问的权限范围。
        /// </summary>
        public string scope { get; set; }
        /// <summary>
        /// TOKEN剩余可用秒数
        /// </summary>
        public int expires_in { get; set; }
        /// <summary>
        /// TOKEN剩余可用秒数
        /// </summary>
        public int ext_expires_in { get; set; }
        /// <summary>
        /// 获取个人信息和访问文件的Token
        /// </summary>
        public string access_token { get; set; }
        /// <summary>
        /// 更新Token的授权信息
        /// </summary>
        public string refresh_token { get; set; }
    }
}
