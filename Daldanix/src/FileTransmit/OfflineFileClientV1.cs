/*
 * Uploads a file to, or downloads one from, a server at the OfflineFiles WebSocket path, one chunk
 * per server message. The constructor only prepares the socket; Start connects and arms a watchdog
 * that cancels if no connection opens within about six seconds. On open, a sender announces the
 * file, then answers each sendFile packet with the next chunk read sequentially from disk. A
 * receiver requests data, writes each receivedFile payload to a cache file and replies with the
 * packet header. When the length is reached or the server sends over, a receiver moves the cache
 * file onto the target path, and the socket, stream and timer are released.
 */
using IMLibrary.BinaryPacket;
using WebSocketSharp;
using System;
using System.IO;
using System.Timers;

namespace Daldanix.FileTransmit
{
    public class OfflineFileClientV1 : FileTransmitBaseV1
    {
        Timer timer=null;
        WebSocketSharp.WebSocket wsClient = null;
        /// <summary>
        /// The open handler sets this flag. The watchdog in Start cancels the transfer if it is
        /// still false.
        /// </summary>
        bool Connectioned = false;
        public OfflineFileClientV1(TFileInfo tFileInfo, string serverIP, int port, bool isSend)
            : base(tFileInfo, serverIP, port, isSend)
        {
             // Chunks are at most 20,000 bytes, and Start sizes buffer to this value.
             mtu = 20000;
            tFileInfo.IsSend = IsSend;
            if (!isSend )
            {
                 // A receiver needs the ReceivedFile and FileCache folders, relative to the
                 // working directory, before the cache path is used.
                 System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo("ReceivedFile");
                if (!dInfo.Exists)
                    dInfo.Create();
                dInfo = null;
                 dInfo = new System.IO.DirectoryInfo("FileCache");
                if (!dInfo.Exists)
                    dInfo.Create();
                dInfo = null;
                CacheFile = GetCacheFile(this.TFileInfo.MD5);
            }

            // The socket is only created here; the connection waits for Start.
            if (wsClient == null)
            {
                wsClient = new WebSocketSharp.WebSocket(string.Format("ws://{0}:{1}/OfflineFiles", serverIP, port));
                wsClient.SetCredentials("Daldanix", "YOUR_PASSWORD", true);
                wsClient.OnOpen += WsClient_OnOpen;
                wsClient.OnMessage += WsClient_OnMessage;
            }

        }
        /// <summary>
        /// Builds the cache path for an MD5 and throws ArgumentException if the name would resolve
        /// outside the FileCache folder, for example through ..\ segments. Both the check and the
        /// returned relative path resolve against the current directory.
        /// </summary>
        private static string GetCacheFile(string md5)
        {
            string baseDir = Path.GetFullPath("FileCache");
            string path = Path.GetFullPath(Path.Combine("FileCache", md5 ?? ""));
            if (!string.Equals(path, baseDir, StringComparison.OrdinalIgnoreCase)
                && !path.StartsWith(baseDir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid cache file name.", "md5");
            return "FileCache\\" + md5;
        }
        /// <summary>
        /// 其它客户端正在传输文件事件
        /// </summary>
        public event TransmitEventHandler ElseTransmiting;
        /// <summary>
        /// Raised when the server reports an elseTransmiting packet.
        /// </summary>
        protected virtual void OnElseTransmiting()
        {
            if (ElseTransmiting != null)
                ElseTransmiting(this, new fileTransmitEvnetArgs(this.TFileInfo));
        }



        /// <summary>
        /// Connects, sizes buffer to mtu, then ticks once per second. count first equals 5 on the
        /// sixth tick, so about six seconds after Start the transfer is cancelled if the open
        /// handler has not run. In both cases the timer then stops and disposes itself.
        /// </summary>
        public void Start()
        {
            wsClient.ConnectAsync();
            buffer = new byte[mtu];
            int count = 0;
            timer = new Timer();
            timer.Interval = 1000;
            timer.Elapsed += (s, e) =>
                {
                    if (count == 5)
                    {
                        if (!Connectioned)
                        {
                            Console.WriteLine("connecte filad!");
                            CancelTransmit();
                        }
                        count = 0;
                        ((Timer)s).Enabled = false;
                        ((Timer)s).Dispose();
                    }
                    count++;
                };
            timer.Enabled = true;
        }
        void WsClient_OnMessage(object sender, MessageEventArgs e)
        {
           
            // Messages shorter than a FilePacket header are dropped before parsing.
            if (e.RawData.Length < FilePacket.HeaderLength)
            {
                return;
            }
            FilePacket packet = new FilePacket(e.RawData);
            switch (packet.CommandType)
            {
                // sendFile asks for the next chunk. The first request opens the source file and
                // raises the before-transmit event. Reads are sequential with no seek, so the
                // stream position has to match CurrLength.
                case  FilePacketCommandType.sendFile:
                    if( FS==null){
                       FS = new FileStream(this.TFileInfo.fullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                       OnTransmitBefore();
                    }
                    // The last chunk shrinks to the bytes left. Example: a 50,000-byte file goes
                    // out as 20,000, 20,000, then a 10,000-byte buffer.
                    if (buffer.Length > FS.Length - TFileInfo.CurrLength)
                        buffer = new byte[FS.Length - TFileInfo.CurrLength];
                    FS.Read(buffer, 0, buffer.Length);
                    // The incoming packet is reused as the reply: its header is kept and the
                    // payload is replaced.
                    packet.Payload = buffer;
                    TFileInfo.CurrLength += buffer.Length;
                    wsClient.Send(packet.ToArray());
                    OnTransmitting();
                    Console.WriteLine("上传:" + TFileInfo.Length + ":" + TFileInfo.CurrLength);
                    
                    break;
                case  FilePacketCommandType.receivedFile:
                    // FileMode.Create truncates any earlier cache when the first chunk arrives, so
                    // a download here always starts from zero.
                    if (FS == null)
                        FS = new FileStream(CacheFile, FileMode.Create, FileAccess.Write, FileShare.Read);
                    FS.Write(packet.Payload, 0, packet.PayloadLength);
                    TFileInfo.CurrLength += packet.PayloadLength;
                    // Each written chunk is answered by sending its header back, one reply per
                    // chunk.
                    wsClient.Send(packet.Header);
                    OnTransmitting();
                    if (TFileInfo.CurrLength >= TFileInfo.Length)
                        OnTransmited();
                    break;
                case FilePacketCommandType.elseTransmiting:
                    OnElseTransmiting();
                    break;
                case FilePacketCommandType.over:
                    OnTransmited();
                    break;
            }
        }

        /// <summary>
        /// For a receiver, closes the cache stream so the file can be moved, deletes any existing
        /// target, waits 500 ms, then moves the cache into place. CancelTransmit runs before the
        /// transmitted event, so the socket and timer are already closed when handlers see it.
        /// </summary>
        private void OnTransmited()
        {
            if (!IsSend)
            {
                CloseFileStream();

                if (File.Exists(TFileInfo.fullName))
                {
                    File.Delete(TFileInfo.fullName);
                    System.Threading.Thread.Sleep(500);
                }
                if (File.Exists(CacheFile))
                    File.Move(CacheFile, TFileInfo.fullName);
            }
            CancelTransmit();
            Console.WriteLine("over!");
            OnTransmitted();
        }

        /// <summary>
        /// Marks the connection for the watchdog. A sender wraps a BinaryFileMsg header with MD5,
        /// extension and length in a sendFileBefore packet, while a receiver asks for data.
        /// </summary>
        void WsClient_OnOpen(object sender, EventArgs e)
        {
            Connectioned = true;
            Console.WriteLine("conneced!");
            if (IsSend)
            {
                FilePacket packet = new FilePacket();
                packet.CommandType = FilePacketCommandType.sendFileBefore;
                BinaryFileMsg fileMsg = new BinaryFileMsg();
                fileMsg.MD5 = TFileInfo.MD5;
                fileMsg.Extension = TFileInfo.Extension;
                fileMsg.Length = TFileInfo.Length;
                packet.Payload = fileMsg.Header;
                wsClient.Send(packet.ToArray());
            }
            else
            {
                RequestSendFilePak();
            }

        }
        void WsClient_OnClose(object sender, CloseEventArgs e)
        {
            Console.WriteLine("conn close !");
        }

        /// <summary>
        /// 请求发送文件块
        /// </summary>
        private void RequestSendFilePak()
        {
            // Only requests made before the cache stream exists carry a BinaryFileMsg header that
            // identifies the file by MD5 and extension. Later requests set no payload.
            FilePacket packet = new FilePacket();
            packet.CommandType = FilePacketCommandType.receivedFile;
            if(FS==null){
                BinaryFileMsg fileMsg = new BinaryFileMsg();
                fileMsg.MD5 = TFileInfo.MD5;
                fileMsg.Extension = TFileInfo.Extension;
                packet.Payload = fileMsg.Header;
            }
            wsClient.Send(packet.ToArray());
        }
        /// <summary>
        /// Each resource is checked for null and then cleared, so repeated calls do nothing
        /// further.
        /// </summary>
        public void CancelTransmit()
        {
            if (wsClient != null){
                wsClient.Close();
                wsClient = null;
            }
            CloseFileStream();

            if (timer != null)
            {
                timer.Enabled = false;
                timer.Close();
                timer.Dispose();
                timer = null;
            }
        }
    }
}
