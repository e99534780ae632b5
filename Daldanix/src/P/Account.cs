/*
 * Data classes for login, registration and presence that hold only auto-properties. Status extends
 * Presence with a name, a head and an add condition, and Collection wraps any sequence as a list
 * of objects.
 */
using System.Collections;
using System.Collections.Generic;
using Daldanix.Enum;

namespace P
{
    /// <summary>
    /// 登录验证
    /// </summary>
    public class Auth
    {
        public string AuthID { get; set; }
        public string Password { get; set; }
        public string DynPassword { get; set; }
        public uint UserID { get; set; }
        public string UserName { get; set; }
        public int HeadID { get; set; }
        public bool IsCustomHead { get; set; }
        public bool SysUser { get; set; }
        public ShowType ShowType { get; set; }
        public bool Encrypt { get; set; }
        public bool Compress { get; set; }
        /// <summary>
        /// 0 需审核，1 任何人，2 不允许
        /// </summary>
        public byte AddCondition { get; set; }
    }

    /// <summary>
    /// 本地保存的登录信息
    /// </summary>
    public class LoginInfo
    {
        /// <summary>
        /// UserID is stored as a string here, while the other classes use uint.
        /// </summary>
        public string UserID { get; set; }
        public string Password { get; set; }
        public bool IsSavePassword { get; set; }
        public bool IsAutoLogin { get; set; }
        public ShowType ShowType { get; set; }
        public int HeadID { get; set; }
        public bool IsCustomHead { get; set; }
        public string UserName { get; set; }
    }

    /// <summary>
    /// 注册用户
    /// </summary>
    public class UserRegister
    {
        public uint UserID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// 在线状态
    /// </summary>
    public class Presence
    {
        public uint UserID { get; set; }
        public ShowType ShowType { get; set; }
        public bool SysUser { get; set; }
    }

    /// <summary>
    /// 登录时的状态，路由也当作 Presence 读
    /// </summary>
    public class Status : Presence
    {
        public string UserName { get; set; }
        public int HeadID { get; set; }
        /// <summary>
        /// Unlike the byte on Auth, this uses the AddCondition enum, whose values are 0, 1 and 2.
        /// </summary>
        public AddCondition AddCondition { get; set; }
    }

    /// <summary>
    /// 群成员在线状态
    /// </summary>
    public class PresenceRoom
    {
        public uint RoomID { get; set; }
        public uint UserID { get; set; }
        public ShowType ShowType { get; set; }
    }

    /// <summary>
    /// 对象集合
    /// </summary>
    public class Collection
    {
        /// <summary>
        /// The parameterless constructor leaves Data null, so it must be assigned before items are
        /// added.
        /// </summary>
        public Collection() { }

        public Collection(IEnumerable items)
        {
            // The items are copied into a new list, so later changes to the source are not seen.
            // Value types are boxed, an empty sequence gives an empty list, and a null argument
            // throws at the foreach.
            Data = new List<object>();
            foreach (object o in items) Data.Add(o);
        }

        public List<object> Data { get; set; }
    }
}
