using Daldanix.Enum;

namespace Daldanix.Server.MemoryObject
{
    /// <summary>
    /// 转发器 房间类
    /// </summary>
    public class RouterCacheRoom
    {
        /// <summary>
        /// 房间编号
        /// </summary>
        public uint RoomID { get; set; }
        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomName { get; set; }
        /// <summary>
        /// 创建者id
        /// </summary>
        public uint CreateUserID { get; set; }
        /// <summary>
        /// 最大用户个数
        /// </summary>
        public int MaxUsersCount { get; set; }
        /// <summary>
        /// 添加条件
        /// </summary>
        public AddCondition AddCondition { get; set; }
    }
}
