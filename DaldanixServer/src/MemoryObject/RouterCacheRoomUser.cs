namespace Daldanix.Server.MemoryObject
{
    /// <summary>
    /// All members default to 0 or false until set, so an unset roomID reads as room 0.
    /// </summary>
    public class RouterCacheRoomUser
    {
        /// <summary>
        /// 房间ID
        /// </summary>
        public uint roomID { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public uint UserID { get; set; }
        /// <summary>
        /// 管理员权限
        /// </summary>
        public bool Admin { get; set; }
        /// <summary>
        /// 屏蔽状态
        /// </summary>
        public bool Ban { get; set; }
    }
}
