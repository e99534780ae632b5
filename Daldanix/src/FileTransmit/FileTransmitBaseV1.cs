/*
 * Base for server-relayed file transfers that holds the file descriptor, server endpoint and
 * direction, plus the chunk buffer and progress counters that derived classes fill in. Derived
 * classes override the empty OnConnected and OnTransmitBefore hooks, call OnTransmitting during
 * the transfer and call OnTransmitted at the end. Transmitted records that the transfer has
 * completed, so a handler attached after completion is still called.
 */
using System;
using System.IO;

namespace Daldanix.FileTransmit
{
    public delegate void TransmitEventHandler(object sender, fileTransmitEvnetArgs e);

    /// <summary>
    /// 文件传输事件参数
    /// </summary>
    public class fileTransmitEvnetArgs : EventArgs
    {
        public fileTransmitEvnetArgs(TFileInfo tFileInfo)
        {
            TFileInfo = tFileInfo;
        }

        public TFileInfo TFileInfo { get; private set; }

        /// <summary>
        /// P2P 主机ID
        /// </summary>
        public long ServerID { get; set; }
    }

    /// <summary>
    /// 经服务器传输文件的基类
    /// </summary>
    public class FileTransmitBaseV1 : IDisposable
    {
        /// <summary>
        /// A static constructor runs once, before the type is first used. The setting is static, so
        /// it applies to every WebSocket in the process, not only to file transfers.
        /// </summary>
        static FileTransmitBaseV1()
        {
            // 大于一帧的消息会分片发送，每片都要等对方的延迟确认：一个数据块只发一帧
            WebSocketSharp.WebSocket.FragmentLength = 65536;
        }

        public TFileInfo TFileInfo;
        public string ServerIP { get; private set; }
        public int ServerPort { get; private set; }
        public bool IsSend { get; private set; }

        protected int mtu = 1024;
        protected FileStream FS;
        protected string CacheFile;

        /// <summary>
        /// 每次收发的数据块，首次使用时按 mtu 分配
        /// </summary>
        protected byte[] buffer
        {
            // The array is sized from mtu on first read; changing mtu after that does not resize
            // it.
            get { return _buffer ?? (_buffer = new byte[mtu]); }
            set { _buffer = value; }
        }
        private byte[] _buffer;

        /// <summary>
        /// 一次读写磁盘的块大小，为 mtu 的整数倍
        /// </summary>
        protected int maxReadWriteFileBlock = 100 * 1024;
        protected byte[] fileBlock;
        /// <summary>
        /// 当前磁盘块内已收发的长度
        /// </summary>
        protected long CurrRecLength = 0;
        /// <summary>
        /// 已接收到的文件位置
        /// </summary>
        protected long currGetPos = 0;
        protected bool isTransmit = false;

        public FileTransmitBaseV1(TFileInfo tFileInfo, string serverIP, int port, bool isSend)
        {
            TFileInfo = tFileInfo;
            ServerIP = serverIP;
            ServerPort = port;
            IsSend = isSend;
        }

        /// <summary>
        /// 传输中
        /// </summary>
        public event TransmitEventHandler Transmitting;

        /// <summary>
        /// 传输完成。连接在构造函数中就已开始，完成后才订阅的处理程序立即调用
        /// </summary>
        public event TransmitEventHandler Transmitted
        {
            add
            {
                bool done;
                // The flag is read under the same lock that OnTransmitted uses, so each handler
                // runs once. Either it is in the snapshot that OnTransmitted invokes, or it sees
                // the flag already set and is called here.
                lock (this)
                {
                    transmitted += value;
                    done = isTransmitted;
                }
                // The late call is made after the lock is released, so the lock is not held while
                // handler code runs.
                if (done)
                    value(this, new fileTransmitEvnetArgs(TFileInfo));
            }
            remove
            {
                lock (this)
                    transmitted -= value;
            }
        }
        private TransmitEventHandler transmitted;
        private bool isTransmitted = false;

        protected virtual void OnConnected()
        {
        }

        protected virtual void OnTransmitBefore()
        {
        }

        protected void OnTransmitting()
        {
            if (Transmitting != null)
                Transmitting(this, new fileTransmitEvnetArgs(TFileInfo));
        }

        protected void OnTransmitted()
        {
            TransmitEventHandler handler;
            // The flag and the handler snapshot are taken together, and the handlers then run
            // outside the lock.
            lock (this)
            {
                isTransmitted = true;
                handler = transmitted;
            }
            if (handler != null)
                handler(this, new fileTransmitEvnetArgs(TFileInfo));
        }

        protected void CloseFileStream()
        {
            if (FS != null)
            {
                FS.Close();
                // Clearing the field makes repeated calls, including the one from Dispose, do
                // nothing.
                FS = null;
            }
        }

        public virtual void Dispose()
        {
            CloseFileStream();
        }
    }
}
