/*
 * Holds one image's upload record: the client that sends it, its MD5 text (empty until set), and a
 * state starting at none.
 */
using Daldanix.FileTransmit;

namespace DaldaNix.Class
{
    /// <summary>
    /// 表情文件数据结构
    /// </summary>
    public class ImageFile
    {
        /// <summary>
        /// 发送图片
        /// </summary>
        public ImageClientV1 ImageClient;

        public string MD5 = "";

        public imageState State = imageState.none;
    }

    public enum imageState
    { 
        none,
        uploading,
        uploaded,
        error
    }
}
