/*
 * Moves one file between this client and a server over either a WebSocket or a UDP client, chosen
 * once in the constructor, and both transports feed the same packet handler. Once connected, a
 * sending client announces the file with a header-only message. It then answers each server
 * sendFile message by reading the next chunk from disk at the offset the server reports. A
 * receiving client asks for data at its current position and stores each arriving chunk. Disk
 * access goes through a block-sized buffer, so the file is read and appended one block at a time.
 * Completion or an end message raises the transmitted event and disposes the connection.
 */
using IMLibrary.BinaryPacket;
using WebSocketSharp;
using System;
using System.IO;
using System.Windows.Forms;

namespace Daldanix.FileTransmit
{
    public class ImageClientV1 : FileTransmitBaseV1
    {
        WebSocketSharp.WebSocket wsClient = null;
        IMLibrary.NetClient.UDPClient udpClient = null;
        /// <summary>
        /// Selects the WebSocket when true and UDP when false, both for connecting here and for
        /// every send in SendMsg.
        /// </summary>
        bool TCP = false;
        public ImageClientV1(TFileInfo tFileInfo, string serverIP, int Port, bool isSend,bool tcp)
            : base(tFileInfo, serverIP, Port, isSend)
        {
            // SendFile uses mtu to decide when the outgoing chunk must shrink to fit what remains
            // of the current block.
            mtu = 1024;
            TCP = tcp;
            if (TCP){
                if (wsClient == null)
                {
                    // The connection starts inside the constructor, so the handlers are attached
                    // before ConnectAsync and cannot miss the open event.
                    wsClient = new WebSocketSharp.WebSocket(string.Format("ws://{0}:{1}/Images", ServerIP, ServerPort));
                    // With preAuth set to true, the credentials go with the first handshake
                    // request rather than waiting for a challenge.
                    wsClient.SetCredentials("Daldanix", "YOUR_PASSWORD", true);
                    wsClient.OnOpen += WsClient_OnOpen;
                    wsClient.OnMessage += WsClient_OnMessage;
                    wsClient.ConnectAsync();
                }
            }
            else{
                if (udpClient == null)
                {
                    udpClient = new IMLibrary.NetClient.UDPClient();
                    udpClient.RecivedMsg += udpClient_RecivedMsg;
                    udpClient.Connected += udpClient_Connected;
                    // The UDP connection also starts at once, and udpClient_Connected leads to the
                    // same OnSocketConnected path as the WebSocket open event.
                    udpClient.Connect(ServerIP, ServerPort);
                }
            }

        }

        /// <summary>
        /// Tears down whichever transport was created. The UDP client is disconnected only if it
        /// still reports a connection, but it is shut down in either case.
        /// </summary>
        public override void Dispose(){
            base.Dispose();
            if (udpClient!=null){
                if (udpClient.IsConnect)
                    udpClient.Disconnect();
                udpClient.Shutdown();
            }
            if (wsClient != null)
                wsClient.Close();

        }

        void WsClient_OnMessage(object sender, MessageEventArgs e)
        {
            // WebSocket frames are passed on as raw bytes, so both transports share
            // PacketReceived.
            PacketReceived(e.RawData);
        }


        void WsClient_OnOpen(object sender, EventArgs e)
        {
            Console.WriteLine("conneced!");
            OnSocketConnected();
        }
        void WsClient_OnClose(object sender, CloseEventArgs e)
        {
            Console.WriteLine("conn close !");
        }

        void udpClient_Connected(object sender, IMLibrary.UDPEventArgs e)
        {
            OnSocketConnected();
        }

        /// <summary>
        /// Both transports continue here once the socket is up. A sender announces the file with a
        /// sendFileBefore header carrying length, MD5 and extension, then waits for the server to
        /// ask for data. A receiver immediately requests data from currGetPos.
        /// </summary>
        void OnSocketConnected()
        {
            Console.WriteLine("Connected!");
            OnConnected();
            if(IsSend){
                BinaryFileMsg fileMsg = new BinaryFileMsg();
                fileMsg.Length = TFileInfo.Length;
                fileMsg.CommandType = BinaryFileCommandType.sendFileBefore;
                fileMsg.MD5 = TFileInfo.MD5;
                fileMsg.Extension = TFileInfo.Extension;
                SendMsg(fileMsg.Header);
            }
            else{
                RequestSendFilePak();
            }
            
        }

