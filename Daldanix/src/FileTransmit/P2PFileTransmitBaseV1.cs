/*
 * Transfers one file between two peers over the P2PClientV1 connection, with the receiver pulling
 * data. The receiver sends receivedFile requests, and the sender answers each one with a single
 * sendFile chunk. A request that carries an offset makes the sender seek there, which is how a
 * resumed transfer continues from an existing cache file; a plain request continues sequentially.
 * The receiver appends chunks to a cache file named by MD5 and moves it onto the target path when
 * done. A once-per-second timer watches currGetPos, re-sends a full request after six ticks
 * without progress, and finishes a sender that has sent everything.
 */
using IMLibrary;
using IMLibrary.BinaryPacket;
using IMLibrary.NetClient;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Timers;

namespace Daldanix.FileTransmit
{
    /// <summary>
    /// P2P文件传输基础类
    /// </summary>
    public class P2PFileTransmitBaseV1 : P2PClientV1
    {

        #region 变量属性
        Timer timer;

        #endregion

        #region 变量
        /// <summary>
        /// Bytes transferred so far. For a sender this is the offset of the next read; for a
        /// receiver it is the bytes written to the cache. It is also the offset that requests
        /// carry.
        /// </summary>
        protected long currGetPos = 0;
        public TFileInfo TFileInfo = new TFileInfo();
        protected string CacheFile = "";
        protected FileStream FS = null;
        protected byte[] buffer = null;
        /// <summary>
        /// The value of currGetPos at the last tick that saw progress, used to detect stalls.
        /// </summary>
        private long currLength = 0;
        /// <summary>
        /// Ticks counted since progress was last seen.
        /// </summary>
        private int RetryCount = 0;
        private bool _IsSend = false;
        #endregion

