/*
 * Defines user identity records: User carries only the numeric ID, and UserDynPassword adds a
 * dynamic password string.
 */
namespace Daldanix.Server.BaseObject
{
    public class User
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public uint UserID { get; set; }
    }
    public class UserDynPassword : User
    {
        /// <summary>
        /// 动态密码
        /// </summary>
        public string DynPassword { get; set; }
    }
}