        /// <summary>
        /// Dispatches one incoming message by command type. sendFileBefore only raises the
        /// before-transmit event, sendFile asks this side for the next chunk, receivedFile carries
        /// data for a receiver, and end finishes and disposes.
        /// </summary>
        void PacketReceived(byte[] data) {
            // Messages shorter than a header are dropped, so BinaryFileMsg is only built from at
            // least a full header's worth of bytes.
            if (data.Length < BinaryFileMsg.HeaderLength) {
                return;
            }
            Console.WriteLine("e.Data.Length" + data.Length);
            BinaryFileMsg fileMsg = new BinaryFileMsg(data);
            Console.WriteLine(fileMsg.PayloadLength);
            if (fileMsg != null)
            {
                if (fileMsg.CommandType == BinaryFileCommandType.sendFileBefore)
                {
                    OnTransmitBefore();
                }
                else if (fileMsg.CommandType == BinaryFileCommandType.sendFile)
                {
                    SendFile(fileMsg);
                }
                else if (fileMsg.CommandType == BinaryFileCommandType.receivedFile)
                {
                    ReceivedFileBlock(fileMsg);
                }
                else if (fileMsg.CommandType == BinaryFileCommandType.end)
                {
                     Console.WriteLine("over!");
                    OnTransmitted();
                    Dispose();
                }
            }
        }

        
        void udpClient_RecivedMsg(object sender, IMLibrary.UDPEventArgs e)
        {
           
            PacketReceived(e.Data);
           

        }
        

        /// <summary>
        /// Routes bytes to the transport picked in the constructor. If that client is null, the
        /// message is silently dropped.
        /// </summary>
        protected void SendMsg(byte[] data)
        {
            if (TCP){
                if(wsClient!=null)
                    wsClient.Send(data);
            }
            else
            {
                if (udpClient != null)    
                     udpClient.Send(data);
            }

        }


