/*
 * Maps the user, friend, group and room records onto SQL statements run through DBAccess. Writes
 * return the affected-row count from Execute. Reads return lists filled by Select, so the column
 * names or aliases must match the property names of the result types. Some methods chain inserts:
 * a friendship is stored as two mirrored UserFriends rows, and a new room is followed by its
 * member rows, each statement on its own connection.
 */
using System;
using System.Collections.Generic;
using Daldanix.Enum;
using P;

namespace Daldanix.Server
{
    /// <summary>
    /// 数据库操作
    /// </summary>
    public static class DBO
    {
        #region 用户
        public static int RegisterUser(UserRegister user)
        {
            return DBAccess.Execute("insert into Users (UserID, UserName, Password) values (@p0, @p1, @p2)", user.UserID, user.UserName, user.Password);
        }

        /// <summary>
        /// 按帐号(用户ID)取验证信息；帐号不存在返回 null
        /// </summary>
        public static Auth GetUserAuth(string authID)
        {
            List<Auth> auths = DBAccess.Select<Auth>("select UserID, UserName, Password, HeadID, SysUser, AddCondition from Users where UserID = @p0", authID);
            // Only the first row is used, and an empty result becomes null, so callers can spot an
            // unknown account.
            return auths.Count > 0 ? auths[0] : null;
        }

        public static int UpdateLoginInfo(uint userID, string dynPassword, string ip, ShowType showType)
        {
            // The login time is stored as local-time text in yyyy-MM-dd HH:mm:ss form, and the
            // show type as its integer value.
            return DBAccess.Execute("update Users set DynPassword = @p1, LastLoginIP = @p2, LastLoginTime = @p3, ShowType = @p4 where UserID = @p0",
                userID, dynPassword, ip, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), (int)showType);
        }

        public static int SetUserOffline(uint userID)
        {
            return DBAccess.Execute("update Users set ShowType = @p1 where UserID = @p0", userID, (int)ShowType.Offline);
        }

        public static int SetDBAllUsersOffline()
        {
            // There is no where clause, so every user row is marked offline.
            return DBAccess.Execute("update Users set ShowType = @p0", (int)ShowType.Offline);
        }
        #endregion

        #region 分组与好友
        public static List<Group> GetGroups(uint userID)
        {
            return DBAccess.Select<Group>("select * from Groups where UserID = @p0 order by OrderID", userID);
        }

        public static List<RoomGroup> GetRoomGroups(uint userID)
        {
            return DBAccess.Select<RoomGroup>("select * from RoomGroups where UserID = @p0", userID);
        }

        public static List<FriendBaseInfo> GetFriendBaseInfos(uint userID)
        {
            return DBAccess.Select<FriendBaseInfo>(FriendSql + "where f.UserID = @p0", userID);
        }

        /// <summary>
        /// 两人互为好友时各自在对方眼中的资料：UserID 为 a 的一项是 b 的好友 a
        /// </summary>
        public static List<FriendBaseInfo> GetUserAndFriendBaseInfos(uint a, uint b)
        {
            // Returns up to two rows. Because FriendSql aliases FriendID as UserID, the row whose
            // UserID is a comes from b's friend list (f.UserID = b, f.FriendID = a), and it
            // carries b's remark name and group for a.
            return DBAccess.Select<FriendBaseInfo>(FriendSql + "where (f.UserID = @p0 and f.FriendID = @p1) or (f.UserID = @p1 and f.FriendID = @p0)", a, b);
        }

        /// <summary>
        /// Aliasing FriendID as UserID makes each FriendBaseInfo carry the friend's own ID and
        /// profile, joined from Users, next to the owner's remark name and group. The trailing
        /// space lets callers append a where clause directly.
        /// </summary>
        private const string FriendSql = "select f.FriendID as UserID, u.UserName, u.HeadID as headID, u.Signature, f.RemarkName, f.GroupID, u.ShowType " +
            "from UserFriends f join Users u on u.UserID = f.FriendID ";

        public static int AddFriend(uint userID, uint friendID, int groupID, string remarkName, int friendGroupID, string friendRemarkName)
        {
            const string sql = "insert into UserFriends (UserID, FriendID, GroupID, RemarkName) values (@p0, @p1, @p2, @p3)";
            // Inserts one row per direction, each with its own group and remark name. The result
            // is the sum, so 2 means both rows went in.
            return DBAccess.Execute(sql, userID, friendID, groupID, remarkName) + DBAccess.Execute(sql, friendID, userID, friendGroupID, friendRemarkName);
        }
        #endregion

        #region 群
        public static List<RoomBaseInfo> GetRoomBaseInfos(uint userID)
        {
            return DBAccess.Select<RoomBaseInfo>("select r.RoomID, r.RoomName, r.CreateUserID, r.MaxUsersCount, r.AddCondition, r.Notice, r.Remark, ru.GroupID, ru.RemarkName " +
                "from RoomUsers ru join Rooms r on r.RoomID = ru.RoomID where ru.UserID = @p0", userID);
        }

