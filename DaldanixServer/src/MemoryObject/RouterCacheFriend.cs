namespace Daldanix.Server.MemoryObject
{
    /// <summary>
    /// 内存中的朋友
    /// (满足快速查询要求)
    /// </summary>
    public class RouterCacheFriend
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public uint UserID { get; set; }
        /// <summary>
        /// 对方用户ID
        /// </summary>
        public uint FriendID { get; set; }
        /// <summary>
        /// 屏蔽状态
        /// </summary>
        public bool Ban { get; set; }
    }
}
