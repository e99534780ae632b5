/*
 * Client for the chat proxy over WebSocket. ReadyLogin opens a socket and sends the encrypted
 * login. Incoming frames go through Received, which decrypts, decompresses and parses the XML,
 * then raises one event per command. Send needs the MyAuth that arrives with the LoginAuth reply,
 * and it encrypts payloads with the MD5 of the login password. The ws field holds the current
 * socket, and handlers compare against it so a replaced socket raises nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Daldanix.Enum;
using Daldanix.Factory;
using IMLibrary.BinaryPacket;
using IMLibrary.GZip;
using IMLibrary.Security;
using WebSocketSharp;

namespace Daldanix.APPClient
{
    public delegate void MsgClientEventHandler(object sender, MsgClientEventArgs e);

    /// <summary>
    /// 消息事件参数
    /// </summary>
    public class MsgClientEventArgs : EventArgs
    {
        /// <summary>
        /// The parsed payload: a single object or a list, depending on the command.
        /// </summary>
        public object Obj { get; set; }
        /// <summary>
        /// From and To are copied from the message header, or set to 0 when an event has no
        /// message.
        /// </summary>
        public uint From { get; set; }
        public uint To { get; set; }
    }

    /// <summary>
    /// 消息客户端：经代理服务器 /Chats 收发 BinaryMsg，负载为 XML；事件可能在任意线程上触发
    /// </summary>
    public class MsgClient
    {
        private readonly string host;
        private readonly int port;
        /// <summary>
        /// The current proxy socket, or null when disconnected; it is replaced on each login.
        /// </summary>
        private WebSocket ws;
        /// <summary>
        /// MD5 of the login password, used as the 3DES key for payloads after login.
        /// </summary>
        private byte[] key;

        public MsgClient(string host, int port)
        {
            this.host = host;
            this.port = port;
            RegisterIP = host;
            // The register port is fixed here; only the host follows the proxy until the
            // properties are set.
            RegisterPort = 9001;
        }

        #region 设置与状态
        /// <summary>
        /// 注册服务器地址与端口
        /// </summary>
        public string RegisterIP { get; set; }
        public int RegisterPort { get; set; }

        /// <summary>
        /// 登录后自己的信息
        /// </summary>
        public P.Auth MyAuth { get; private set; }

        public bool IsConnection
        {
            // True only while a socket exists and is Open; this is not the same as logged in,
            // which also needs MyAuth.
            get { return ws != null && ws.ReadyState == WebSocketState.Open; }
        }
        #endregion

        #region 事件
        public event MsgClientEventHandler Disconnected, ConnectOutTime, RecivedUserRegister, Logined, LoginElse, LoginFailed,
            RecivedBlacklists, RecivedElseData, RecivedFriendBaseInfos, RecivedFriendPresences, RecivedGroups, RecivedRoomBaseInfos,
            RecivedRoomFriendPresences, RecivedRoomGroups, RecivedSystemMsg, RecivedUserMsg, RecivedRoomMsg, RecivedCreateRoom,
            RecivedRoomData, RecivedSetRoomManger, RecivedSetRoomUserCard, RecivedSetRoomBaseInfo, RecivedDelRoomUser, RecivedExitRoom,
            RecivedQueryUsers, RecivedQueryRooms, RecivedRequestAddFriend, RecivedInviteAddRoom, RecivedRequestAddRoom;

        private void Raise(MsgClientEventHandler handler, object obj, BinaryMsg msg = null)
        {
            if (handler != null)
                handler(this, new MsgClientEventArgs { Obj = obj, From = msg == null ? 0 : msg.From, To = msg == null ? 0 : msg.To });
        }
        #endregion

        #region 登录与连接
        /// <summary>
        /// 连接代理服务器并登录
        /// </summary>
        public void ReadyLogin(string userID, string password, ShowType showType)
        {
            // Any previous socket is closed first, which raises Disconnected if one was open.
            Disconnect();
            key = Hasher.GetMD5Bytes(password);
            var auth = new P.Auth { AuthID = userID, Password = password, ShowType = showType, Encrypt = true, Compress = true };
            // The socket is held in a local so the handlers below can tell whether it is still the
            // current one.
            WebSocket socket = ws = Open(host, port, "/Chats", "Daldanix", "<AGENT_PASSWORD>");
            socket.OnMessage += (s, e) => Received(new BinaryMsg(e.RawData));
            // Fires only if this socket is still current. Disconnect clears ws before closing, so
            // a deliberate close does not raise Disconnected twice.
            socket.OnClose += (s, e) => { if (ws == socket) { ws = null; Raise(Disconnected, null); } };
            Task.Run(() =>
            {
                // Connect blocks, so it runs on a pool thread and the caller returns at once.
                socket.Connect();
                if (socket.ReadyState != WebSocketState.Open) { if (ws == socket) { ws = null; Raise(ConnectOutTime, null); } return; }
                var msg = new BinaryMsg((byte)CommandType.LoginAuth) { Encrypt = true };
                // The login payload is XML encrypted with the one-argument Encrypt3DES rather than
                // with key, and it is never compressed.
                msg.Payload = Encryption.Encrypt3DES(XML.ConvertToArray(auth));
                socket.Send(msg.ToArray());
            });
        }

        public void Disconnect()
        {
            WebSocket socket = ws;
            if (socket == null) return;
            ws = null;
            // Clearing MyAuth makes Send drop everything until the next LoginAuth reply.
            MyAuth = null;
            socket.Close();
            Raise(Disconnected, null);
        }

        private static WebSocket Open(string host, int port, string path, string user, string password)
        {
            var socket = new WebSocket(string.Format("ws://{0}:{1}{2}", host, port, path));
            // The preAuth flag sends the credentials with the first handshake request.
            socket.SetCredentials(user, password, true);
            socket.WaitTime = TimeSpan.FromSeconds(5);
            return socket;
        }
        #endregion

        #region 发送
        /// <summary>
        /// 向代理服务器发送命令；To 为用户或群的ID
        /// </summary>
        public void Send(CommandType cmd, uint to, object obj)
        {
            WebSocket socket = ws;
            // Before login completes, or after disconnecting, nothing is sent and no error is
            // raised.
            if (socket == null || MyAuth == null) return;
            var msg = new BinaryMsg((byte)cmd) { From = MyAuth.UserID, To = to };
            if (obj != null)
            {
                msg.Payload = XML.ConvertToArray(obj);
                // Payloads over 512 bytes are compressed before encryption, the reverse of the
                // order in which Received undoes them. For example, 600 bytes of XML are
                // compressed, flagged, then encrypted, while 300 bytes are only encrypted.
                if (msg.PayloadLength > 512) { msg.Payload = Stream.Compress(msg.Payload); msg.Compress = true; }
                msg.Payload = Encryption.Encrypt3DES(msg.Payload, key);
                msg.Encrypt = true;
            }
            // If the socket stopped being open between the checks, the message is dropped
            // silently.
            if (socket.ReadyState == WebSocketState.Open) socket.Send(msg.ToArray());
        }

        public void SetChangeShowType(ShowType showType)
        {
            if (MyAuth != null) Send(CommandType.Presence, 0, new P.Presence { UserID = MyAuth.UserID, ShowType = showType });
        }

        public void SendMessage(P.Element element, uint userID)
        {
            Send(CommandType.Message, userID, element);
        }

        public void SendRoomMessage(P.Element element, uint roomID)
        {
            // Writes the room ID into the caller's element before it is serialized.
            element.RoomID = roomID;
            Send(CommandType.RoomMsg, roomID, element);
        }

        public void Query(P.Query query)
        {
            Send(CommandType.SearchEntity, 0, query);
        }

        public void CreateRoom(P.RoomBaseInfo room)
        {
            Send(CommandType.CreateRoom, 0, room);
        }

        /// <summary>
        /// 管理员把用户加入群，userIDs 为 "id,id"
        /// </summary>
        public void InviteAddRoom(uint roomID, string userIDs)
        {
            // The comma-separated IDs travel in AttachMsg.
            Send(CommandType.InviteAddRoom, roomID, new P.InviteMsg { AttachMsg = userIDs });
        }

        /// <summary>
        /// 注册新用户，结果由 RecivedUserRegister 送回；注册服务器随后关闭连接
        /// </summary>
        public void UserRegister(P.UserRegister user)
        {
            // This socket is separate from ws, so it never affects IsConnection or the
            // Disconnected event.
            WebSocket socket = Open(RegisterIP, RegisterPort, "/RegisterUser", "reguser", "<REGISTER_PASSWORD>");
            socket.OnMessage += (s, e) =>
            {
                var msg = new BinaryMsg(e.RawData);
                // The reply is decrypted with the one-argument Decrypt3DES, matching how the
                // request was encrypted.
                if (msg.Encrypt) msg.Payload = Encryption.Decrypt3DES(msg.Payload);
                Raise(RecivedUserRegister, XML.ConvertToObject(msg.GetPayloadString()), msg);
            };
            Task.Run(() =>
            {
                socket.Connect();
                // A failed connection raises the same ConnectOutTime event used by login.
                if (socket.ReadyState != WebSocketState.Open) { Raise(ConnectOutTime, null); return; }
                var msg = new BinaryMsg((byte)CommandType.RegisterRequest) { Encrypt = true };
                msg.Payload = Encryption.Encrypt3DES(XML.ConvertToArray(user));
                socket.Send(msg.ToArray());
            });
        }
        #endregion

        #region 接收
        private void Received(BinaryMsg msg)
        {
            // Decryption comes first, then decompression, undoing Send's order; empty payloads
            // skip both steps.
            if (msg.Encrypt && msg.PayloadLength > 0) msg.Payload = Encryption.Decrypt3DES(msg.Payload, key);
            if (msg.Compress && msg.PayloadLength > 0) msg.Payload = Stream.Decompress(msg.Payload);
            string xml = msg.GetPayloadString();
            // obj is the payload parsed as one object; list commands parse the same XML again with
            // ConvertToObjects.
            object obj = XML.ConvertToObject(xml);
            switch ((CommandType)msg.CommandType)
            {
                case CommandType.LoginAuth:
                    // Setting MyAuth here is what enables Send.
                    MyAuth = obj as P.Auth;
                    Raise(Logined, obj, msg);
                    break;
                case CommandType.LogoutResponse: Raise(LoginFailed, null, msg); break;
                case CommandType.LoginResponse: Raise(LoginElse, null, msg); break;
                case CommandType.GroupList: Raise(RecivedGroups, XML.ConvertToObjects(xml), msg); break;
                case CommandType.RoomGroupList: Raise(RecivedRoomGroups, XML.ConvertToObjects(xml), msg); break;
                case CommandType.FriendBaseInfoList:
                case CommandType.AddUser: Raise(RecivedFriendBaseInfos, XML.ConvertToObjects(xml), msg); break;
                case CommandType.RoomBaseInfoList:
                case CommandType.RoomBaseInfo: Raise(RecivedRoomBaseInfos, XML.ConvertToObjects(xml), msg); break;
                case CommandType.Presence: Raise(RecivedFriendPresences, XML.ConvertToObjects(xml), msg); break;
                case CommandType.PresenceRoom: Raise(RecivedRoomFriendPresences, obj, msg); break;
                case CommandType.Message:
                case CommandType.RoomUserMsg: Raise(RecivedUserMsg, obj, msg); break;
                case CommandType.RoomMsg: Raise(RecivedRoomMsg, obj, msg); break;
                // A created room raises two events: one with the parsed object, and one feeding
                // the room base-info handlers with the list form.
                case CommandType.CreateRoom:
                    Raise(RecivedCreateRoom, obj, msg);
                    Raise(RecivedRoomBaseInfos, XML.ConvertToObjects(xml), msg);
                    break;
                case CommandType.RoomUserList:
                case CommandType.GetRoomUserBaseInfos: Raise(RecivedRoomData, XML.ConvertToObjects(xml), msg); break;
                case CommandType.SetUserAdminRole: Raise(RecivedSetRoomManger, obj, msg); break;
                case CommandType.SetUserVcard: Raise(RecivedSetRoomUserCard, obj, msg); break;
                case CommandType.SetRoomBaseInfo: Raise(RecivedSetRoomBaseInfo, obj, msg); break;
                case CommandType.DelUserFromRoom:
                    var user = obj as P.RoomUser;
                    // The removal of the logged-in user is raised as RecivedExitRoom. Any other
                    // member, or a payload that is not a RoomUser, is raised as
                    // RecivedDelRoomUser.
                    Raise(user != null && MyAuth != null && user.UserID == MyAuth.UserID ? RecivedExitRoom : RecivedDelRoomUser, obj, msg);
                    break;
                case CommandType.SearchEntity:
                    List<object> results = XML.ConvertToObjects(xml);
                    if (results == null) break;
                    // If any result is a room, only the rooms are raised; otherwise the user
                    // results are raised, possibly as an empty list.
                    if (results.Exists(o => o is P.QueryRoom)) Raise(RecivedQueryRooms, results.FindAll(o => o is P.QueryRoom).ConvertAll(o => (P.QueryRoom)o), msg);
                    else Raise(RecivedQueryUsers, results.FindAll(o => o is P.QueryUser).ConvertAll(o => (P.QueryUser)o), msg);
                    break;
                case CommandType.InviteAddUserForAdd: Raise(RecivedRequestAddFriend, obj, msg); break;
                case CommandType.RequestAddRoomMsg: Raise(RecivedRequestAddRoom, obj, msg); break;
                // Unmatched commands still reach listeners through RecivedElseData with the parsed
                // object.
                default: Raise(RecivedElseData, obj, msg); break;
            }
        }
        #endregion
    }
}
