/*
 * Handles account registration over a Basic-authenticated WebSocket at "/RegisterUser". Each
 * connection gets one request: the payload is decoded, given an ID from the free-ID pool, stored
 * through DBO, and answered with the encrypted record. The session is closed two seconds after the
 * first message, whatever its outcome.
 */
using System;

using IMLibrary.BinaryPacket;
using IMLibrary.Server;
using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocketSharp.Server;
using IMLibrary.GZip;
using IMLibrary.Security;
using Daldanix.Factory;

using Daldanix.Enum;
using P;
using System.Threading;

namespace Daldanix.Server
{
    public class RegisterUserServer : WebSocketService
    {
        #region WebSocket
        public RegisterUserServer()
        {
            this.Path = "/RegisterUser";
        }

        public override void OnClose(WebSocketSession session, WebSocketSharp.CloseEventArgs e)
        {
        }

        public override void OnOpen(WebSocketSession session)
        {
            Console.WriteLine(session.ID + ":is Connection!");
        }

        public override void OnError(WebSocketSession session, WebSocketSharp.ErrorEventArgs e)
        {
            Console.WriteLine("error:" + e.Message);
        }
        void CloseSession(string ID)
        {
            this.Sessions.CloseSession(ID);
        }

        /// <summary>
        /// Any frame that passes the length check ends its session after two seconds, even when its
        /// command is not RegisterRequest.
        /// </summary>
        public override void OnMessage(WebSocketSession session, WebSocketSharp.MessageEventArgs e)
        {
            if (e.RawData.Length < BinaryMsg.HeaderLength) return;
            BinaryMsg msg = new BinaryMsg(e.RawData);
            if (msg.CommandType == (byte)CommandType.RegisterRequest)
            {
                if (msg.Encrypt)
                {
                    // The request payload is decrypted without a per-user key, since the client
                    // has no account yet.
                    msg.Payload = Encryption.Decrypt3DES(msg.Payload);
                }

                if (msg.Compress)
                {
                    msg.Payload = Stream.Decompress(msg.Payload);
                }

                UserRegister ur = XML.ConvertToObject(msg.GetPayloadString()) as UserRegister;
                if (ur == null)
                {
                    CloseSession(session.ID);
                    return;
                }

                // A missing or empty user name closes the session at once without a reply.
                if (ur.UserName == null || ur.UserName == string.Empty)
                {
                    CloseSession(session.ID);
                    return;
                }

                uint uid = CacheRegisterUser.GetUnusedID();
                // When the ID pool is empty, the handler returns without a reply or the delayed
                // close.
                if (uid == 0) return;
                ur.UserID = uid;

                int result = DBO.RegisterUser(ur);
                if (result > 0)
                {
                    // The password is cleared before the record is returned, and the reply is
                    // always 3DES-encrypted and never compressed.
                    ur.Password = null;
                    msg.Compress = false;
                    msg.Encrypt = false;
                    msg.Payload = XML.ConvertToArray(ur);
                    msg.Payload = Encryption.Encrypt3DES(msg.Payload);
                    msg.Encrypt = true;
                    Sessions.SendTo(msg.ToArray(), session.ID);
                }
            }
            Thread.Sleep(2000);
            CloseSession(session.ID);
        }

        public void Start(int port)
        {
            if (this.WSServer == null)
            {
                this.WSServer = new WebSocketServer(port);
                this.WSServer.KeepClean = true;
                this.WSServer.AddWebSocketService<WebSocketSession>(Path, () => new WebSocketSession(this));
                this.WSServer.AuthenticationSchemes = AuthenticationSchemes.Basic;
                this.WSServer.Realm = "DaldaNix Server";
                // Only this one account name with its fixed password passes Basic authentication;
                // any other name is refused.
                this.WSServer.UserCredentialsFinder = ID =>
                {
                    var name = ID.Name;
                    return name == "reguser" ? new NetworkCredential(name, "<REGISTER_PASSWORD>") : null;
                };

                this.WSServer.Start();
            }
        }

        public void Stop()
        {
            if (this.WSServer != null)
            {
                this.WSServer.Stop();
                this.WSServer = null;
            }
        }
        #endregion
    }
}
