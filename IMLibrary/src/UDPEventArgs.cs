using System;

namespace IMLibrary
{
    /// <summary>
    /// UDP 事件参数：收到的数据；注册成功时为服务器分配的主机ID
    /// </summary>
    public class UDPEventArgs : EventArgs
    {
        public byte[] Data;

        /// <summary>
        /// P2P 服务器分配的主机ID
        /// </summary>
        public long ServerID;

        public UDPEventArgs()
        {
        }

        public UDPEventArgs(byte[] data)
        {
            Data = data;
        }
    }
}
