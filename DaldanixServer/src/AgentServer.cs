/*
 * Bridges WebSocket chat clients to a message router and a local offline-message store. Start
 * opens a Dealer connection to the router, a Basic-authenticated WebSocket server on the "/Chats"
 * path and an offline-message client. OnMessage runs the login handshake, which records the user
 * in the PC or APP dictionary and sends its initial data. After login it decrypts and decompresses
 * each frame, then forwards it to the router, answers it from the database or drops it. Router
 * traffic returns through MqClient_Receive and is routed by its To field to whichever sessions
 * that user holds. Each outgoing copy is compressed and encrypted with the recipient's own
 * settings.
 */
using System;
using System.Text;
using System.Security.Principal;
using System.Collections.Generic;

using IMLibrary.BinaryPacket;
using IMLibrary.Server;
using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocketSharp.Server;
using IMLibrary.GZip;
using IMLibrary.Security;
using IMLibrary.ExZeroMQ;
using Daldanix.Factory;

using Daldanix.Enum;
using P;
using Daldanix.Server.MemoryObject;
using System.Linq;

namespace Daldanix.Server
{
    /// <summary>
    /// One instance serves all "/Chats" sessions; each WebSocketSession created in Start holds this
    /// object and calls back into OnOpen, OnMessage, OnError and OnClose.
    /// </summary>
    public class AgentServer : WebSocketService
    {
        /// <summary>
        /// Dealer connection to the router, identified by ServerID; chat, presence and relay
        /// traffic leaves and returns through it.
        /// </summary>
        MQClient MqClient;
        OfflineMessageClient offlineMsgClient;

        /// <summary>
        /// Logged-in desktop users keyed by user ID, at most one entry per ID; every read or write
        /// locks the dictionary itself because session callbacks and router receives run
        /// concurrently.
        /// </summary>
        Dictionary<uint, AgentUser> PC_Users = new Dictionary<uint, AgentUser>();
        /// <summary>
        /// Logged-in APP users, kept apart from PC_Users so one user ID can be connected from a PC
        /// and an APP at the same time.
        /// </summary>
        Dictionary<uint, AgentUser> APP_Users = new Dictionary<uint, AgentUser>();

        public AgentServer(string routerIP, int routerPort, string serverID, int agentPort)
        {
            this.RouterIP = routerIP;
            this.RouterPort = routerPort;
            this.ServerID = serverID;
            this.AgentPort = agentPort;
            this.Path = "/Chats";
            // The offline-message port starts at 2005 and can be changed through the property
            // before Start uses it.
            this.OfflineMessagePort = 2005;
        }

        #region Input config
        public string ServerID { get; private set; }
        public string RouterIP { get; private set; }
        public int RouterPort { get; private set; }
        public int AgentPort { get; set; }
        public int OfflineMessagePort { get; set; }
        #endregion      

        #region WebSocket
        /// <summary>
        /// Frames shorter than a header are dropped, and nothing is delivered while the WebSocket
        /// server is stopped; otherwise the message goes to the user named in its To field.
        /// </summary>
        void MqClient_Receive(object sender, MQEventArgs e)
        {
            if (e.Data.Length < BinaryMsg.HeaderLength) return;

            if (this.WSServer != null)
            {
                BinaryMsg msg = new BinaryMsg(e.Data);
                SendMessageToUser(msg.To, msg);
            }
        }

        /// <summary>
        /// Each component is created only while its field is null, so calling Start again leaves
        /// running parts untouched. The Receive handler is attached before Connect so no early
        /// router message is missed.
        /// </summary>
        public void Start()
        {
            if (MqClient == null)
            {
                MqClient = new MQClient();
                MqClient.Receive += new MQClient.ReceiveEventHandler(MqClient_Receive);
                MqClient.Connect(this.RouterIP, this.RouterPort, ClientType.Dealer, this.ServerID);
                MqClient.StartAsyncReceive();
            }

            if (this.WSServer == null)
            {
                this.WSServer = new WebSocketServer(this.AgentPort);
                this.WSServer.KeepClean = true;
                this.WSServer.AddWebSocketService<WebSocketSession>(Path, () => new WebSocketSession(this));
                this.WSServer.AuthenticationSchemes = AuthenticationSchemes.Basic;
                this.WSServer.Realm = "DaldaNix Server";
                // Basic authentication accepts only this one account name with its fixed password;
                // any other name returns null and the handshake is refused.
                this.WSServer.UserCredentialsFinder = ID =>
                {
                    var name = ID.Name;
                    return name == "Daldanix" ? new NetworkCredential(name, "<AGENT_PASSWORD>") : null;
                };

                this.WSServer.Start();
            }

            if (offlineMsgClient == null)
            {
                offlineMsgClient = new OfflineMessageClient();
                offlineMsgClient.OpenConnection("localhost", OfflineMessagePort);
            }
        }

