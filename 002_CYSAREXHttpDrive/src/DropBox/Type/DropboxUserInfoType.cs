using System;

namespace CYSAREX.HttpDrive.DropBox.Type
{
    //个人信息
    public class DropboxUserInfoType
    {
        /// <summary>
        /// Only these fields are read from the account response; any other JSON properties are
        /// ignored.
        /// </summary>
        public string country { get; set; }
        public string locale { get; set; }
        public string email { get; set; }
    }
}
