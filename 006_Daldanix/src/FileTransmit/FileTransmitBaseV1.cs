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
        public TFileInfo TFileInfo;
        public string ServerIP { get; private set; }
        public int ServerPort { get; private set; }
        public bool IsSend { get; private set; }

        protected int mtu = 1024;
        protected byte[] buffer;
        protected FileStream FS;
        protected string CacheFile;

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
        /// 传输完成
        /// </summary>
        public event TransmitEventHandler Transmitted;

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
            if (Transmitted != null)
                Transmitted(this, new fileTransmitEvnetArgs(TFileInfo));
        }

        protected void CloseFileStream()
        {
            if (FS != null)
            {
                FS.Close();
                FS = null;
            }
        }

        public virtual void Dispose()
        {
            CloseFileStream();
        }
    }
}