        /// <summary>
        /// Answers one server request with the next chunk. The incoming LastLength is the offset
        /// the server already holds and becomes the read position. The reply carries the offset
        /// just past the chunk.
        /// </summary>
        protected void SendFile(BinaryFileMsg fileMsg)
        {
            long lastLength = fileMsg.LastLength;
            // The server already has the whole file, so the transfer finishes without sending
            // anything.
            if (lastLength >= TFileInfo.Length)
            {
                OnTransmitted();
                Dispose();
                return;
            }

            // isTransmit makes the before-transmit event fire only once, on the first data
            // request.
            if (!isTransmit)
            {
                isTransmit = true;
                OnTransmitBefore();
            }


            // CurrRecLength counts bytes taken from the current block. At each multiple of
            // maxReadWriteFileBlock, including zero on the first call, a new block is loaded from
            // disk starting at lastLength.
            if (CurrRecLength % maxReadWriteFileBlock == 0)
            {
                CurrRecLength = 0;

                if (fileBlock == null)
                    fileBlock = new byte[maxReadWriteFileBlock];

                // Near the end of the file the block shrinks to exactly the remaining bytes, so
                // the read and the later copies stop at end of file.
                if (TFileInfo.Length - lastLength < maxReadWriteFileBlock)
                    fileBlock = new byte[TFileInfo.Length - lastLength];

                // The file is opened and closed for each block, so it is not held open between
                // requests.
                FS = new FileStream(TFileInfo.fullName, FileMode.Open, FileAccess.Read, FileShare.Read);
                FS.Seek(lastLength, System.IO.SeekOrigin.Begin);
                FS.Read(fileBlock, 0, fileBlock.Length);
                FS.Close();
                FS.Dispose();

            }

            // len is the position inside the block. Example: with a 2,500-byte final block and
            // 2,048 bytes already taken, 2,048 + 1,024 exceeds 2,500, so the buffer becomes 452
            // bytes.
            long len = CurrRecLength % maxReadWriteFileBlock;
            if (len + mtu > fileBlock.Length)
                buffer = new byte[fileBlock.Length - len];
            Buffer.BlockCopy(fileBlock, (int)len, buffer, 0, buffer.Length);


            // Both counters advance by the bytes actually copied, which keeps the file offset and
            // the in-block offset in step.
            lastLength += buffer.Length;

            CurrRecLength += buffer.Length;

            // A fresh sendFile message replaces the incoming one. It carries the new end offset,
            // the file's identity and the chunk as payload.
            fileMsg = new BinaryFileMsg();
            fileMsg.CommandType = BinaryFileCommandType.sendFile;
            fileMsg.LastLength = lastLength;
            fileMsg.Length = TFileInfo.Length;
            fileMsg.MD5 = TFileInfo.MD5;
            fileMsg.Extension = TFileInfo.Extension;
            fileMsg.Payload = buffer;
            Console.Write("文件：" + fileMsg.PayloadLength + ";");
            SendMsg(fileMsg.ToArray());
            TFileInfo.CurrLength = lastLength;

            OnTransmitting();

            // The transfer finishes right after the last chunk, without waiting for another
            // request.
            if (lastLength >= TFileInfo.Length)
            {
                OnTransmitted();
                Dispose();
            }
        }
        /// <summary>
        /// 接收文件块
        /// </summary>
        /// <param name="fileMsg"></param>
        private void ReceivedFileBlock(BinaryFileMsg fileMsg)
        {
           
            // Only a message whose end offset lies beyond currGetPos is accepted, so repeated or
            // stale chunks are ignored.
            if (fileMsg.LastLength > currGetPos)
            {
                // A new block starts at each block boundary, sized to the remaining bytes when
                // less than a full block is left.
                if (CurrRecLength % maxReadWriteFileBlock == 0)
                {
                    CurrRecLength = 0;
                    if (fileBlock == null)
                        fileBlock = new byte[maxReadWriteFileBlock];

                    if (TFileInfo.Length - currGetPos < maxReadWriteFileBlock)
                        fileBlock = new byte[TFileInfo.Length - currGetPos];
                }
                long len = CurrRecLength % maxReadWriteFileBlock;
                Buffer.BlockCopy(fileMsg.Payload, 0, fileBlock, (int)len, fileMsg.PayloadLength);
                // currGetPos takes the sender's end offset instead of adding the payload length.
                currGetPos = fileMsg.LastLength;
                CurrRecLength += fileMsg.PayloadLength;

                // The block is appended to the target file only when it is full or the file is
                // complete. The whole fileBlock array is written, which is why the last block was
                // sized to the remainder.
                if (CurrRecLength % maxReadWriteFileBlock == 0 || currGetPos == TFileInfo.Length)
                {
                    FS = new System.IO.FileStream(TFileInfo.fullName, System.IO.FileMode.Append,System.IO.FileAccess.Write, System.IO.FileShare.Read);
                    FS.Write(fileBlock, 0, fileBlock.Length);
                    FS.Flush();
                    FS.Close();
                    FS.Dispose();
                }

                TFileInfo.CurrLength = currGetPos;
                OnTransmitting();

                // After the last byte the transfer ends. Otherwise the next chunk is requested
                // from the new currGetPos, so data flows at one request per chunk.
                if (currGetPos >= TFileInfo.Length)
                {
                    OnTransmitted();
                    Dispose();
                }
                else  RequestSendFilePak();
            }
        }

        
        
        /// <summary>
        /// 请求发送文件块
        /// </summary>
        private void RequestSendFilePak()
        {
            // A header-only receivedFile message tells the peer where to continue. LastLength is
            // currGetPos, and length, MD5 and extension identify the file.
            BinaryFileMsg fileMsg = new BinaryFileMsg();
            fileMsg.CommandType = BinaryFileCommandType.receivedFile;
            fileMsg.Length = TFileInfo.Length;
            fileMsg.LastLength = currGetPos;
            fileMsg.MD5 = TFileInfo.MD5;
            fileMsg.Extension = TFileInfo.Extension;
            SendMsg(fileMsg.Header);
        }

        
                
    }
}