        #region 属性
        public bool IsSend
        {
            get { return _IsSend; }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 离线文件
        /// </summary>
        public event TransmitEventHandler OfflineFile;

        public void OnOfflineFile()
        {
            if (OfflineFile != null)
            {
                OfflineFile(this, new fileTransmitEvnetArgs(TFileInfo));
            }
        }

        /// <summary>
        /// 传输完成事件
        /// </summary>
        public event TransmitEventHandler Transmitted;

        protected virtual void OnFileTransmitted()
        {
            if (Transmitted != null)
            {
                Transmitted(this, new fileTransmitEvnetArgs(TFileInfo));
            }
        }

        /// <summary>
        /// 允许继续传输文件事件
        /// </summary>
        public event TransmitEventHandler AllowResume;

        protected virtual void OnFileAllowResume()
        {
            if (AllowResume != null)
            {
                AllowResume(this, new fileTransmitEvnetArgs(TFileInfo));
            }
        }
        /// <summary>
        /// 取消传输文件事件
        /// </summary>
        public event TransmitEventHandler Cancel;

        protected virtual void OnFileTransmitCancel()
        {
            if (Cancel != null)
            {
                Cancel(this, new fileTransmitEvnetArgs(TFileInfo));
            }
        }

        /// <summary>
        /// 出错
        /// </summary>
        public event TransmitEventHandler Error;

        protected virtual void OnFileTransmitError()
        {
            if (Error != null)
            {
                Error(this, new fileTransmitEvnetArgs(TFileInfo));
            }
        }
        /// <summary>
        /// 传输中
        /// </summary>
        public event TransmitEventHandler Transmitting;
        protected virtual void OnFileTransmitting()
        {
            if (Transmitting != null)
            {
                // Progress is copied into TFileInfo only when someone is subscribed.
                TFileInfo.CurrLength = currGetPos;
                Transmitting(this, new fileTransmitEvnetArgs(TFileInfo));
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// A receiver creates the ReceivedFile and FileCache folders and computes CacheFile. Both
        /// roles then wire the events and build the timer.
        /// </summary>
        public P2PFileTransmitBaseV1(TFileInfo tFileInfo, string serverIP, int Port, bool isSend) : base(serverIP, Port, isSend)
        {
            this.TFileInfo = tFileInfo;
            _IsSend = isSend;
            if (!isSend)
            {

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
            IniEvents();
        }

        /// <summary>
        /// Rejects an MD5 that would resolve outside FileCache, then returns the relative cache
        /// path.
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
        /// 释放所有资源
        /// </summary>
        public void Dispose()
        {
            // The timer is stopped first, so no tick runs during Stop and the stream close.
            CloseTimer();
            Stop();
            CloseFileStream();
        }



        private void IniEvents()
        {
            // Any received packet or connection enables the watchdog. Nothing else in this class
            // enables it.
            RecivedData += delegate(object sender, UDPEventArgs e)
            {
                if (!timer.Enabled)
                    timer.Enabled = true;
                ReceiveData(e.Data);
            };

            Connected += delegate(object s, UDPEventArgs e)
            {
                if (!timer.Enabled)
                    timer.Enabled = true;
                // A receiver starts the transfer with a full request carrying currGetPos, which
                // StartFileTransmit sets to the resume offset.
                if (!IsSend)
                    RequestSendFilePak(false);

            };

            // Every tick counts toward RetryCount, and any change in currGetPos since the previous
            // tick resets it. On the sixth tick without progress, a finished sender ends the
            // transfer; otherwise a full request with currGetPos is sent again. Example: progress
            // stops at 4,096, ticks 1 to 6 see no change, so tick 6 re-requests from 4,096 and the
            // count restarts.
            timer = new Timer(1000);
            timer.Elapsed += (s, e) =>
            {
                RetryCount++;
                if (RetryCount == 6)
                {
                    if (IsSend && currGetPos >= TFileInfo.Length)
                    {
                        EndSendFile();
                        // Returning here skips the progress event once the transfer has ended.
                        return;
                    }
                    else if (currLength == currGetPos)
                        RequestSendFilePak(false);

                    RetryCount = 0;
                }
                if (currLength != currGetPos)
                {
                    currLength = currGetPos;
                    RetryCount = 0;
                }

                OnFileTransmitting();
            };
        }

        private void CloseTimer()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Close();
                timer.Dispose();
                timer = null;
            }
        }

        private void CloseFileStream()
        {
            if (FS != null)
            {
                FS.Close();
                FS.Dispose();
                FS = null;
            }
        }

        #region 传输

        /// <summary>
        /// A sender handles receivedFile requests: a 9-byte packet is read as carrying an Int64
        /// offset, so queued sends are flushed and sending restarts from that offset. Any other
        /// request continues from currGetPos. A receiver saves sendFile payloads.
        /// </summary>
        private void ReceiveData(byte[] data)
        {
            if(data.Length<FilePacket.HeaderLength){
                return;
            }
            FilePacket packet = new FilePacket(data);
            if (packet.CommandType == FilePacketCommandType.receivedFile)
            {
                    if (IsSend)
                    {
                         
                        if (data.Length == 9)
                        {
                            FlushSendQueue();
                            long offset = BitConverter.ToInt64(packet.Payload, 0); 
                            sendFile(offset);
                        }
                        else
                            sendFile();
                    }
            }
                  
            else if (packet.CommandType == FilePacketCommandType.sendFile)
            {
                if (!IsSend)
                    SaveFileData(packet.Payload);
            }
        }


        /// <summary>
        /// Does nothing until currGetPos reaches the length. It then closes the stream and timer,
        /// raises Transmitted and stops the connection. Each send calls it first, so completion is
        /// noticed on the request that follows the last chunk.
        /// </summary>
        private void EndSendFile()
        {
            if (currGetPos >= TFileInfo.Length)
            {
                CloseFileStream();
                CloseTimer();
                OnFileTransmitted();
                Stop();
            }
        }
        /// <summary>
        /// Opens the source on first use and moves both the stream and currGetPos to the requested
        /// offset, so the sender follows the receiver's position rather than its own.
        /// </summary>
        private void sendFile(long offset)
        {
            EndSendFile();

            if (FS == null)
                FS = new FileStream(TFileInfo.fullName, FileMode.Open, FileAccess.Read, FileShare.Read);
            FS.Seek(offset, System.IO.SeekOrigin.Begin);
            currGetPos = offset;
            sendFile();
        }
        /// <summary>
        /// Sends one chunk from the current stream position. If no stream is open, because no
        /// offset request has arrived yet or because EndSendFile closed it, nothing is sent.
        /// </summary>
        private void sendFile()
        {
            EndSendFile();
            if (FS == null)
                return;

            // buffer starts at MTU bytes and shrinks to the remainder for the last chunk. Example:
            // with an MTU of 1,000 and a 2,500-byte file, the chunk at 2,000 uses a 500-byte
            // buffer.
            if (buffer == null)
                buffer = new byte[MTU];
            if (currGetPos + MTU > TFileInfo.Length)
                buffer = new byte[TFileInfo.Length - currGetPos];

            FS.Read(buffer, 0, buffer.Length);
            FilePacket pak = new FilePacket();
            pak.CommandType = FilePacketCommandType.sendFile;
            pak.Payload = buffer;
            SendConnectData(pak.ToArray());
            // currGetPos advances after the send, so it always holds the offset of the next read.
            currGetPos += buffer.Length;
        }


        /// <summary>
        /// Appends each payload to the cache file. Append mode lets a resumed transfer extend the
        /// partial cache whose size StartFileTransmit counted. A header-only request then asks for
        /// the next chunk.
        /// </summary>
        private void SaveFileData(byte[] data)
        {
            if (FS == null)
                FS = new FileStream(CacheFile, FileMode.Append, FileAccess.Write, FileShare.Read);
            FS.Write(data, 0, data.Length);
            currGetPos += data.Length;
            RequestSendFilePak(true);
            // On completion the cache stream is closed before the move. Any existing target is
            // deleted, a 500 ms pause follows, then the cache is moved onto the target,
            // Transmitted is raised and everything is released.
            if (currGetPos >= TFileInfo.Length)
            {

                if (FS != null)
                {
                    FS.Close();
                    FS.Dispose();
                    FS = null;
                }

                System.Console.WriteLine("文件接收完成." + TFileInfo.fullName);
                if (File.Exists(TFileInfo.fullName))
                {
                    File.Delete(TFileInfo.fullName);
                    System.Threading.Thread.Sleep(500);
                }

                if (File.Exists(CacheFile))
                    File.Move(CacheFile, TFileInfo.fullName);
                OnFileTransmitted();
                Dispose();
            }
        }
        /// <summary>
        /// 请求发送文件块
        /// </summary>
        /// <param name="Next"></param>
        private void RequestSendFilePak(bool Next)
        {
            // With Next true only the header is sent. With false the whole packet goes out with
            // the 8-byte currGetPos as payload. Start, resume and stall retries use the full form,
            // while each saved chunk uses the header-only form.
            FilePacket pak = new FilePacket();
            pak.CommandType = FilePacketCommandType.receivedFile;
            pak.Payload = BitConverter.GetBytes(currGetPos);
            if (Next)
                SendConnectData(pak.Header);
            else
                SendConnectData(pak.ToArray());
        }

        #endregion
        /// <summary>
        /// 开始传输文件
        /// </summary>
        /// <param name="AllowResume"></param>
        public void StartFileTransmit(bool AllowResume)
        {
            // Prepares the cache and starts the connection. With resume, currGetPos starts at the
            // existing cache size; for example, a 40,960-byte cache makes the first request ask
            // for offset 40,960. Without resume, the cache is deleted and the transfer starts from
            // zero after a 500 ms pause.
            System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo("FileCache");
            if (!dInfo.Exists)
                dInfo.Create();

            CacheFile = GetCacheFile(this.TFileInfo.MD5);

            if (AllowResume)
            {
                FileInfo f = new FileInfo(CacheFile);
                if (f.Exists)
                    currGetPos = f.Length;
            }
            else
            {
                System.IO.File.Delete(CacheFile);
                System.Threading.Thread.Sleep(500);
            }

            Start();
        }
        /// <summary>
        /// 取消传输文件
        /// </summary>
        public void CancelTransmit()
        {
            // Performs the same teardown as Dispose, without raising any event.
            CloseTimer();
            Stop();
            CloseFileStream();
        }
        #endregion
    }

}
