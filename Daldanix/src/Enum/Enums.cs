/*
 * Enumerations shared across the client, with several members declared as aliases of one value so
 * that different spellings give the same number. CommandType links the commands forwarded to the
 * router to the BinaryMsg routing constants and numbers the remaining commands from 40 upward.
 * Because aliases share a value, Enum.ToString returns only one of the names for that value, so
 * compare these enums by value rather than by name.
 */
using IMLibrary.BinaryPacket;

namespace Daldanix.Enum
{
    /// <summary>
    /// 在线状态
    /// </summary>
    public enum ShowType
    {
        Online = 0,
        Leave = 1,
        NotDisturb = 2,
        Invisible = 3,
        Unavailable = 4,
        Offline = 5,
        /// <summary>
        /// OffLine and Hidden are aliases of Offline, so parsing either name gives 5 and equals
        /// Offline.
        /// </summary>
        OffLine = Offline,
        /// <summary>
        /// 路由：未连接
        /// </summary>
        Hidden = Offline
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OprationType
    {
        /// <summary>
        /// request and send are both 0, so a default-initialized field of this type reads as
        /// request.
        /// </summary>
        request = 0,
        /// <summary>
        /// 收到的请求
        /// </summary>
        send = request,
        /// <summary>
        /// 取消/退出：XML 读枚举名不分大小写，cancel 与 Cancel 须同值
        /// </summary>
        cancel = 1,
        exit = cancel,
        Cancel = cancel,
        refuse = 2,
        /// <summary>
        /// systemRequest and ServerRegistered are both 3; FileMsg uses this value to carry a P2P
        /// host ID in its Length.
        /// </summary>
        systemRequest = 3,
        ServerRegistered = systemRequest,
        finished = 4
    }

    /// <summary>
    /// 加好友/加群条件：0 任何人，1 需审核，2 不允许
    /// </summary>
    public enum AddCondition : byte
    {
        /// <summary>
        /// The casing variants and synonyms all map to 0, 1 or 2, so any spelling read from stored
        /// data ends up as one of three byte values.
        /// </summary>
        none = 0,
        Allow = none,
        DenyAllValidate = none,
        proof = 1,
        Ask = proof,
        AdminValidate = proof,
        forbid = 2,
        Deny = forbid,
        Forbid = forbid
    }

    /// <summary>
    /// 邀请结果
    /// </summary>
    public enum InviteResult
    {
        refuse = 0,
        agree = 1
    }

    /// <summary>
    /// 命令。代理转发到路由的命令与 BinaryMsg 的路由常量同值（注释为路由名）。
    /// </summary>
    public enum CommandType : byte
    {
        /// <summary>
        /// Each routed command takes its number from the matching BinaryMsg constant, so changing
        /// that constant changes the value sent here as well.
        /// </summary>
        Status = BinaryMsg.UserLogin,                       // UserLogin
        Presence = BinaryMsg.UserLogout,                    // UserLogout
        Message = BinaryMsg.UserMsg,                        // UserMsg
        UserMsg = Message,
        RoomMsg = BinaryMsg.RoomMsg,                        // RoomMsg
        InviteAddFriend = BinaryMsg.InviteAddToUser,        // InviteAddToUser
        InviteRejectFriend = BinaryMsg.InviteResultToUser,  // InviteResultToUser
        CreateRoom = BinaryMsg.CreateRoom,                  // CreateRoom
        InviteJoinRoom = BinaryMsg.InviteAddToUserAdmin,    // InviteAddToUserAdmin
        DelUserFromRoom = BinaryMsg.DelUserFromRoom,        // DelUserFromRoom
        SetUserAdminRole = BinaryMsg.SetUserAdminRole,      // SetUserAdminRole
        SetUserVcard = BinaryMsg.SetUserVcard,              // SetUserVcard
        SetRoomBaseInfo = BinaryMsg.SetRoomBaseInfo,        // SetRoomBaseInfo
        InviteAddRoom = 26,                                 // router case 26: an admin adds users
        HandleInviteJoinRoom = 31,                          // router case 31: an admin agrees

        /// <summary>
        /// From here each member counts up by one: LoginResponse is 41, FileTransEngine 60, AddUser
        /// 61 and PresenceRoom 67. Inserting a member in the middle shifts every later value.
        /// </summary>
        LoginAuth = 40,
        LoginResponse,
        LogoutResponse,
        RegisterRequest,
        GroupList,
        RoomGroupList,
        FriendBaseInfoList,
        RoomBaseInfoList,
        RoomUserList,
        SearchEntity,
        InviteMessage,
        FeedbackRequest,
        FeedbackResponse,
        OperationFriendRequest,
        OperationFriendResponse,
        FindFriendList,
        UploadSingle,
        Acquire,
        Visitor,
        AskAndAnswer,
        FileTransEngine,

        AddUser,
        RoomUserMsg,
        InviteAddUserForAdd,
        RoomBaseInfo,
        RequestAddRoomMsg,
        GetRoomUserBaseInfos,
        PresenceRoom
    }
}
