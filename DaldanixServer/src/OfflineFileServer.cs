/*
 * Serves offline file transfers over a WebSocket endpoint that requires Basic authentication.
 * Clients upload a file in chunks into a cache folder and fetch stored files back chunk by chunk.
 * One instance handles every connection. Each connection's open stream and byte count live in
 * session.Tag; the first FileBegin or GetFile packet creates them, and they are released when the
 * transfer ends or the connection closes. An upload is written to the cache folder under its MD5
 * plus extension and is moved into the offline folder only once the declared length has arrived.
 * Start must run before clients can connect.
 */
#region Using Directives

using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using IMLibrary.BinaryPacket;
using IMLibrary.Server;
using WebSocketSharp;
using WebSocketSharp.Net;
using WebSocketSharp.Server;
using Timer = System.Timers.Timer;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;

#endregion

namespace Daldanix.Server
{
	public class OfflineFileServer : WebSocketService
	{
        private const string OfflineFolder = "OfflineFiles";
        private const string CacheFolder = "OfflineFiles\\Cache";

        /// <summary>
        /// Command bytes carried in FilePacket.CommandType; every reply reuses the incoming packet
        /// and replaces only this byte.
        /// </summary>
        private const byte CommandFileBegin = 1;
        private const byte CommandGetFile = 2;
        private const byte CommandSendingFile = 3;
        private const byte CommandFileDone = 4;
        private const byte CommandFileCache = 5;

        private Timer TimerFileServer = null;
        private bool IsCheck = false;
		
		public OfflineFileServer(Int32 port) : base()
        {
            this.Path = "/OfflineFiles";
            this.WSServer = new WebSocketSharp.Server.WebSocketServer(port);
            this.WSServer.KeepClean = true;
            // Each connection gets its own WebSocketSession, but all of them share this instance,
            // which is why per-transfer state is kept in session.Tag rather than in fields.
            this.WSServer.AddWebSocketService(this.Path, () => { return new WebSocketSession(this); });
            this.WSServer.AuthenticationSchemes = AuthenticationSchemes.Basic;
            this.WSServer.Realm = "DaldaNix Server";
            // Basic-auth lookup: only the one fixed account name yields a credential; any other
            // name returns null, so that login is refused.
            this.WSServer.UserCredentialsFinder = (ID) =>
            {
                string name = ID.Name;
                if (name == "Daldanix")  //中继验证帐户和密码
                    return new NetworkCredential(name, "YOUR_PASSWORD");
                else
                    return null;
            };

        }
        
		public void Start()
		{
            // Both folders are created up front because uploads open files in the cache folder and
            // move them into the offline folder without checking that either exists.
            DirectoryInfo FolderDirecInfo = new DirectoryInfo(OfflineFolder);
            if (!FolderDirecInfo.Exists)
                FolderDirecInfo.Create();

            DirectoryInfo CacheDirecInfo = new DirectoryInfo(CacheFolder);
            if (!CacheDirecInfo.Exists)
                CacheDirecInfo.Create();

            // The timer is created and hooked once; later calls to Start only re-enable it, unless
            // Stop or Dispose has released it.
            if (TimerFileServer == null)  //定时处理
            {
                TimerFileServer = new Timer();
                TimerFileServer.Elapsed += new ElapsedEventHandler(TimerFileServer_Elapsed);
            }
            TimerFileServer.Interval = 2000;
            TimerFileServer.Enabled = true;

            this.WSServer.Start();
        }
		
		public override void OnClose(WebSocketSession session, CloseEventArgs e)
        {
            OfflineFileInfo Info = session.Tag as OfflineFileInfo;
            if (Info != null)
            {
                bool IsErr = false;
                // A shortfall against the declared length marks an interrupted upload. For
                // example, a 10,000-byte file closed after 6,000 bytes leaves a partial cache
                // file, which is deleted so that a later FileBegin for the same MD5 is not
                // answered with FileCache.
                if (Info.CurrLength < Info.Length)
                    IsErr = true;
                // The stream is closed before the delete because this session still holds the
                // cache file open for writing.
                CloseFileStream(Info.FS);
                if (IsErr)
                {
                    string cacheFile = CacheFolder + "\\" + System.IO.Path.GetFileName(Info.MD5 + Info.Extension);
                    if (File.Exists(cacheFile))
                        File.Delete(cacheFile);  //删除不完整文件
                }
            }
        }
		
