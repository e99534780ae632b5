/*
 * Chat payload classes. Element carries the sender, room and timestamp shared by text, file,
 * image, remote-help and audio/video messages, and each subclass adds its own fields. File,
 * remote-help and AV messages use OprType to say which step of their exchange a message belongs
 * to.
 */
using Daldanix.Enum;

namespace P
{
    /// <summary>
    /// 聊天元素：消息、文件、图片、音视频、远程协助的基类
    /// </summary>
    public class Element
    {
        public uint From { get; set; }
        public string FromName { get; set; }
        public int FromHeadID { get; set; }
        public uint RoomID { get; set; }
        /// <summary>
        /// The timestamp is a string, not a DateTime, so its format is whatever the sender wrote.
        /// </summary>
        public string DateTime { get; set; }
    }

    /// <summary>
    /// 文本消息
    /// </summary>
    public class Message : Element
    {
        public bool SysMsg { get; set; }
        public string Content { get; set; }
        public string FontName { get; set; }
        public float FontSize { get; set; }
        public int FontColor { get; set; }
        public bool FontBold { get; set; }
        public bool FontItalic { get; set; }
        public bool FontStrikeout { get; set; }
        public bool FontUnderline { get; set; }
        /// <summary>
        /// 图片位置与键 "pos,key;"
        /// </summary>
        public string ImageInfo { get; set; }
    }

    /// <summary>
    /// 文件消息；OprType 为 systemRequest 时 Length 为P2P主机ID
    /// </summary>
    public class FileMsg : Element
    {
        /// <summary>
        /// With the parameterless or MD5 constructor, OprType stays at its default of 0, which is
        /// request.
        /// </summary>
        public FileMsg() { }
        public FileMsg(string md5) { MD5 = md5; }
        public FileMsg(OprationType oprType) { OprType = oprType; }

        public OprationType OprType { get; set; }
        public string Name { get; set; }
        public string MD5 { get; set; }
        /// <summary>
        /// A long, so it holds file sizes over 2 GB as well as the long host ID mentioned above.
        /// </summary>
        public long Length { get; set; }
        public string Extension { get; set; }
    }

    /// <summary>
    /// 图片消息
    /// </summary>
    public class ImageFileMsg : Element
    {
        public ImageFileMsg() { }
        public ImageFileMsg(string md5, string extension) { MD5 = md5; Extension = extension; }

        public string MD5 { get; set; }
        public string Extension { get; set; }
        public long Length { get; set; }
    }

    /// <summary>
    /// 远程协助
    /// </summary>
    public class RemoteHelp : Element
    {
        public RemoteHelp() { }
        public RemoteHelp(OprationType oprType) { OprType = oprType; }

        public OprationType OprType { get; set; }
        /// <summary>
        /// Same long type as fileTransmitEvnetArgs.ServerID, so a host ID can be copied across
        /// without conversion.
        /// </summary>
        public long RemoteHostID { get; set; }
        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
    }

    /// <summary>
    /// 音视频
    /// </summary>
    public class AVMsg : Element
    {
        public AVMsg() { }
        public AVMsg(OprationType oprType) { OprType = oprType; }

        public OprationType OprType { get; set; }
        public long RemoteHostID { get; set; }
    }
}
