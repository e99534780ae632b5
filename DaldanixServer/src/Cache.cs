/*
 * Keeps the server's users, friends, rooms, room members and pending request records in one STSdb4
 * file. Every method is static and shares one engine, and OpenNoSQL must run before any other
 * call. Each call opens its table by name. Related data is split into tables whose names embed an
 * ID: one friend table per user, one member table per room and one room index per user. Each
 * writing method commits before it returns. Proof records are consumed, so reading one also
 * deletes it. LoadDBtoCache copies the relational tables in through DBAccess and commits once at
 * the end.
 */
using System;
using System.Collections.Generic;
using Daldanix.Enum;
using Daldanix.Server.MemoryObject;
using STSdb4.Database;
using System.Linq;
using IMLibrary;

namespace Daldanix.Server
{
    public class Cache
    {
        /// <summary>
        /// File name passed to STSdb.FromFile; it is relative, so it resolves against the process's
        /// current directory.
        /// </summary>
        public static string CacheDBName = "Daldanix2016.stsdb4";
        /// <summary>
        /// Null until OpenNoSQL assigns it, so any other method called before that throws
        /// NullReferenceException.
        /// </summary>
        public static IStorageEngine engine;

        public static void OpenNoSQL()
        {
            engine = STSdb4.Database.STSdb.FromFile(CacheDBName);
        }

        public static void CloseNoSQL()
        {
            // The null check lets this run even if OpenNoSQL never did; the static reference stays
            // set after closing.
            if (engine != null)
            {
                engine.Close();
            }
        }

        /// <summary>
        /// Stores or replaces the user under UserID in Users, a table kept apart from SysUsers. It
        /// commits and always returns true.
        /// </summary>
        public static bool AddUser(RouterCacheUser user)
        {
            var userTable = engine.OpenXTable<uint, RouterCacheUser>("Users");
            userTable[user.UserID] = user;
            engine.Commit();
            return true;
        }

        /// <summary>
        /// 添加系统用户
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool AddSysUser(RouterCacheUser user)
        {
            var sysUserTable = engine.OpenXTable<uint, RouterCacheUser>("SysUsers");
            sysUserTable[user.UserID] = user;
            engine.Commit();
            return true;
        }

        /// <summary>
        /// Exists is checked first, so an unknown ID yields null instead of indexing a missing key.
        /// </summary>
        public static RouterCacheUser GetUser(uint userID)
        {
            var userTable = engine.OpenXTable<uint, RouterCacheUser>("Users");

            if (userTable.Exists(userID)) return userTable[userID];
            else return null;
        }

        /// <summary>
        /// 获得系统用户
        /// </summary>
        /// <param name="userID"></param>
        public static RouterCacheUser GetSysUser(uint userID)
        {
            var userTable = engine.OpenXTable<uint, RouterCacheUser>("SysUsers");

            if (userTable.Exists(userID)) return userTable[userID];
            else return null;
        }

        /// <summary>
        /// 获得系统用户
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<uint, RouterCacheUser>[] GetSystemUsers()
        {
            // ToArray reads the whole table into key/value pairs whose keys are user IDs.
            var userTable = engine.OpenXTable<uint, RouterCacheUser>("SysUsers");

            return userTable.ToArray();
        }

        /// <summary>
        /// 获得非系统用户
        /// </summary>
        /// <returns></returns>
        public static KeyValuePair<uint, RouterCacheUser>[] GetUnSystemUsers()
        {
            var userTable = engine.OpenXTable<uint, RouterCacheUser>("Users");

            return userTable.ToArray();
        }

        /// <summary>
        /// 获得该用户的所有好友
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static KeyValuePair<uint, RouterCacheFriend>[] GetFriends(uint userID)
        {
            // Each user has an own friend table keyed by friend ID, e.g. user 7 uses
            // "UserFriend7". A user with no entries yields an empty array.
            string tablename = "UserFriend" + userID;

            var friendTable = engine.OpenXTable<uint, RouterCacheFriend>(tablename);

            return friendTable.ToArray();
        }

