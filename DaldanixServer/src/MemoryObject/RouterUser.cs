using Daldanix.Enum;

namespace Daldanix.Server.MemoryObject
{
    /// <summary>
    /// 转发器使用的类
    /// </summary>
    public class RouterUser
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public uint UserID { get; set; }
        /// <summary>
        /// 转发器中的PC客户端ID
        /// </summary>
        public byte[] PC_ServerId { get; set; }
        /// <summary>
        /// 转发器中的APP客户端ID
        /// </summary>
        public byte[] APP_ServerId { get; set; }
        /// <summary>
        /// PC客户端状态
        /// </summary>
        public ShowType PC_ShowType { get; set; }
        /// <summary>
        /// APP客户端状态
        /// </summary>
        public ShowType APP_ShowType { get; set; }
    }
}