        /// <summary>
        /// Unhooks the router handler before disposing the client so no callback reaches a
        /// half-stopped server, then empties both user dictionaries under their locks.
        /// </summary>
        public void Stop()
        {
            if (this.WSServer != null)
            {
                this.WSServer.Stop();
                this.WSServer = null;

            }

            if (this.MqClient != null)
            {
                MqClient.Receive -= new MQClient.ReceiveEventHandler(MqClient_Receive);

                MqClient.Dispose();
                MqClient = null;
            }

            if (offlineMsgClient != null)
            {
                offlineMsgClient.CloseConnection();
                offlineMsgClient = null;
            }

            lock (PC_Users)
            {
                PC_Users.Clear();
            }

            lock (APP_Users)
            {
                APP_Users.Clear();
            }
        }

        /// <summary>
        /// A null Tag means the session never logged in. A SessionID mismatch means a newer login
        /// for the same user has replaced this session. In both cases the user's offline state and
        /// dictionary entry are left alone.
        /// </summary>
        public override void OnClose(WebSocketSession session, WebSocketSharp.CloseEventArgs e)
        {
            AgentUser user = session.Tag as AgentUser;
            if (user == null || user.SessionID != session.ID) return;//已在别处登录
            // The user is marked offline in the database and announced to the router before being
            // removed from the dictionary for its client kind.
            int i = DBO.SetUserOffline(user.UserID);
            SendUserStatus(user, ShowType.Offline);
            Console.WriteLine("SetUserOffline:" + i);
            if (user != null && user.IsAPP)
            {
                lock (APP_Users)
                {
                    bool r = APP_Users.Remove(user.UserID);
                    Console.WriteLine(session.ID + ":is DisConnection!user delete:" + r);
                }
            }
            else if (user != null)
            {
                lock (PC_Users)
                {
                    bool r = PC_Users.Remove(user.UserID);
                    Console.WriteLine(session.ID + ":is DisConnection!user delete:" + r);
                }
            }
        }

        public override void OnOpen(WebSocketSession session)
        {
            Console.WriteLine(session.ID + ":is Connection!");
        }

        public override void OnError(WebSocketSession session, WebSocketSharp.ErrorEventArgs e)
        {
            Console.WriteLine("error:" + e.Message);
        }

        /// <summary>
        /// Used to end a session by ID, such as a rejected login or an older session replaced by a
        /// new one.
        /// </summary>
        void CloseSession(string ID)
        {
            this.Sessions.CloseSession(ID);
        }