        /// <summary>
        /// 获得UserFriend中的某个好友
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="friendID"></param>
        /// <returns></returns>
        public static RouterCacheFriend GetFriend(uint userID, uint friendID)
        {
            string tablename = "UserFriend" + userID;
            var friendTable = engine.OpenXTable<uint, RouterCacheFriend>(tablename);

            if (friendTable.Exists(friendID)) return friendTable[friendID];
            else return null;
        }

        /// <summary>
        /// 插入好友
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="friendID"></param>
        /// <returns></returns>
        public static bool AddFriend(uint userID, uint friendID)
        {
            // 首先要添加自己的用户好友
            string tablename = "UserFriend" + userID;
            var userFriendTable = engine.OpenXTable<uint, RouterCacheFriend>(tablename);
            // Both directions are written so that each side's table lists the other. AddFriend(5,
            // 8) puts key 8 into UserFriend5 with UserID 5, and key 5 into UserFriend8 with UserID
            // 8. Existing entries are replaced.
            userFriendTable[friendID] = new RouterCacheFriend() { UserID = userID, FriendID = friendID };

            // 然后添加对方的用户好友
            string otherTablename = "UserFriend" + friendID;
            var otherFriendTable = engine.OpenXTable<uint, RouterCacheFriend>(otherTablename);
            otherFriendTable[userID] = new RouterCacheFriend() { UserID = friendID, FriendID = userID };

            // A single commit covers both writes.
            engine.Commit();
            return true;
        }

        /// <summary>
        /// 获得该用户的所有房间
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static KeyValuePair<uint, uint>[] GetUserRooms(uint userID)
        {
            // Per-user room index, named "UserRoom" plus the user ID. Key and value are both the
            // room ID. Only LoadDBtoCache fills it.
            var roomTable = engine.OpenXTable<uint, uint>("UserRoom" + userID);
            return roomTable.ToArray();
        }

        /// <summary>
        /// 获得某个房间
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public static RouterCacheRoom GetRoom(uint roomID)
        {
            var roomTable = engine.OpenXTable<uint, RouterCacheRoom>("Rooms");

            if (roomTable.Exists(roomID)) return roomTable[roomID];
            return null;
        }

        /// <summary>
        /// 获得房间里所有的用户
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public static KeyValuePair<uint, RouterCacheRoomUser>[] GetRoomUsers(uint roomID)
        {
            // Member table for one room, named "Room" plus the room ID and keyed by user ID.
            string tablename = "Room" + roomID;

            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);

            return roomUserTable.ToArray();
        }

        /// <summary>
        /// 获得room中的管理员
        /// </summary>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public static KeyValuePair<uint, RouterCacheRoomUser>[] GetRoomAdmins(uint roomID)
        {
            string tablename = "Room" + roomID;

            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);

