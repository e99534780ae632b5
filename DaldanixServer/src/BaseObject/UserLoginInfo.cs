using System;
using Daldanix.Enum;

namespace Daldanix.Server.BaseObject
{
    /// <summary>
    /// 用户登陆信息
    /// </summary>
    public class UserLoginInfo:User
    {
        /// <summary>
        /// 上个登陆IP
        /// </summary>
        public string LastLoginIP { get; set; }
        /// <summary>
        /// 上次登陆时间
        /// </summary>
        public string LastLoginTime { get; set; }
        /// <summary>
        /// 是否隐身登陆
        /// </summary>
        public Daldanix.Enum.ShowType ShowType { get; set; }
    }
}