        public override void OnMessage(WebSocketSession session, WebSocketSharp.MessageEventArgs e)
        {
            // Frames shorter than a header are ignored. The login command is handled on its own
            // branch; every other command needs a session that has already logged in.
            if (e.RawData.Length < BinaryMsg.HeaderLength) return;
            BinaryMsg msg = new BinaryMsg(e.RawData);
            msg.IsSave = false;
            if (msg.CommandType == (byte)CommandType.LoginAuth)
            {
                // Login payloads are decrypted without a per-user key, because the session's MD5
                // key is only derived after the password check succeeds.
                if (msg.Encrypt) msg.Payload = Encryption.Decrypt3DES(msg.Payload);
                if (msg.Compress) msg.Payload = Stream.Decompress(msg.Payload);
                Auth auth = XML.ConvertToObject(msg.GetPayloadString()) as Auth;
                if (auth == null)
                {
                    CloseSession(session.ID);
                    return;
                }

                // AuthID selects the stored record, and the supplied password must equal the
                // stored one. On a mismatch the client gets only a LogoutResponse header, and the
                // session is closed after a one-second pause.
                Auth storedAuth = DBO.GetUserAuth(auth.AuthID);
                if (storedAuth != null)
                {
                    if (storedAuth.Password != auth.Password)
                    {
                        msg.CommandType = (byte)CommandType.LogoutResponse;
                        msg.Encrypt = false;
                        msg.Compress = false;
                        SendMessageToSession(session.ID, msg.Header);

                        System.Threading.Thread.Sleep(1000);
                        CloseSession(session.ID);
                        return;
                    }
                    uint userID = storedAuth.UserID;

                    AgentUser au;
                    string ipAddress = session.Context.UserEndPoint.Address.ToString();
                    // The same message is reused as a payload-less LoginResponse addressed to the
                    // user; its header is either sent to a replaced session or published to the
                    // router.
                    msg.CommandType = (byte)CommandType.LoginResponse;
                    msg.Encrypt = false;
                    msg.Compress = false;
                    msg.To = userID;
                    #region userLogin
                    if (msg.APPClient)
                    {
                        lock (APP_Users)
                        {
                            // A second login of the same kind replaces the first. The entry's
                            // SessionID moves to the new session first, so the old session's
                            // OnClose sees a mismatch and does not mark the user offline. The old
                            // session then gets the LoginResponse header and is closed.
                            if (APP_Users.TryGetValue(userID, out au))
                            {
                                string oldSessionID = au.SessionID;
                                au.SessionID = session.ID;//旧会话关闭时用户已在新会话
                                SendMessageToSession(oldSessionID, msg.Header);
                                CloseSession(oldSessionID);
                            }
                            else
                            {
                                // A first login of this kind announces the LoginResponse header to
                                // the router and adds a fresh entry.
                                MqClient.Send(msg.Header);
                                au = new AgentUser();
                                APP_Users.Add(userID, au);
                            }
                        }
                    }
                    else
                    {
                        lock (PC_Users)
                        {
                            if (PC_Users.TryGetValue(userID, out au))
                            {
                                string oldSessionID = au.SessionID;
                                au.SessionID = session.ID;//旧会话关闭时用户已在新会话
                                SendMessageToSession(oldSessionID, msg.Header);
                                CloseSession(oldSessionID);
                            }
                            else
                            {
                                MqClient.Send(msg.Header);
                                au = new AgentUser();
                                PC_Users.Add(userID, au);
                            }
                        }
                    }
                    au.SessionID = session.ID;
                    au.UserID = userID;
                    // An MD5 hash of the stored password is the 3DES key for this user's later
                    // traffic in both directions.
                    au.PassowrdKey = Hasher.GetMD5Bytes(storedAuth.Password);
                    au.Encrypt = auth.Encrypt;
                    au.Compress = auth.Compress;
                    au.IsAPP = msg.APPClient;
                    // The Tag links the session to its user; OnClose and later messages depend on
                    // it.
                    session.Tag = au;
                    // If the socket closed while login was running, OnClose is called by hand. The
                    // Tag is now set and SessionIDs match, so the user is marked offline and
                    // removed instead of staying behind.
                    if (session.State != WebSocketState.Open) { OnClose(session, null); return; }//登录处理前已断开

                    au.ShowType = auth.ShowType;
                    au.UserName = storedAuth.UserName;
                    au.HeadID = storedAuth.HeadID;
                    au.SysUser = storedAuth.SysUser;

                    byte[] rnd = new byte[4];
                    using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) rng.GetBytes(rnd);
                    // Draws a one-time password between 100000 and 99999999. For example, a random
                    // value of 5 gives 100000 + 5 % 99900000 = 100005.
                    string dyn_password = (100000 + BitConverter.ToUInt32(rnd, 0) % 99900000).ToString();
                    DBO.UpdateLoginInfo(userID, dyn_password, ipAddress, auth.ShowType);
                    storedAuth.ShowType = auth.ShowType;

                    // The stored password is blanked before the record is serialized back to the
                    // client, which receives the one-time password instead.
                    storedAuth.Password = string.Empty;
                    storedAuth.DynPassword = dyn_password;
                    // The reply carrying the Auth record goes out under the LoginAuth command;
                    // SendMessageToUser applies the user's compression and encryption choices.
                    msg.CommandType = (byte)CommandType.LoginAuth;
                    msg.Payload = XML.ConvertToArray(storedAuth);
                    SendMessageToUser(au, msg);

                    // Each list is sent only when it is not empty, so a user with no groups, rooms
                    // or friends gets no message for that list.
                    List<Group> groups = DBO.GetGroups(userID);
                    if (groups.Count > 0)
                        SendMessageToUser(userID, CommandType.GroupList, new Collection(groups));

                    List<RoomGroup> roomGroups = DBO.GetRoomGroups(userID);
                    if (roomGroups.Count > 0)
                        SendMessageToUser(userID, CommandType.RoomGroupList, new Collection(roomGroups));

                    List<FriendBaseInfo> friendInfos = DBO.GetFriendBaseInfos(userID);
                    if (friendInfos.Count > 0)
                        SendMessageToUser(userID, CommandType.FriendBaseInfoList, new Collection(friendInfos));

                    List<RoomBaseInfo> roomInfos = DBO.GetRoomBaseInfos(userID);
                    if (roomInfos.Count > 0)
                        SendMessageToUser(userID, CommandType.RoomBaseInfoList, new Collection(roomInfos));

                    SendUserLoginedStatus(storedAuth, au.ShowType, au.IsAPP);

                    // Stored offline messages are parsed back into BinaryMsg frames and sent in
                    // the order returned; a null result means nothing is waiting.
                    KeyValuePair<long, byte[]>[] offlineMsgs = offlineMsgClient.GetOfflineMessages(au.UserID);
                    if (offlineMsgs != null)
                    {
                        foreach (KeyValuePair<long, byte[]> kvp in offlineMsgs)
                            SendMessageToUser(userID, new BinaryMsg(kvp.Value));
                    }
                    #endregion
                }
            }
            else
            {
                AgentUser user = session.Tag as AgentUser;
                // A non-login frame on a session with no logged-in user closes that session. A
                // frame whose From differs from the session's user is dropped silently.
                if (user == null) { CloseSession(session.ID); return; }
                if (user.UserID != msg.From) return;

                //解密包内容
                if (msg.Encrypt && msg.PayloadLength > 0) msg.Payload = Encryption.Decrypt3DES(msg.Payload, user.PassowrdKey);
                // Payloads are decrypted first and decompressed second, reversing the
                // compress-then-encrypt order used in SendMessageToUser.
                if (msg.Compress && msg.PayloadLength > 0) msg.Payload = Stream.Decompress(msg.Payload);

                Element ele;
                switch ((CommandType)msg.CommandType)
                {
                    case CommandType.Presence:
                        {
                            Presence psc = XML.ConvertToObject(msg.GetPayloadString()) as Presence;
                            if (psc == null) return;

                            // Presence is passed on only when it changes the user's state; an
                            // Offline presence from the client is ignored, since offline status is
                            // set in OnClose.
                            if (user.ShowType != psc.ShowType && psc.ShowType != ShowType.Offline)
                            {
                                user.ShowType = psc.ShowType;
                                SendUserStatus(user, psc.ShowType);
                            }
                        }
                        break;
                    #region SendM2X
                    case CommandType.Message:
                    case CommandType.RoomMsg:
                    case CommandType.InviteMessage:
                        ele = XML.ConvertToObject(msg.GetPayloadString()) as Element;
                        if (ele == null) return;

                        // The sender's ID, name, head ID and the timestamp are taken from the
                        // logged-in user and the server clock, replacing whatever the client put
                        // in the payload, before the element is forwarded to the router.
                        ele.From = user.UserID;
                        ele.FromName = user.UserName;
                        ele.FromHeadID = user.HeadID;
                        ele.DateTime = DateTime.Now.ToString();
                        msg.Payload = XML.ConvertToArray(ele);
                        MqClient.Send(msg.ToArray());
                        break;
                    #endregion
                    #region SendSyn
                    case CommandType.FeedbackRequest:
                    case CommandType.FeedbackResponse:
                    case CommandType.OperationFriendRequest:
                    case CommandType.OperationFriendResponse:
                    case CommandType.FindFriendList:
                    case CommandType.CreateRoom:
                    case CommandType.InviteJoinRoom:
                    case CommandType.HandleInviteJoinRoom:
                    case CommandType.InviteAddRoom:
                    case CommandType.DelUserFromRoom:
                    case CommandType.SetUserAdminRole:
                    case CommandType.SetUserVcard:
                    case CommandType.SetRoomBaseInfo:
                        // These commands go to the router with their decrypted, decompressed
                        // payload and no other change.
                        MqClient.Send(msg.ToArray());
                        break;
                    #endregion
                    #region SendStorage
                    case CommandType.RoomUserList:
                        // msg.To is treated as the room ID here; the member list is returned to
                        // the requester only when it is not empty.
                        List<RoomUser> roomUsers = DBO.GetRoomUsers(msg.To);
                        if (roomUsers.Count > 0)
                        {
                            msg.Payload = XML.ConvertToArray(new Collection(roomUsers));
                            SendMessageToUser(user, msg);
                        }
                        break;
                    case CommandType.SearchEntity:
                        Query qSearch = XML.ConvertToObject(msg.GetPayloadString()) as Query;
                        if (qSearch == null) return;
                        // Only user and room searches get answers, and only when there is at least
                        // one match; any other query class and any empty result produce no reply.
                        if (qSearch.QueryClass == QueryClass.Users)
                        {
                            List<QueryUser> queryUsers = DBO.QueryUsers(qSearch);
                            if (queryUsers.Count > 0)
                            {
                                QueryResult queryResult = new QueryResult();
                                queryResult.Results = new List<object>(queryUsers);
                                msg.Payload = XML.ConvertToArray(queryResult);
                                SendMessageToUser(user, msg);
                            }
                        }
                        else if (qSearch.QueryClass == QueryClass.Rooms)
                        {
                            List<QueryRoom> queryRooms = DBO.QueryRooms(qSearch);
                            if (queryRooms.Count > 0)
                            {
                                QueryResult queryResult = new QueryResult();
                                queryResult.Results = new List<object>(queryRooms);
                                msg.Payload = XML.ConvertToArray(queryResult);
                                SendMessageToUser(user, msg);
                            }
                        }
                        break;

                    #endregion
                    #region 多媒体上传/离线
                    case CommandType.UploadSingle:

                        InviteMsg im = XML.ConvertToObject(msg.GetPayloadString()) as InviteMsg;
                        if (im == null) return;
                        // An upload notice with no recipient (To of 0) is dropped; otherwise the
                        // sender fields are stamped from the session user before forwarding.
                        if (msg.To == 0) return;
                        im.UserID = user.UserID;
                        im.UserName = user.UserName;
                        im.HeadID = user.HeadID;
                        msg.Payload = XML.ConvertToArray(im);
                        MqClient.Send(msg.ToArray());
                        break;
                    #endregion
                    #region inviteFriend
                    case CommandType.InviteAddFriend:
                    case CommandType.InviteRejectFriend:
                        InviteMsg tim = XML.ConvertToObject(msg.GetPayloadString()) as InviteMsg;
                        if (tim == null) return;
                        // Friend invitations and rejections are forwarded only when a recipient is
                        // set; a To of 0 is dropped without a reply.
                        if (msg.To != 0)
                        {
                            tim.UserID = user.UserID;
                            tim.UserName = user.UserName;
                            tim.HeadID = user.HeadID;
                            msg.Payload = XML.ConvertToArray(tim);
                            MqClient.Send(msg.ToArray());
                        }
                        break;
                    #endregion
                    // These commands are accepted but produce no action and no reply.
                    case CommandType.Acquire://访客申请
                        break;
                    case CommandType.Visitor://访客
                        break;
                    case CommandType.AskAndAnswer://问答
                        break;
                    case CommandType.FileTransEngine:
                        break;
                }
            }
        }
        #endregion