            // Filters in memory after reading every member of the room.
            return roomUserTable.Where(user => user.Value.Admin).ToArray();
        }

        /// <summary>
        /// 获得房间里一个用户
        /// </summary>
        /// <param name="roomID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static RouterCacheRoomUser GetRoomUser(uint roomID, uint userID)
        {
            string tablename = "Room" + roomID;

            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);

            if (roomUserTable.Exists(userID)) return roomUserTable[userID];
            else return null;
        }

        /// <summary>
        /// 设置管理员
        /// </summary>
        /// <param name="roomID"></param>
        /// <param name="userID"></param>
        /// <param name="admin"></param>
        /// <returns></returns>
        public static bool SetRoomAdmin(uint roomID, uint userID, bool admin)
        {
            string tablename = "Room" + roomID;

            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);

            // The first else belongs to the inner if and the last else to the outer one. The
            // result is false when the user is not a member or the flag already equals admin. It
            // is true only when the flag changed and was committed.
            if (roomUserTable.Exists(userID)) if (roomUserTable[userID].Admin == admin) return false;
                else
                {
                    // Keeps the stored record and changes only its Admin flag.
                    RouterCacheRoomUser user = roomUserTable[userID];
                    user.Admin = admin;
                    roomUserTable[userID] = user;
                    engine.Commit();
                    return true;
                }
            else return false;
        }

        /// <summary>
        /// 向语音室中添加一个用户
        /// </summary>
        /// <param name="roomID"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool AddUserToRoom(uint roomID, RouterCacheRoomUser user)
        {
            string tablename = "Room" + roomID;
            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);
            // Replaces any existing member record with the same UserID, its Admin flag included.
            roomUserTable[user.UserID] = user;
            engine.Commit();
            return true;
        }

        /// <summary>
        /// 向语音室中添加多个用户
        /// </summary>
        public static bool AddUsersToRoom(uint roomID, List<uint> users)
        {
            // A null or empty list returns false before any table is opened.
            if (users == null || users.Count == 0) return false;

            string tablename = "Room" + roomID;
            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);
            foreach (uint userID in users)
            {
                // Each new record sets only UserID, so an existing member's record, admin flag
                // included, is replaced.
                roomUserTable[userID] = new RouterCacheRoomUser() { UserID = userID };
            }

            engine.Commit();
            return true;
        }

        /// <summary>
        /// 服务器创建房间
        /// </summary>
        /// <param name="room"></param>
        /// <param name="users"></param>
        /// <param name="roomID"></param>
        /// <returns></returns>
        public static bool CreateRoom(RouterCacheRoom room, List<uint> users, uint roomID)
        {
            var roomTable = engine.OpenXTable<uint, RouterCacheRoom>("Rooms");
            // The room record is keyed by room.RoomID, while members go into the table named from
            // the roomID argument.
            roomTable[room.RoomID] = room;

            string tablename = "Room" + roomID;
            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);

            if (users != null)
            {
                foreach (uint uid in users)
                {
                    roomUserTable[uid] = new RouterCacheRoomUser() { UserID = uid };
                }
            }
            // Written after the users loop, so the creator ends up Admin even when listed. With
            // users [3, 9] and CreateUserID 3, entry 3 is left with Admin true.
            roomUserTable[room.CreateUserID] = new RouterCacheRoomUser() { UserID = room.CreateUserID, Admin = true };

            engine.Commit();
            return true;
        }
        
        /// <summary>
        /// 修改房间的名称和加入条件
        /// </summary>
        public static void SetRoomBaseInfo(uint roomID, string roomName, AddCondition addCondition)
        {
            var roomTable = engine.OpenXTable<uint, RouterCacheRoom>("Rooms");
            // An unknown room returns without writing or committing.
            if (!roomTable.Exists(roomID)) return;
            RouterCacheRoom room = roomTable[roomID];
            room.RoomName = roomName;
            room.AddCondition = addCondition;
            // Writes the changed record back under the same key before committing.
            roomTable[roomID] = room;
            engine.Commit();
        }

        /// <summary>
        /// 管理员从语音室中删除一个用户
        /// </summary>
        /// <param name="roomID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public static bool DelUserFromRoom(uint roomID, uint userID)
        {
            string tablename = "Room" + roomID;
            var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>(tablename);

            // Commits only when a member was removed; a non-member gives false.
            if (roomUserTable.Exists(userID))
            {
                roomUserTable.Delete(userID);
                engine.Commit();
                return true;
            }
            return false;
        }

        public static void AddRequestAddRoomProof(uint roomID, uint userID, int groupID, string remarkName)
        {
            // The key joins the IDs with an underscore, e.g. room 12 and user 34 give "12_34". A
            // second request for the same pair replaces the first, timestamp included.
            string proofID = roomID + "_" + userID;
            Proof proof = new Proof()
            {
                ID = proofID,
                GroupID = groupID,
                RemarkName = remarkName,
                Timestamp = DateTime.Now
            };

            var proofTable = engine.OpenXTable<string, Proof>("RequestAddRoomProofs");
            proofTable[proofID] = proof;

            engine.Commit();
        }

        /// <summary>
        /// Reads and deletes the proof, so a second call for the same pair gets null. It commits
        /// even when nothing was found.
        /// </summary>
        public static Proof GetRequestAddRoomProof(uint roomID, uint userID)
        {
            string proofID = roomID + "_" + userID;
            Proof proof = null;

            var proofTable = engine.OpenXTable<string, Proof>("RequestAddRoomProofs");
            if (proofTable.Exists(proofID))
            {
                proof = proofTable[proofID];
                proofTable.Delete(proofID);
            }

            engine.Commit();
            return proof;
        }

        public static void AddInviteAddRoomProof(uint roomID, uint userID, int groupID, string remarkName)
        {
            string proofID = roomID + "_" + userID;
            Proof proof = new Proof()
            {
                ID = proofID,
                GroupID = groupID,
                RemarkName = remarkName,
                Timestamp = DateTime.Now
            };

            // Invite proofs live in their own table, so a request and an invite with the same key,
            // e.g. "12_34", do not overwrite each other.
            var proofTable = engine.OpenXTable<string, Proof>("InviteAddRoomProofs");
            proofTable[proofID] = proof;

            engine.Commit();
        }

        public static Proof GetInviteAddRoomProof(uint roomID, uint userID)
        {
            string proofID = roomID + "_" + userID;
            Proof proof = null;

            var proofTable = engine.OpenXTable<string, Proof>("InviteAddRoomProofs");
            if (proofTable.Exists(proofID))
            {
                proof = proofTable[proofID];
                proofTable.Delete(proofID);
            }

            engine.Commit();
            return proof;
        }

        public static void AddFriendProof(uint userID, uint friendID, int groupID, string remarkName)
        {
            // The key is ordered: (5, 8) gives "5_8", which GetAddFriendProof(8, 5) looks up as
            // "8_5" and will not find.
            string proofID = userID + "_" + friendID;
            Proof proof = new Proof()
            {
                ID = proofID,
                GroupID = groupID,
                RemarkName = remarkName,
                Timestamp = DateTime.Now
            };

            var proofTable = engine.OpenXTable<string, Proof>("AddFriendProofs");
            proofTable[proofID] = proof;

            engine.Commit();
        }

        public static Proof GetAddFriendProof(uint userID, uint friendID)
        {
            // Same read-then-delete handling as the room proofs, with the same ordered key as
            // AddFriendProof.
            string proofID = userID + "_" + friendID;
            Proof proof = null;

            var proofTable = engine.OpenXTable<string, Proof>("AddFriendProofs");
            if (proofTable.Exists(proofID))
            {
                proof = proofTable[proofID];
                proofTable.Delete(proofID);
            }

            engine.Commit();
            return proof;
        }

        /// <summary>
        /// Copies rows fetched by DBAccess.Select into the cache tables. Existing entries are
        /// overwritten by key but none are removed. Nothing is persisted until the single commit at
        /// the end.
        /// </summary>
        public static void LoadDBtoCache()
        {
            // Rows are ordered by ID, so a later row for the same user and friend pair overwrites
            // an earlier one.
            string friendQuery = "select * from UserFriends order by ID ";
            List<RouterCacheFriend> friends = DBAccess.Select<RouterCacheFriend>(friendQuery);
            foreach (RouterCacheFriend friend in friends)
            {
                // Each row fills only the table of its own UserID, unlike AddFriend, which writes
                // both sides.
                var friendTable = engine.OpenXTable<uint, RouterCacheFriend>("UserFriend" + friend.UserID);
                friendTable[friend.FriendID] = friend;
            }

            string roomQuery = "Select * from Rooms;";
            List<RouterCacheRoom> rooms = DBAccess.Select<RouterCacheRoom>(roomQuery);
            var roomTable = engine.OpenXTable<uint, RouterCacheRoom>("Rooms");
            foreach (RouterCacheRoom room in rooms) roomTable[room.RoomID] = room;

            string roomUserQuery = "select * from RoomUsers order by ID;";
            List<RouterCacheRoomUser> roomUsers = DBAccess.Select<RouterCacheRoomUser>(roomUserQuery);
            foreach (RouterCacheRoomUser user in roomUsers)
            {
                var roomUserTable = engine.OpenXTable<uint, RouterCacheRoomUser>("Room" + user.roomID);
                roomUserTable[user.UserID] = user;

                // Also builds the per-user room index read by GetUserRooms. A row with roomID 4
                // and UserID 9 adds key 9 to Room4 and key 4 to UserRoom9.
                var userRoomTable = engine.OpenXTable<uint, uint>("UserRoom" + user.UserID);
                userRoomTable[user.roomID] = user.roomID;
            }

            engine.Commit();
        }

    }
}