		public override void OnMessage(WebSocketSession session, MessageEventArgs e)
        {
            // Anything shorter than a packet header cannot be parsed, so the connection is
            // dropped.
            if (e.RawData.Length < FilePacket.HeaderLength)
            {
                this.Sessions.CloseSession(session.ID);
            }
            else
            {
                FilePacket Packet = new FilePacket(e.RawData);
                if (Packet.CommandType == CommandFileBegin)
                {
                    // Upload start: the payload must hold a complete BinaryFileMsg carrying the
                    // MD5, extension and declared length.
                    if (Packet.PayloadLength < BinaryFileMsg.HeaderLength)
                    {
                        this.Sessions.CloseSession(session.ID);
                        return;
                    }

                    BinaryFileMsg FileMsg = new BinaryFileMsg(Packet.Payload);
                    // GetFileName keeps only the last path segment of the client-supplied name, so
                    // both paths point directly inside their folders.
                    string file = OfflineFolder + "\\" + System.IO.Path.GetFileName(FileMsg.MD5 + FileMsg.Extension);
                    string cacheFile = CacheFolder + "\\" + System.IO.Path.GetFileName(FileMsg.MD5 + FileMsg.Extension);
                    // A final file with this name means the same content is already stored, so the
                    // upload is skipped and the client gets FileDone.
                    if (File.Exists(file))
                    {
                        Packet.CommandType = CommandFileDone;
                        this.Sessions.SendTo(Packet.Header, session.ID);
                        Thread.Sleep(1000);//客户端先收完回复再关闭
                        this.Sessions.CloseSession(session.ID);
                    }
                    else if (File.Exists(cacheFile))
                    {
                        // A cache file with this name means another upload is running or was left
                        // behind; the client is told FileCache and disconnected rather than
                        // sharing that file.
                        Packet.CommandType = CommandFileCache;
                        this.Sessions.SendTo(Packet.Header, session.ID);
                        Thread.Sleep(1000);//客户端先收完回复再关闭
                        this.Sessions.CloseSession(session.ID);
                    }
                    else
                    {
                        OfflineFileInfo FileInfo = new OfflineFileInfo();
                        FileInfo.MD5 = FileMsg.MD5;
                        FileInfo.Extension = FileMsg.Extension;
                        FileInfo.Length = FileMsg.Length;
                        // The cache file was just found absent, so Append starts writing at byte
                        // 0; Length is the client's declared total, which later decides
                        // completion.
                        FileInfo.FS = new FileStream(cacheFile,
                                FileMode.Append, FileAccess.Write, FileShare.Read);
                        session.Tag = FileInfo;

                        // The SendingFile reply opens the data phase for this session.
                        Packet.CommandType = CommandSendingFile;
                        this.Sessions.SendTo(Packet.Header, session.ID);
                    }
                }
                else if (Packet.CommandType == CommandSendingFile) //存储用户发的文件
                {
                    // Data arriving without an accepted FileBegin has no stream to write to, so
                    // the session is closed.
                    OfflineFileInfo FileInfo = session.Tag as OfflineFileInfo;
                    if (FileInfo == null)
                    {
                        this.Sessions.CloseSession(session.ID);
                        return;
                    }

                    FileInfo.FS.Write(Packet.Payload, 0, Packet.PayloadLength);
                    FileInfo.CurrLength += Packet.PayloadLength;

                    Console.WriteLine(FileInfo.Length.ToString() + ":" + FileInfo.CurrLength.ToString());

                    // Completion compares received bytes with the declared length. For example, a
                    // declared 5,000 sent as 4,096 plus 904 finishes on the second chunk.
                    if (FileInfo.CurrLength >= FileInfo.Length)
                    {
                        FileInfo.FS.Flush();
                        CloseFileStream(FileInfo.FS);

                        //文件保存成功，修改路径
                        string file = OfflineFolder + "\\" + System.IO.Path.GetFileName(FileInfo.MD5 + FileInfo.Extension);
                        string cacheFile = CacheFolder + "\\" + System.IO.Path.GetFileName(FileInfo.MD5 + FileInfo.Extension);
                        // Another session may have completed the same file since FileBegin; it is
                        // removed because File.Move throws when the destination exists.
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                            Thread.Sleep(500);
                        }
                        if (File.Exists(cacheFile))
                            File.Move(cacheFile, file);  //修改路径

                        Packet.CommandType = CommandFileDone;
                        this.Sessions.SendTo(Packet.Header, session.ID);

                        Thread.Sleep(1000);//客户端先收完回复再关闭
                        this.Sessions.CloseSession(session.ID); //释放资源
                    }
                    else
                    {
                        // Each chunk that leaves the total short is acknowledged with a
                        // SendingFile header.
                        Packet.CommandType = CommandSendingFile;
                        this.Sessions.SendTo(Packet.Header, session.ID);
                    }
                }
                else if (Packet.CommandType == CommandGetFile) //获取服务器文件
                {
                    // Download: the first GetFile packet names the file and opens it; every
                    // GetFile packet, the first included, then sends the next chunk.
                    if (session.Tag == null)  //首次获取
                    {
                        if (Packet.PayloadLength < BinaryFileMsg.HeaderLength)
                        {
                            this.Sessions.CloseSession(session.ID);
                            return;
                        }

                        BinaryFileMsg FileMsg = new BinaryFileMsg(Packet.Payload);
                        string file = OfflineFolder + "\\" + System.IO.Path.GetFileName(FileMsg.MD5 + FileMsg.Extension);

                        // An unknown file ends the session with no reply.
                        if (!File.Exists(file))
                        {
                            this.Sessions.CloseSession(session.ID);
                            return;
                        }

                        OfflineFileInfo FileInfo = new OfflineFileInfo();
                        FileInfo.FS = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read);
                        session.Tag = FileInfo;
                    }

                    OfflineFileInfo Info = session.Tag as OfflineFileInfo;
                    if (Info == null)
                    {
                        this.Sessions.CloseSession(session.ID);
                        return;
                    }

                    // The last chunk is sized to the remaining bytes. With a 10,000-byte file and
                    // a 4,096-byte buffer, the reads are 4,096, 4,096, then a new 1,808-byte
                    // buffer.
                    if (Info.buffer.Length > Info.FS.Length - Info.CurrLength)
                        Info.buffer = new byte[Info.FS.Length - Info.CurrLength];

                    Info.FS.Read(Info.buffer, 0, Info.buffer.Length); //读取文件
                    Packet.Payload = Info.buffer;

                    Info.CurrLength += Info.buffer.Length;

                    // One chunk goes out per GetFile packet received, so the client's requests
                    // pace the download.
                    this.Sessions.SendTo(Packet.ToArray(), session.ID);

                    // After the final chunk a FileDone header follows, then the stream and the
                    // connection are closed.
                    if (Info.CurrLength >= Info.FS.Length)
                    {
                        Packet.CommandType = CommandFileDone;
                        this.Sessions.SendTo(Packet.Header, session.ID);

                        CloseFileStream(Info.FS);

                        this.Sessions.CloseSession(session.ID); //释放资源
                    }
                }
            }
        }
        
		/// <summary>
		/// Closes and disposes a stream, accepting null for sessions that never opened one.
		/// </summary>
		private void CloseFileStream(FileStream FS)
        {
            if (FS != null)
            {
                FS.Close();
                FS.Dispose();
                FS = null;
            }
        }
        /// <summary>
        /// Stops the server and disposes the timer; unlike Stop, it does not detach the Elapsed
        /// handler.
        /// </summary>
        public void Dispose()
        {
            if (this.WSServer != null)
                this.WSServer.Stop();
            if (TimerFileServer != null)
            {
                TimerFileServer.Enabled = false;
                TimerFileServer.Dispose();
                TimerFileServer = null;
            }
        }

        /// <summary>
        /// Nulling the timer lets a later Start build a fresh one.
        /// </summary>
        public void Stop()
        {
            if (this.WSServer != null)
                this.WSServer.Stop();

            if (TimerFileServer != null)
            {
                TimerFileServer.Elapsed -= TimerFileServer_Elapsed;
                TimerFileServer.Enabled = false;
                TimerFileServer.Close();
                TimerFileServer.Dispose();
                TimerFileServer = null;
            }
        }

        private void TimerFileServer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (IsCheck)
                return;
            IsCheck = true;

            IsCheck = false;
        }
    }
}