        #region userMethods
        /// <summary>
        /// Serializes obj to XML as the payload of a new message of the given command and delivers
        /// it to every session the user holds.
        /// </summary>
        public void SendMessageToUser(uint userID, CommandType cmdType, Object obj)
        {
            byte[] pay = XML.ConvertToArray(obj);
            BinaryMsg msg = new BinaryMsg();
            msg.CommandType = (byte)cmdType;
            msg.Payload = pay;

            SendMessageToUser(userID, msg);
        }

        /// <summary>
        /// A user with both a PC and an APP entry gets one copy on each session. Each lock is held
        /// while that copy is sent.
        /// </summary>
        public void SendMessageToUser(uint userID, BinaryMsg msg)
        {
            AgentUser user;
            lock (PC_Users)
            {
                if (PC_Users.TryGetValue(userID, out user))
                    SendMessageToUser(user, msg);
            }

            lock (APP_Users)
            {
                if (APP_Users.TryGetValue(userID, out user))
                    SendMessageToUser(user, msg);
            }
        }

        /// <summary>
        /// Copies each dictionary's values with ToArray under its lock, then iterates the copy.
        /// </summary>
        public void Broadcast(BinaryMsg msg)
        {
            lock (PC_Users)
            {
                foreach (AgentUser user in PC_Users.Values.ToArray())
                    SendMessageToUser(user, msg);
            }
            lock (APP_Users)
            {
                foreach (AgentUser user in APP_Users.Values.ToArray())
                    SendMessageToUser(user, msg);
            }
        }

