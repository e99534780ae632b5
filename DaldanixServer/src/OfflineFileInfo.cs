using System.IO;

namespace Daldanix.Server
{
    /// <summary>
    /// 离线文件传输状态
    /// </summary>
    public class OfflineFileInfo
    {
        public string MD5;
        public string Extension;
        /// <summary>
        /// 文件长度
        /// </summary>
        public long Length;
        /// <summary>
        /// 已传输长度
        /// </summary>
        public long CurrLength;
        public FileStream FS;
        /// <summary>
        /// 每次发送的数据块
        /// </summary>
        public byte[] buffer = new byte[20000];
    }
}
