/*
 * Routes binary messages between connected clients. MqServer_Receive parses each incoming frame
 * into a BinaryMsg and dispatches on its command byte to presence handling, direct and room
 * relays, and friend and room management handlers. Those handlers update the in-memory Cache and
 * the database through DBO, then notify users through SendMsgToUser and SendMsgToRoom. Delivery
 * reads the Users table, indexed by user ID, which holds each user's PC and APP connection IDs and
 * visibility; saveable messages for a user whose PC side is hidden go to the offline message
 * client. Start must run before any traffic, since it creates both the MQServer and the offline
 * client; Stop releases them and marks every known user hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebSocketSharp;
using IMLibrary.BinaryPacket;
using IMLibrary.ExZeroMQ;
using Daldanix.Enum;
using System.Timers;
using Daldanix.Server.MemoryObject;

namespace Daldanix.Server
{
    public class RouterServer
    {
        /// <summary>
        /// Created and subscribed by Start and released by Stop; SendMsgToUser calls it without a
        /// null check, so delivery depends on Start having run.
        /// </summary>
        private MQServer MqServer = null;
        /// <summary>
        /// Used only by SaveOfflineMsg; connected in Start to localhost at OfflineMessagePort.
        /// </summary>
        private OfflineMessageClient offlineMsgClient = null;
        /// <summary>
        /// Direct-indexed by user ID, so the valid IDs are 0 to 999,999; OnUserStatus and
        /// SendMsgToUser drop larger IDs. An entry is created on a user's first presence and is
        /// never removed; Stop only resets its visibility.
        /// </summary>
        private RouterUser[] Users = new RouterUser[1000000];
        /// <summary>
        /// Only stores configuration, and nothing connects until Start. The offline message port
        /// starts at 2005 and can be changed through its property before Start.
        /// </summary>
        public RouterServer(int MqPort)
        {
            Port = MqPort;
            OfflineMessagePort = 2005;
        }

        public int Port { get; set; }
        public int OfflineMessagePort { get; set; }

        /// <summary>
        /// Runs for each frame received by MqServer; e.ClientID identifies the connection it came
        /// from, and OnUserStatus stores it so later sends to that user go back through the same
        /// connection. msg.From and msg.To are a user ID or a room ID, depending on the command.
        /// </summary>
        private void MqServer_Receive(object sender, MQEventArgs e)
        {
            // A frame shorter than the header cannot hold a command byte or the From and To
            // fields, so it is dropped before BinaryMsg parses it.
            if (e.Data.Length < BinaryMsg.HeaderLength) return;
            BinaryMsg msg = new BinaryMsg(e.Data);
            switch (msg.CommandType)
            {
                // Login and logout take the same path; OnUserStatus separates them only by payload
                // type and by the ShowType carried in a Presence.
                case BinaryMsg.UserLogin:
                case BinaryMsg.UserLogout:
                    OnUserStatus(e.ClientID, msg);
                    break;
                // Direct chat is the only user relay sent with IsSave true, so it is stored
                // offline when the recipient's PC side is hidden or the recipient has no Users
                // entry.
                case BinaryMsg.UserMsg:
                    SendMsgToUser(msg.From, msg.To, CommandType.UserMsg,msg.Payload, false,true);
                    break;
                // SendMsgToRoom drops the message unless the sender is an unbanned room member,
                // and then relays it with IsSave true to every other member.
                case BinaryMsg.RoomMsg:
                    SendMsgToRoom(msg.From, msg.To, CommandType.RoomMsg, msg.Payload, true);
                    break;
                #region P2P 自定义
                // Friend invite: From is the inviter and To is the invited user, and the invited
                // user's AddCondition decides the result. With none, both sides become friends at
                // once. With proof, a pending Proof is stored and the invite is forwarded. Any
                // other condition, or an invited user missing from the cache, ends with nothing
                // sent back.
                case BinaryMsg.InviteAddToUser:
                    {
                        uint fromID = msg.From;
                        uint toID = msg.To;
                        // The payload is XML; the `as` cast yields null when it deserializes to
                        // any other type, and the message is then ignored.
                        P.InviteMsg im = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.InviteMsg;
                        if (im == null) return;//无效消息
                        RouterCacheUser user = Cache.GetUser(toID);
                        if (user == null)
                        {
                            return;
                        }
                        if (user.AddCondition == AddCondition.none)
                        {
                            //无条件添加好友
                            Cache.AddFriend(fromID, toID);
                            // The inviter's group and remark come from the invite. The -1 and
                            // empty string take the place that proof.GroupID and proof.RemarkName
                            // fill in the InviteResultToUser handler.
                            DBO.AddFriend(fromID, toID, im.GroupID, im.RemarkName,-1, "");
                            //发送提示消息
                            P.Message m = new P.Message();
                            m.SysMsg = true;
                            m.Content = "你们已经成为好友，现在可以聊天了！";
                            //成功添加，发送用户添加成功通知给双方
                            List<P.FriendBaseInfo> fis = DBO.GetUserAndFriendBaseInfos(fromID, toID);
                            // Notifications need exactly two base-info records, one per user; on
                            // any other result nobody is notified, although the friendship is
                            // already saved in the cache and database.
                            if (fis != null && fis.Count == 2)
                            {
                                foreach (P.FriendBaseInfo fi in fis)
                                { 
                                    // Each user receives the other user's base info plus the
                                    // system message, with From set to the user being described:
                                    // fromID's record is addressed to toID and the other record to
                                    // fromID.
                                    if (fi.UserID == fromID)
                                    {
                                        //给fromID发送
                                        SendMsgToUser(fromID, toID, CommandType.AddUser, Factory.XML.ConvertToArray(fi));
                                        SendMsgToUser(fromID, toID, CommandType.RoomUserMsg, Factory.XML.ConvertToArray(m));
                                    }
                                    else
                                    {
                                        //给toID发送
                                        SendMsgToUser(toID, fromID, CommandType.AddUser, Factory.XML.ConvertToArray(fi));
                                        SendMsgToUser(toID, fromID, CommandType.RoomUserMsg, Factory.XML.ConvertToArray(m));
                                    }
                                }
                            }
                        }
                        else if (user.AddCondition == AddCondition.proof)
                        {
                            //验证添加
                            Cache.AddFriendProof(fromID, toID, im.GroupID, im.RemarkName);
                            // The inviter's chosen group and remark stay only in the cached Proof,
                            // so the forwarded invite carries a blank group (-1) and an empty
                            // remark.
                            im.GroupID = -1;
                            im.RemarkName = "";
                            // The four-argument overload sends with IsSave false, so an invite to
                            // a user who is not online is not stored.
                            SendMsgToUser(fromID, toID, CommandType.InviteAddUserForAdd, Factory.XML.ConvertToArray(im));
                        }
                        break;
                    }
                // Invite answer: From is the responder and To is the original inviter. Only an
                // agree result is processed; any other result ends here without a reply.
                case BinaryMsg.InviteResultToUser:
                    {
                        uint fromID = msg.From;
                        uint toID = msg.To;
                        //处理验证邀请结果
                        P.InviteMsg im = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.InviteMsg;
                        if (im == null) return;//无效消息
                        if (im.Result != InviteResult.agree) return;
                        // The roles are swapped relative to AddFriendProof(fromID, toID) in the
                        // invite handler, because the inviter is now toID, so the lookup keys are
                        // reversed to find the same pending request. With no stored request the
                        // answer is ignored.
                        Proof proof = Cache.GetAddFriendProof(toID, fromID);
                        if (proof == null)
                        {
                            //拒绝操作，但还没有验证，不处理
                            return;
                        }
                        Cache.AddFriend(toID,fromID);
                        // The responder's group and remark come from this message, and the
                        // inviter's come from the Proof saved when the invite was made.
                        DBO.AddFriend(fromID, toID, im.GroupID, im.RemarkName, proof.GroupID, proof.RemarkName);
                        P.Message m = new P.Message();
                        m.SysMsg = true;
                        m.Content = "你们已经成为好友，现在可以聊天了！";
                        //成功添加，发送用户添加成功通知给双方
                        List<P.FriendBaseInfo> fis = DBO.GetUserAndFriendBaseInfos(fromID, toID);
                        // Same two-record check and cross-delivery as in the unconditional-add
                        // path above.
                        if (fis != null && fis.Count == 2)
                        {
                            foreach (P.FriendBaseInfo fi in fis)
                            {
                                if (fi.UserID == fromID)
                                {
                                    //给fromID发送
                                    SendMsgToUser(fromID, toID, CommandType.AddUser, Factory.XML.ConvertToArray(fi));
                                    SendMsgToUser(fromID, toID, CommandType.RoomUserMsg, Factory.XML.ConvertToArray(m));
                                }
                                else
                                {
                                    //给toID发送
                                    SendMsgToUser(toID, fromID, CommandType.AddUser, Factory.XML.ConvertToArray(fi));
                                    SendMsgToUser(toID, fromID, CommandType.RoomUserMsg, Factory.XML.ConvertToArray(m));
                                }
                            }
                        }
                        break;
                    }
                // Room creation: the creator is msg.From, and the room ID comes from
                // CacheCreateRoom rather than the client, which overwrites any ID and creator in
                // the payload.
                case BinaryMsg.CreateRoom:
                    {
                        P.RoomBaseInfo info = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.RoomBaseInfo;
                        if (info == null) return;//无效消息
                        // A null or whitespace-only name rejects the request before an ID is
                        // allocated.
                        if (info.RoomName == null || info.RoomName.Trim() == String.Empty) return;
                        uint userID = msg.From;
                        info.CreateUserID = userID;

                        //获取唯一room id
                        uint roomID = CacheCreateRoom.GetUnusedID();
                        // An ID of 0 means no unused ID could be obtained, and the request is
                        // dropped.
                        if (roomID == 0) return;
                        info.RoomID = roomID;
                        List<uint> userIDs = null;
                        // InviteUsers is a comma-separated ID list. For example, "12,,x,34" gives
                        // [12, 34]: the empty entry is skipped, and "x" makes uint.Parse throw,
                        // which the empty catch swallows. A negative entry such as "-5" is dropped
                        // the same way.
                        if (info.InviteUsers!=null&&info.InviteUsers!=String.Empty)
                        {
                            string[] users = info.InviteUsers.Split(new string[] { "," }, StringSplitOptions.None);
                            // Cleared so that the invite list is not sent back out when info is
                            // serialized for the notifications below.
                            info.InviteUsers = null;
                            if (users != null)
                            {
                                userIDs = new List<uint>();
                                foreach (string user in users)
                                {
                                    if (user != String.Empty)
                                    {
                                        try
                                        {
                                            userIDs.Add(uint.Parse(user));
                                        }
                                        catch { }
                                    }
                                }
                            }
                        }
                        // The server sets the capacity to 500 and the group to -1, whatever the
                        // client sent.
                        info.MaxUsersCount = 500;
                        info.GroupID = -1;
                        DBO.CreateRoom(info, userIDs);
                        AddCondition ac = AddCondition.none;
                        // The byte condition is mapped explicitly: 1 gives proof, 2 gives forbid,
                        // and any other value, such as 0 or 7, gives none.
                        if (info.AddCondition == 1) ac = AddCondition.proof; else if (info.AddCondition == 2) ac = AddCondition.forbid;
                        RouterCacheRoom room = new RouterCacheRoom()
                        {
                            RoomID = roomID,
                            RoomName = info.RoomName,
                            CreateUserID = info.CreateUserID,
                            AddCondition = ac,
                            MaxUsersCount = info.MaxUsersCount
                        };
                        // The cache entry is created after the database row, using the same parsed
                        // invite list.
                        Cache.CreateRoom(room, userIDs, roomID);
                        
                        // The creator gets the full room info with From set to the new room ID.
                        SendMsgToUser(roomID,userID, CommandType.CreateRoom, Factory.XML.ConvertToArray(info));

                        // SendMsgToRoom checks that userID is an unbanned member of the new room
                        // and skips them as a recipient, so only the other members receive this.
                        SendMsgToRoom(userID,roomID, CommandType.RoomBaseInfo, Factory.XML.ConvertToArray(info));
                        break;
                    }
                // Join request: From is the requesting user and To is the room ID. A room with
                // condition none admits the user at once; proof stores a request and forwards it
                // to every admin; forbid or an unknown room does nothing.
                case BinaryMsg.InviteAddToUserAdmin:
                    {//管理员邀请收到时的通知
                        uint fromID = msg.From;
                        uint roomID = msg.To;
                        P.InviteMsg im = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.InviteMsg;
                        if (im == null) return;//无效消息
                        RouterCacheRoom cacheroom = Cache.GetRoom(roomID);
                        if (cacheroom == null) return;
                        
                        // The room name comes from the cache, replacing whatever name the client
                        // put in the invite.
                        im.RoomName = cacheroom.RoomName;

                        if (cacheroom.AddCondition == AddCondition.none)
                        {//无条件加入群
                            //添加用户到内存
                            RouterCacheRoomUser ru = new RouterCacheRoomUser()
                            {
                                UserID = fromID
                            };
                            // The new member record has Admin and Ban left at their default of
                            // false.
                            Cache.AddUserToRoom(roomID, ru);
                            DBO.AddUserToRoom(roomID, fromID, im.GroupID, false, im.RemarkName);

                            P.RoomBaseInfo info = new P.RoomBaseInfo();
                            info.RoomID = cacheroom.RoomID;
                            info.RoomName = cacheroom.RoomName;
                            info.CreateUserID = cacheroom.CreateUserID;
                            info.MaxUsersCount = cacheroom.MaxUsersCount;
                            info.GroupID = im.GroupID;
                            // This confirmation and the system message below go to the requester,
                            // with both From and To set to fromID.
                            info.RemarkName = im.RemarkName;
                            //发送加入群成功到fromID
                            SendMsgToUser(fromID, fromID, CommandType.RoomBaseInfo, Factory.XML.ConvertToArray(info));

                            //发送成功加入的提示
                            P.Message m = new P.Message();
                            m.SysMsg = true;
                            m.Content = "您已经加入群，可以和群成员聊天了！";
                            m.RoomID = roomID;
                            // The system message is sent as a RoomMsg tagged with roomID, but
                            // directly to the new member rather than through the room.
                            SendMsgToUser(fromID, fromID, CommandType.RoomMsg, Factory.XML.ConvertToArray(m));
                        }
                        else if (cacheroom.AddCondition == AddCondition.proof)
                        {//验证加入群
                            //添加fromID的验证消息到内存
                            Cache.AddRequestAddRoomProof(roomID, fromID, im.GroupID, im.RemarkName);

                            // Every cached admin of the room gets the request with From set to the
                            // requester; an admin who is not online does not get it stored,
                            // because IsSave is false.
                            KeyValuePair<uint, RouterCacheRoomUser>[] admins = Cache.GetRoomAdmins(roomID);
                            foreach (var admin in admins)
                            {
                                //群里所有管理员都会收到验证消息
                                SendMsgToUser(fromID, admin.Value.UserID, CommandType.RequestAddRoomMsg, Factory.XML.ConvertToArray(im));
                            }
                        }
                        break;
                    }
                // Admin decision on a join request: From is the deciding user, To is the room, and
                // im.UserID is the requester. The decision is acted on only when the result is
                // agree, the room exists, the sender is a cached admin of the room, and a stored
                // request exists for the requester.
                case (byte)CommandType.HandleInviteJoinRoom:
                    {
                        uint fromID = msg.From;
                        uint roomID = msg.To;
                        //处理验证邀请结果
                        P.InviteMsg im = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.InviteMsg;
                        if (im == null) return;//无效消息
                        if (im.Result != InviteResult.agree) return;
                        RouterCacheRoom cacheroom = Cache.GetRoom(roomID);
                        if (cacheroom == null) return;
                        im.RoomName = cacheroom.RoomName;
                        uint toID = im.UserID;
                        RouterCacheRoomUser ru= Cache.GetRoomUser(roomID,fromID);

                        if (ru == null || !ru.Admin) return;//当前操作用户 不是管理员
                        // This looks up the request that AddRequestAddRoomProof saved in the
                        // join-request handler, keyed by room and requester.
                        Proof proof= Cache.GetRequestAddRoomProof(roomID, toID);
                        if (proof == null)
                        {
                            //拒绝操作，但还没有验证，不处理
                            return;
                        }

                        Cache.AddUserToRoom(roomID, new RouterCacheRoomUser() { UserID = toID });
                        // The group and remark the requester chose when asking are taken from the
                        // Proof, not from the admin's message.
                        DBO.AddUserToRoom(roomID, toID, proof.GroupID, false, proof.RemarkName);

                        // The room info and the system message below go to the requester, with
                        // From set to the approving admin.
                        P.RoomBaseInfo info = new P.RoomBaseInfo();
                        info.RoomID = cacheroom.RoomID;
                        info.RoomName = cacheroom.RoomName;
                        info.CreateUserID = cacheroom.CreateUserID;
                        info.MaxUsersCount = cacheroom.MaxUsersCount;
                        info.RemarkName = proof.RemarkName;
                        info.GroupID = proof.GroupID;
                        //发送加入群成功到toID
                        SendMsgToUser(fromID, toID, CommandType.RoomBaseInfo, Factory.XML.ConvertToArray(info));

                        //发送成功加入的提示
                        P.Message m = new P.Message();
                        m.SysMsg = true;
                        m.Content = "您已经加入群，可以和群成员聊天了！";
                        m.RoomID = roomID;
                        SendMsgToUser(fromID, toID, CommandType.RoomMsg, Factory.XML.ConvertToArray(m));
                        break;
                    }
                // Command value 32 is accepted and ignored, just as the default case is.
                case 32:
                    break;
                // Direct add by an admin: the user IDs in AttachMsg are added without a request
                // step, whatever the room's AddCondition. A missing list, a sender who is not a
                // room admin, or an unknown room stops the operation.
                case (byte)CommandType.InviteAddRoom:
                    {
                        uint fromID = msg.From;
                        uint roomID = msg.To;
                        P.InviteMsg im = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.InviteMsg;
                        if (im == null) return;//无效消息
                        if (im.AttachMsg == null || im.AttachMsg == String.Empty) return;
                        RouterCacheRoomUser ru = Cache.GetRoomUser(roomID, fromID);
                        if (ru == null || !ru.Admin) return;//当前操作用户 不是管理员
                        List<uint> userIDs = null;
                        // Parsing follows the same rules as InviteUsers in room creation:
                        // "5,abc,,7" gives [5, 7].
                        string[] users = im.AttachMsg.Split(new string[]{","},StringSplitOptions.None);
                        im.AttachMsg = null;
                        if (users != null)
                        {
                            userIDs = new List<uint>();
                            foreach (string user in users)
                            {
                                if (user != String.Empty)
                                {
                                    try
                                    {
                                        userIDs.Add(uint.Parse(user));
                                    }
                                    catch { }
                                }
                            }
                        }
                        // Nothing parsable means nothing to add, so the request ends before the
                        // cache or database is touched.
                        if (userIDs == null || userIDs.Count == 0) return;
                        RouterCacheRoom room = Cache.GetRoom(roomID);
                        if (room == null) return;
                        // Both stores are updated before the loop below, so users skipped there
                        // are still room members.
                        Cache.AddUsersToRoom(roomID, userIDs);
                        DBO.AddUsersToRoom(roomID, userIDs);

                        
                        P.RoomBaseInfo info = new P.RoomBaseInfo();
                        info.AddCondition = (byte)room.AddCondition;
                        info.CreateUserID = room.CreateUserID;
                        info.RoomName = room.RoomName;
                        info.MaxUsersCount = room.MaxUsersCount;
                        info.GroupID = -1;
                        info.RoomID = roomID;
                        // One serialized RoomBaseInfo with GroupID -1 is shared by every added
                        // user's notification.
                        byte[] bs = Factory.XML.ConvertToArray(info);
                        
                        P.Collection operUsersCol = new P.Collection();
                        List<object> data = new List<object>();
                        operUsersCol.Data = data;
                        foreach (uint userID in userIDs)
                        {
                            RouterCacheUser curUser = Cache.GetUser(userID);
                            // Regular users are looked up first, then system users. An ID found in
                            // neither is not notified and is left out of the returned collection,
                            // although it was already added to the room.
                            if (curUser == null) curUser = Cache.GetSysUser(userID);

                            if (curUser != null)
                            {
                                // The shown visibility is PC's when PC is not hidden, otherwise
                                // APP's, and Hidden when the user has no Users entry. For example,
                                // if PC is Hidden and APP is visible, the APP value is used.
                                ShowType showType = ShowType.Hidden;
                                if (Users[userID] != null)
                                {
                                    if (Users[userID].PC_ShowType != ShowType.Hidden) showType = Users[userID].PC_ShowType;
                                    else showType = Users[userID].APP_ShowType;
                                }
                                P.RoomUser roomUser = new P.RoomUser()
                                {
                                    RoomID = roomID,
                                    HeadID = curUser.HeadID,
                                    ShowType = showType,
                                    UserID = userID,
                                    UserName = curUser.UserName
                                };
                                // Each added user is notified with From 0, which marks a
                                // server-originated message.
                                data.Add(roomUser);
                                //通知被添加的用户已加入群
                                SendMsgToUser(0,userID, CommandType.RoomBaseInfo, bs);
                            }
                        }
                        if (data.Count > 0)
                        {//给添加用户的人发送用户信息
                            // The admin receives one collection describing all notified users, and
                            // only if there was at least one.
                            SendMsgToUser(0,fromID, CommandType.GetRoomUserBaseInfos, Factory.XML.ConvertToArray(operUsersCol));
                        }
                        break;
                    }
                // Removal by an admin: To is the room and From must be a cached admin of it; the
                // payload names the user to remove.
                case BinaryMsg.DelUserFromRoom:
                    {
                        uint roomID = msg.To;
                        uint fromID = msg.From;
                        RouterCacheRoomUser ru = Cache.GetRoomUser(roomID, fromID);
                        if (ru == null || !ru.Admin) return;
                        P.RoomUser user = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.RoomUser;
                        // The room ID in the payload must match the room the message is addressed
                        // to, so an admin of one room cannot remove a member of another.
                        if (user == null || user.RoomID != msg.To) return;//无效操作
                        //将用户踢出群
                        Cache.DelUserFromRoom(user.RoomID, user.UserID);
                        DBO.DelUserFromRoom(user.RoomID, user.UserID);
                        // The broadcast below runs after the cache removal, so GetRoomUsers no
                        // longer lists the removed user; that user gets the same payload through
                        // the direct send that follows. From 0 lets the broadcast skip the sender
                        // membership check.
                        byte[] userbs = Factory.XML.ConvertToArray(user);

                        //.进行广播通知 用户已经被踢出群
                        SendMsgToRoom(0,user.RoomID, CommandType.DelUserFromRoom, userbs);
                        //直接发送给被踢出用户一个消息 目的是让群列表刷新
                        SendMsgToUser(fromID, user.UserID, CommandType.DelUserFromRoom, userbs);

                        break;
                    }
                // Admin role change: only a cached admin of the addressed room can change it, and
                // the payload's room must match.
                case BinaryMsg.SetUserAdminRole:
                    {
                        uint roomID = msg.To;
                        uint fromID = msg.From;
                        RouterCacheRoomUser opru = Cache.GetRoomUser(roomID, fromID);
                        if (opru == null || !opru.Admin) return;
                        P.RoomUser ur = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.RoomUser;
                        if (ur == null) return;
                        if (ur.RoomID != msg.To) return;
                        // The database update and the broadcast happen only when the cache accepts
                        // the change.
                        if (Cache.SetRoomAdmin(msg.To, ur.UserID, ur.Admin))
                        {
                            DBO.SetRoomAdmin(msg.To, ur.UserID, ur.Admin);
                            SendMsgToRoom(0, msg.To, CommandType.SetUserAdminRole, Factory.XML.ConvertToArray(ur));
                        }
                        // This prints whether or not the cache accepted the change.
                        Console.WriteLine("设置成功!");
                        break;
                    }
                // Member card change by an admin; the card is written to the database and
                // broadcast, with no cache update.
                case BinaryMsg.SetUserVcard:
                    {
                        uint roomID = msg.To;
                        uint fromID = msg.From;
                        RouterCacheRoomUser opru = Cache.GetRoomUser(roomID, fromID);
                        if (opru == null || !opru.Admin) return;
                        P.RoomUser ur = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.RoomUser;
                        if (ur == null || ur.RoomID != msg.To) return;
                        // A null card is stored and broadcast as an empty string.
                        if (ur.UserCard == null) ur.UserCard = "";
                        DBO.SetUserVcard(msg.To, ur.UserID, ur.UserCard);
                        SendMsgToRoom(0, msg.To, CommandType.SetUserVcard, Factory.XML.ConvertToArray(ur));
                        break;
                    }
                // Room settings change by an admin of the addressed room, with the payload's room
                // ID required to match.
                case BinaryMsg.SetRoomBaseInfo:
                    {
                        uint roomID= msg.To;
                        uint fromID = msg.From;
                        RouterCacheRoomUser opru = Cache.GetRoomUser(roomID, fromID);
                        if (opru == null || !opru.Admin) return;
                        P.RoomBaseInfo info = Factory.XML.ConvertToObject(msg.GetPayloadString()) as P.RoomBaseInfo;
                        if (info == null || info.RoomID != msg.To) return;
                        byte ac = info.AddCondition;

                        // Any condition byte above 2 is reset to 0 before it is stored; for
                        // example, 5 becomes 0.
                        if (ac > 2) ac = 0;
                        // Notice and remark are written only to the database; the cache keeps just
                        // the name and the add condition.
                        DBO.SetRoomBaseInfo(info.RoomID, info.RoomName, ac, info.Notice, info.Remark);
                        Cache.SetRoomBaseInfo(info.RoomID, info.RoomName, (AddCondition)ac);
                        SendMsgToRoom(0, msg.To, CommandType.SetRoomBaseInfo, Factory.XML.ConvertToArray(info));

                        break;
                    }
                #endregion
                // Command value 30 is accepted and ignored.
                case 30:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The whole message, header included, is serialized and stored under the recipient's ID.
        /// </summary>
        private void SaveOfflineMsg(uint userID, BinaryMsg msg)
        {
            offlineMsgClient.SaveOfflineMsg(userID, msg.ToArray());
        }

        /// <summary>
        /// The payload may be a Status, which updates the user's profile in the cache, and
        /// processing continues only if the object is a Presence. A Presence updates the sending
        /// side's connection and visibility, then is broadcast.
        /// </summary>
        private void OnUserStatus(byte[] clientID, BinaryMsg msg)
        {
            object obj = Factory.XML.ConvertToObject(msg.GetPayloadString());
            if (obj == null) return;
            if (obj is P.Status)
            {
                P.Status status = obj as P.Status;
                RouterCacheUser user = new RouterCacheUser()
                {
                    UserID = status.UserID,
                    UserName = status.UserName,
                    HeadID = status.HeadID,
                    AddCondition = status.AddCondition
                };
                
                // System users and regular users go into separate cache collections; OnUserStatus
                // broadcasts read them through GetSystemUsers and GetUnSystemUsers.
                if(status.SysUser) Cache.AddSysUser(user);
                else Cache.AddUser(user);
            }
            P.Presence presence = obj as P.Presence;
            if (presence == null) return;
            uint fromID = presence.UserID;
            // IDs outside the Users table are dropped, because they would index past its end.
            if (fromID > Users.Length-1) return;//无效的 userid,不处理
            
            bool isSysUser=presence.SysUser;
            
            // The first presence creates the entry with both sides hidden, so the side not being
            // updated stays hidden.
            if (Users[fromID] == null)
            {
                Users[fromID] = new RouterUser();
                Users[fromID].UserID = fromID;
                Users[fromID].APP_ShowType = ShowType.Hidden;
                Users[fromID].PC_ShowType = ShowType.Hidden;
            }
            // Only the side named by msg.APPClient is updated. Storing clientID is what lets
            // SendMsgToUser reach that session later.
            if (msg.APPClient)
            {
                Users[fromID].APP_ShowType = presence.ShowType;
                Users[fromID].APP_ServerId = clientID;
            }
            else
            {
                Users[fromID].PC_ShowType = presence.ShowType;
                Users[fromID].PC_ServerId = clientID;
            }
            RouterUser curUser= Users[fromID];
            // The broadcast value follows the same rule as delivery: PC's visibility unless it is
            // Hidden, in which case APP's value is used.
            if (curUser.PC_ShowType == ShowType.Hidden)
                presence.ShowType = curUser.APP_ShowType;

            // The flag is cleared before serialization, so recipients never see the system-user
            // marker.
            presence.SysUser = false;

            byte[] bs = Factory.XML.ConvertToArray(presence);

            // A system user's presence goes to every cached system user and every cached regular
            // user; a regular user's presence goes only to friends and rooms.
            if (isSysUser)
            {
                KeyValuePair<uint,RouterCacheUser>[] sysUsers= Cache.GetSystemUsers();
                foreach (var sysUser in sysUsers)
                {
                    SendMsgToUser(fromID, sysUser.Value.UserID, CommandType.Presence, bs);
                }
                KeyValuePair<uint, RouterCacheUser>[] unSystemUsers = Cache.GetUnSystemUsers();
                foreach (var unSystemUser in unSystemUsers)
                {
                    SendMsgToUser(fromID, unSystemUser.Value.UserID, CommandType.Presence, bs);
                }
            }
            else
            {
                // Each cached friend gets the presence with From set to the user, sent without
                // offline storage.
                KeyValuePair<uint, RouterCacheFriend>[] friends = Cache.GetFriends(presence.UserID);
                foreach (var friend in friends)
                {
                    SendMsgToUser(fromID,friend.Value.FriendID, CommandType.Presence, bs);
                }
                // Each entry's Value is a room ID; the PresenceRoom sent through SendMsgToRoom is
                // dropped for rooms where the user is banned or is no longer a member.
                KeyValuePair<uint, uint>[] rs = Cache.GetUserRooms(presence.UserID);
                foreach (var r in rs)
                {
                    P.PresenceRoom presR = new P.PresenceRoom();
                    presR.RoomID = r.Value;
                    presR.UserID = fromID;
                    presR.ShowType = presence.ShowType;
                    SendMsgToRoom(fromID, r.Value, CommandType.PresenceRoom, Factory.XML.ConvertToArray(presR));
                }
            }
        }
        /// <summary>
        /// Delivery rules: IDs past the table are dropped even when IsSave is set. A user with no
        /// entry gets the message stored only if IsSave is set. Otherwise the message goes to the
        /// PC connection when PC is visible, and to the APP connection when APP is visible, unless
        /// the PC is visible on the same connection. For example, PC Hidden and APP visible with
        /// IsSave true means the message is stored offline and also sent to the APP.
        /// </summary>
        private void SendMsgToUser(uint From, uint To, CommandType CmdType,byte[] Payload,bool ToRoom,bool IsSave=false)
        {
            if (To > Users.Length - 1) return;
            BinaryMsg msg = new BinaryMsg((byte)CmdType);
            msg.From = From;
            msg.To = To;
            msg.IsSave = IsSave;
            msg.ToRoom = ToRoom;
            msg.Payload = Payload;
            RouterUser user = Users[To];
            // No entry means the user has never sent a presence since start.
            if (user == null)
            {//不在线
                if (IsSave)
                    SaveOfflineMsg(To, msg);
                return;
            }
            // Storage depends only on the PC side, so a message can be both stored and delivered
            // live to the APP session.
            if (user.PC_ShowType==ShowType.Hidden && IsSave)
            {//不在线
                SaveOfflineMsg(To, msg);
            }
            
            if (user.PC_ShowType != ShowType.Hidden) MqServer.Send(user.PC_ServerId, msg.ToArray());
            // SequenceEqual compares the contents of the two connection IDs, so one send covers
            // both sessions when they share a connection.
            if (user.APP_ShowType != ShowType.Hidden && (user.PC_ShowType == ShowType.Hidden || !user.APP_ServerId.SequenceEqual(user.PC_ServerId)))
                MqServer.Send(user.APP_ServerId, msg.ToArray());//同一代理已发给该用户的所有会话
        }
        /// <summary>
        /// Overload for single-user notices: not room-tagged and never stored offline.
        /// </summary>
        private void SendMsgToUser(uint From, uint To, CommandType CmdType, byte[] Payload)
        {
            SendMsgToUser(From, To, CmdType, Payload, false, false);
        }
        /// <summary>
        /// A nonzero From must be an unbanned cached member of the room, or nothing is sent; From 0
        /// marks a server broadcast and skips that check. Every member except the sender gets the
        /// message with ToRoom set. For example, if member 7 posts to a room of {7, 9, 12}, the
        /// message goes to 9 and 12.
        /// </summary>
        private void SendMsgToRoom(uint From, uint RoomID, CommandType CmdType, byte[] Payload, bool IsSave = false)
        {
            
            if (From != 0)
            {
                RouterCacheRoomUser r= Cache.GetRoomUser(RoomID, From);
                if (r == null || r.Ban) return;
            }
            KeyValuePair<uint, RouterCacheRoomUser>[] rUsers = Cache.GetRoomUsers(RoomID);
            foreach (var u in rUsers)
            {
                // Skips the sender; with From 0, no member can match, assuming no user has ID 0.
                if (From == u.Value.UserID) continue;
                SendMsgToUser(From, u.Value.UserID, CmdType, Payload, true, IsSave);
            }
        }
        private void SendMsgToRoom(uint From, uint RoomID, CommandType CmdType, byte[] Payload)
        {
            SendMsgToRoom(From, RoomID, CmdType, Payload, false);
        }
        /// <summary>
        /// Startup order matters: the database marks everyone offline and the cache is opened and
        /// loaded before the receive handler is attached, since the handlers read the cache.
        /// </summary>
        public void Start()
        {
            DBO.SetDBAllUsersOffline();
            Cache.OpenNoSQL();
            Cache.LoadDBtoCache();
            // The null checks keep a second Start from creating another server or client, but the
            // database reset and cache reload run again on every call.
            if (MqServer == null)
            {
                MqServer = new MQServer(Port, ServerType.Router);
                MqServer.Receive += MqServer_Receive;
                MqServer.StartAsyncReceive();
            }
            if (offlineMsgClient == null)
            {
                offlineMsgClient = new OfflineMessageClient();
                // The offline message service is reached on the local host at OfflineMessagePort.
                offlineMsgClient.OpenConnection("localhost", OfflineMessagePort);
            }
        }
        /// <summary>
        /// Unsubscribes before disposing, so no receive callback runs against a disposed server.
        /// </summary>
        public void Stop()
        {
            if (MqServer != null)
            {
                MqServer.Receive -= MqServer_Receive;
                MqServer.Dispose();
                MqServer = null;
            }
            if (offlineMsgClient != null)
            {
                offlineMsgClient.CloseConnection();
                offlineMsgClient = null;
            }
            //重置所有用户状态
            for (int i = 0; i < Users.Length; i++)
            {
                // Entries and their connection IDs are kept; only visibility is reset, so after a
                // restart SendMsgToUser treats these users as offline until they send a new
                // presence.
                if (Users[i] != null)
                {
                    Users[i].PC_ShowType = ShowType.Hidden;
                    Users[i].APP_ShowType = ShowType.Hidden;
                }
            }
            // The cache is closed last, after nothing can receive or send any more.
            Cache.CloseNoSQL();
        }
    }
}