        public void SendMessageToUser(AgentUser user, BinaryMsg msg)
        {
            // The flags are then reset so they describe only what is done for this recipient.
            msg = new BinaryMsg(msg.ToArray());//每个会话各自压缩加密，调用者的消息不变
            msg.Compress = false;
            msg.Encrypt = false;

            if (msg != null && msg.Payload != null && msg.PayloadLength > 0)
            {
                // Only payloads over 512 bytes are compressed, and only when the user asked for
                // it. A 300-byte payload for a user with both options is encrypted but not
                // compressed.
                if (user.Compress && msg.PayloadLength > 512)
                {
                    msg.Payload = Stream.Compress(msg.Payload);
                    msg.Compress = true;
                }

                if (user.Encrypt)
                {
                    msg.Payload = Encryption.Encrypt3DES(msg.Payload, user.PassowrdKey);
                    msg.Encrypt = true;
                }
            }

            SendMessageToSession(user.SessionID, msg.ToArray());
        }

        public void SendMessageToSession(string sessionID, byte[] data)
        {
            // Sending is skipped silently when there are no sessions or the data is null or empty.
            if (Sessions != null && data != null && data.Length > 0)
                Sessions.SendTo(data, sessionID);
        }
        #endregion

        #region SendStatus
        /// <summary>
        /// Publishes the user's new presence to the router, tagged with the user's client kind.
        /// </summary>
        void SendUserStatus(AgentUser user, ShowType showType)
        {
            Presence presence = new Presence();
            presence.ShowType = showType;
            presence.UserID = user.UserID;
            presence.SysUser = user.SysUser;
            BinaryMsg msg = new BinaryMsg((byte)CommandType.Presence);
            msg.APPClient = user.IsAPP;
            msg.SetPayloadString(XML.ConvertToString(presence));
            MqClient.Send(msg.ToArray());
        }

        /// <summary>
        /// Announces a completed login to the router with the user's profile fields. The stored
        /// AddCondition maps 1 to Allow and 2 to Deny, and any other value, such as 0, to Ask.
        /// </summary>
        void SendUserLoginedStatus(Auth auth, ShowType showType, bool isAPP)
        {
            Status status = new Status();
            status.ShowType = showType;
            status.UserID = auth.UserID;
            status.SysUser = auth.SysUser;
            status.UserName = auth.UserName;
            status.HeadID = auth.HeadID;
            AddCondition ac = AddCondition.Ask;
            if (auth.AddCondition == 1) ac = AddCondition.Allow;
            else if (auth.AddCondition == 2) ac = AddCondition.Deny;
            status.AddCondition = ac;
            BinaryMsg msg = new BinaryMsg((byte)CommandType.Status);
            msg.APPClient = isAPP;
            msg.SetPayloadString(XML.ConvertToString(status));
            MqClient.Send(msg.ToArray());
        }
        #endregion
    }
}
