/*
 * Data classes for contacts: friend groups, room groups, friend profiles, blacklist entries, room
 * profiles, room members, and the invite message used for both friend and room requests. They hold
 * values only, with ShowType and InviteResult taken from the shared enums.
 */
using Daldanix.Enum;

namespace P
{
    /// <summary>
    /// 好友分组
    /// </summary>
    public class Group
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int OrderID { get; set; }
        public int SupGroupID { get; set; }
        public bool IsSystem { get; set; }
    }

    /// <summary>
    /// 群分组
    /// </summary>
    public class RoomGroup
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public bool IsSystem { get; set; }
    }

    /// <summary>
    /// 好友资料
    /// </summary>
    public class FriendBaseInfo
    {
        public uint UserID { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Spelled headID here, unlike HeadID in RoomUser and InviteMsg, so code that matches
        /// property names must use this casing.
        /// </summary>
        public int headID { get; set; }
        public string Signature { get; set; }
        public string RemarkName { get; set; }
        public int GroupID { get; set; }
        public int OrderID { get; set; }
        public ShowType ShowType { get; set; }
    }

    /// <summary>
    /// 黑名单
    /// </summary>
    public class UserBlacklist
    {
        public uint UserID { get; set; }
    }

    /// <summary>
    /// 群资料；AddCondition 0 任何人，1 需审核，2 不允许
    /// </summary>
    public class RoomBaseInfo
    {
        public uint RoomID { get; set; }
        public string RoomName { get; set; }
        public uint CreateUserID { get; set; }
        /// <summary>
        /// 邀请的用户 "id,id"
        /// </summary>
        public string InviteUsers { get; set; }
        public int MaxUsersCount { get; set; }
        public int GroupID { get; set; }
        /// <summary>
        /// Stored as a plain byte; casting it to the AddCondition enum maps 0, 1 and 2 to none,
        /// proof and forbid.
        /// </summary>
        public byte AddCondition { get; set; }
        public string RemarkName { get; set; }
        public string Notice { get; set; }
        public string Remark { get; set; }
    }

    /// <summary>
    /// 群成员
    /// </summary>
    public class RoomUser
    {
        public uint RoomID { get; set; }
        public uint UserID { get; set; }
        public string UserName { get; set; }
        public int HeadID { get; set; }
        public ShowType ShowType { get; set; }
        public bool Admin { get; set; }
        public string UserCard { get; set; }
        /// <summary>
        /// LastTalkDate is a string, like Element.DateTime, so these classes do no date parsing.
        /// </summary>
        public string LastTalkDate { get; set; }
        public int UserLevel { get; set; }
    }

    /// <summary>
    /// 加好友/加群的请求与答复
    /// </summary>
    public class InviteMsg
    {
        public uint UserID { get; set; }
        public string UserName { get; set; }
        public int HeadID { get; set; }
        public int GroupID { get; set; }
        public string RemarkName { get; set; }
        /// <summary>
        /// InviteResult defaults to refuse (0), so a new InviteMsg reads as a refusal until Result
        /// is set to agree.
        /// </summary>
        public InviteResult Result { get; set; }
        public string RoomName { get; set; }
        /// <summary>
        /// 申请加入的群，请求者填写，管理员据此答复
        /// </summary>
        public uint RoomID { get; set; }
        public string AttachMsg { get; set; }
    }
}