        public static List<RoomUser> GetRoomUsers(uint roomID)
        {
            return DBAccess.Select<RoomUser>("select ru.RoomID, ru.UserID, u.UserName, u.HeadID, u.ShowType, ru.Admin, ru.UserCard, ru.LastTalkDate " +
                "from RoomUsers ru join Users u on u.UserID = ru.UserID where ru.RoomID = @p0", roomID);
        }

        /// <summary>
        /// 建群：创建者为管理员，邀请的用户为成员
        /// </summary>
        public static int CreateRoom(RoomBaseInfo info, List<uint> userIDs)
        {
            int n = DBAccess.Execute("insert into Rooms (RoomID, RoomName, CreateUserID, MaxUsersCount, AddCondition, Notice, Remark) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                info.RoomID, info.RoomName, info.CreateUserID, info.MaxUsersCount, info.AddCondition, info.Notice, info.Remark);
            // The creator joins as admin, with the group and remark name from info. The creator's
            // ID is skipped in userIDs so no second membership row is inserted.
            AddUserToRoom(info.RoomID, info.CreateUserID, info.GroupID, true, info.RemarkName);
            if (userIDs != null)
                foreach (uint userID in userIDs)
                    if (userID != info.CreateUserID) AddUserToRoom(info.RoomID, userID, -1, false, null);
            // Only the Rooms insert count is returned; the membership inserts are not counted.
            return n;
        }

        public static int AddUserToRoom(uint roomID, uint userID, int groupID, bool admin, string remarkName)
        {
            // Group -1 is the value CreateRoom and AddUsersToRoom give to invited members.
            return DBAccess.Execute("insert into RoomUsers (RoomID, UserID, GroupID, Admin, RemarkName) values (@p0, @p1, @p2, @p3, @p4)", roomID, userID, groupID, admin, remarkName);
        }

        public static int AddUsersToRoom(uint roomID, List<uint> userIDs)
        {
            int n = 0;
            // Adds up the per-member counts; an empty list returns 0.
            foreach (uint userID in userIDs) n += AddUserToRoom(roomID, userID, -1, false, null);
            return n;
        }

        public static int DelUserFromRoom(uint roomID, uint userID)
        {
            return DBAccess.Execute("delete from RoomUsers where RoomID = @p0 and UserID = @p1", roomID, userID);
        }

        public static int SetRoomAdmin(uint roomID, uint userID, bool admin)
        {
            return DBAccess.Execute("update RoomUsers set Admin = @p2 where RoomID = @p0 and UserID = @p1", roomID, userID, admin);
        }

        public static int SetUserVcard(uint roomID, uint userID, string card)
        {
            return DBAccess.Execute("update RoomUsers set UserCard = @p2 where RoomID = @p0 and UserID = @p1", roomID, userID, card);
        }

        public static int SetRoomBaseInfo(uint roomID, string roomName, byte addCondition, string notice, string remark)
        {
            return DBAccess.Execute("update Rooms set RoomName = @p1, AddCondition = @p2, Notice = @p3, Remark = @p4 where RoomID = @p0", roomID, roomName, addCondition, notice, remark);
        }
        #endregion

        #region 查找
        /// <summary>
        /// 按名称或ID找用户，可只找在线用户；每页20个
        /// </summary>
        public static List<QueryUser> QueryUsers(Query query)
        {
            // An empty @p0 matches every name; otherwise a user matches by a name substring or by
            // exact ID. A nonzero query.ShowType keeps only users who are not offline, and system
            // users are always left out. The returned ShowType is 0 for offline and 1 otherwise.
            // Pages hold twenty rows in UserID order, so PageIndex 2 gives offset 40, which is
            // rows 41 to 60.
            return DBAccess.Select<QueryUser>("select UserID, UserName, HeadID, Sex, Age, AddCondition, case when ShowType = @p1 then 0 else 1 end as ShowType from Users " +
                "where (@p0 = '' or UserName like '%' || @p0 || '%' or UserID = @p0) and (@p2 = 0 or ShowType <> @p1) and SysUser = 0 " +
                "order by UserID limit 20 offset @p3",
                query.NameOrID ?? "", (int)ShowType.Offline, query.ShowType, query.PageIndex * 20);
        }

        /// <summary>
        /// 按名称或ID找群；每页20个
        /// </summary>
        public static List<QueryRoom> QueryRooms(Query query)
        {
            // A subquery counts the room's RoomUsers rows to give UsersCount. Name and ID matching
            // and paging work as in QueryUsers.
            return DBAccess.Select<QueryRoom>("select r.RoomID, r.RoomName, r.MaxUsersCount, r.AddCondition, (select count(*) from RoomUsers ru where ru.RoomID = r.RoomID) as UsersCount from Rooms r " +
                "where @p0 = '' or r.RoomName like '%' || @p0 || '%' or r.RoomID = @p0 order by r.RoomID limit 20 offset @p1",
                query.NameOrID ?? "", query.PageIndex * 20);
        }
        #endregion
    }
}
