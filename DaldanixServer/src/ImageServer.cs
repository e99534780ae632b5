/*
 * Serves chat images over a WebSocket endpoint at /Images. Each image is keyed by MD5 plus
 * extension and stored once under Images. An upload is written to a cache file named after the
 * session ID, with its state kept in session.Tag between messages, and is moved into Images once
 * its declared length has arrived. Downloads are served in blocks of at most 1024 bytes, starting
 * from a position the client sends.
 */
using System;
using System.IO;
using IMLibrary.BinaryPacket;
using IMLibrary.Server;
using WebSocketSharp;
using WebSocketSharp.Net;

namespace Daldanix.Server
{
    /// <summary>
    /// 聊天图片服务（ImageClientV1 的服务器端）：每条消息是一个 BinaryFileMsg。
    /// 上传：sendFileBefore 后，服务器以 sendFile{LastLength=位置} 索取数据，图片已存在时回 end（同一 MD5 只上传一次）；
    /// 下载：receivedFile{LastLength=位置}，服务器回 receivedFile{LastLength=块尾位置, 数据}。
    /// </summary>
    public class ImageServer : WebSocketService
    {
        private const string ImageFolder = "Images";
        private const string CacheFolder = "Images\\Cache";
        private const int BlockSize = 1024;

        public ImageServer(int port)
        {
            this.Path = "/Images";
            this.WSServer = new WebSocketSharp.Server.WebSocketServer(port);
            this.WSServer.KeepClean = true;
            // Each connection gets a new WebSocketSession tied back to this service, which is what
            // lets per-session upload state live in Tag.
            this.WSServer.AddWebSocketService(this.Path, () => { return new WebSocketSession(this); });
            this.WSServer.AuthenticationSchemes = AuthenticationSchemes.Basic;
            this.WSServer.Realm = "DaldaNix Server";
            // Basic authentication accepts one fixed account name; any other name gets no
            // credential.
            this.WSServer.UserCredentialsFinder = (ID) =>
            {
                if (ID.Name == "Daldanix")
                    return new NetworkCredential(ID.Name, "YOUR_PASSWORD");
                else
                    return null;
            };
        }

        public void Start()
        {
            // Both folders must exist before the first upload opens its cache file.
            // CreateDirectory does nothing if they already do.
            Directory.CreateDirectory(ImageFolder);
            Directory.CreateDirectory(CacheFolder);
            this.WSServer.Start();
        }

        public void Stop()
        {
            this.WSServer.Stop();
        }

        public override void OnMessage(WebSocketSession session, MessageEventArgs e)
        {
            // Anything shorter than the 65-byte header cannot be parsed, so the session is closed.
            BinaryFileMsg msg = e.RawData.Length < BinaryFileMsg.HeaderLength ? null : new BinaryFileMsg(e.RawData);
            if (msg == null)
            {
                this.Sessions.CloseSession(session.ID);
                return;
            }
            // GetFileName drops any directory part, so the path always names a file directly
            // inside Images.
            string file = ImageFolder + "\\" + System.IO.Path.GetFileName(msg.MD5 + msg.Extension);
            OfflineFileInfo info = session.Tag as OfflineFileInfo;

            if (msg.CommandType == BinaryFileCommandType.sendFileBefore)
            {
                if (File.Exists(file))
                {
                    // The image is already stored, so the client is told to stop before it sends
                    // any data.
                    msg.CommandType = BinaryFileCommandType.end;
                }
                else
                {
                    info = new OfflineFileInfo() { MD5 = msg.MD5, Extension = msg.Extension, Length = msg.Length };
                    info.FS = new FileStream(CacheFolder + "\\" + session.ID, FileMode.Create, FileAccess.Write);
                    session.Tag = info;
                    msg.CommandType = BinaryFileCommandType.sendFile;
                    msg.LastLength = 0;
                }
                // The reply is the incoming header with only the command and position changed, so
                // the MD5, extension and length echo back.
                this.Sessions.SendTo(msg.Header, session.ID);
            }
            else if (msg.CommandType == BinaryFileCommandType.sendFile && info != null && info.FS != null)
            {
                info.FS.Write(msg.Payload ?? new byte[0], 0, msg.PayloadLength);
                info.CurrLength += msg.PayloadLength;
                // The client chooses the block size. For example, Length 2500 with 1024-byte
                // payloads asks for positions 1024 and 2048, and the third payload brings
                // CurrLength to 2500 and finishes the upload.
                if (info.CurrLength < info.Length)
                {
                    msg = new BinaryFileMsg() { CommandType = BinaryFileCommandType.sendFile, LastLength = info.CurrLength };
                    this.Sessions.SendTo(msg.Header, session.ID);
                    return;
                }
                // 最后一块：客户端发完即结束，不再应答
                info.FS.Close();
                info.FS = null;
                // If Images already holds this image by now, the cached copy is deleted instead of
                // moved.
                if (File.Exists(file))
                    File.Delete(CacheFolder + "\\" + session.ID);
                else
                    File.Move(CacheFolder + "\\" + session.ID, file);
            }
            else if (msg.CommandType == BinaryFileCommandType.receivedFile && File.Exists(file))
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // The block is whatever remains, capped at 1024 bytes. For example, a
                    // 2500-byte file read at 2048 gives 452 bytes and the new position 2500; a
                    // request at 2500 gives 0 bytes and an end reply.
                    byte[] block = new byte[Math.Max(0, Math.Min(BlockSize, fs.Length - msg.LastLength))];
                    fs.Seek(msg.LastLength, SeekOrigin.Begin);
                    fs.Read(block, 0, block.Length);
                    msg.CommandType = block.Length > 0 ? BinaryFileCommandType.receivedFile : BinaryFileCommandType.end;
                    msg.Length = fs.Length;
                    msg.LastLength += block.Length;
                    msg.Payload = block;
                }
                this.Sessions.SendTo(msg.ToArray(), session.ID);
            }
            else
                this.Sessions.CloseSession(session.ID);
        }

        /// <summary>
        /// 未传完的上传丢弃
        /// </summary>
        public override void OnClose(WebSocketSession session, CloseEventArgs e)
        {
            OfflineFileInfo info = session.Tag as OfflineFileInfo;
            // FS is open only while an upload is in progress. It is cleared when the last block
            // arrives, so finished uploads are left untouched here.
            if (info != null && info.FS != null)
            {
                info.FS.Close();
                info.FS = null;
                File.Delete(CacheFolder + "\\" + session.ID);
            }
        }
    }
}
