using Daldanix.Enum;

namespace Daldanix.Server.MemoryObject
{
    /// <summary>
    /// 内存中的用户
    /// (满足状态的查询)
    /// </summary>
    public class RouterCacheUser
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public uint UserID { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 头像ID
        /// </summary>
        public int HeadID { get; set; }
        /// <summary>
        /// 添加条件
        /// </summary>
        public AddCondition AddCondition { get; set; }
    }
}
