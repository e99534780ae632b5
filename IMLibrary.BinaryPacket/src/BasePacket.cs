/*
 * Base for the binary packets. BaseData holds a fixed-size header that subclasses read and write
 * at fixed offsets, followed by an optional payload; ToArray joins the two into the bytes to send.
 */
using System;

namespace IMLibrary.BinaryPacket
{
    /// <summary>
    /// 数据包基类：固定长度的包头(BaseData)后接负载，不含长度字段
    /// </summary>
    public class BasePacket
    {
        /// <summary>
        /// 包头
        /// </summary>
        protected byte[] BaseData;

        private byte[] payload;

        public BasePacket(int headerLength)
        {
            BaseData = new byte[headerLength];
        }

        public BasePacket(byte[] data, int headerLength)
        {
            BaseData = new byte[headerLength];
            // A short input fills only the start of the header and leaves the rest zero. Input of
            // exactly header length leaves the payload null.
            System.Buffer.BlockCopy(data, 0, BaseData, 0, Math.Min(headerLength, data.Length));
            if (data.Length > headerLength)
            {
                payload = new byte[data.Length - headerLength];
                System.Buffer.BlockCopy(data, headerLength, payload, 0, payload.Length);
            }
        }

        /// <summary>
        /// 包头字节
        /// </summary>
        public byte[] Header
        {
            // Returns a copy, so changing the returned bytes does not change the packet.
            get { return (byte[])BaseData.Clone(); }
        }

        /// <summary>
        /// 负载
        /// </summary>
        public byte[] Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        public int PayloadLength
        {
            get { return payload == null ? 0 : payload.Length; }
        }

        /// <summary>
        /// 包头加负载
        /// </summary>
        public byte[] ToArray()
        {
            // For example, a 10-byte header and a 5-byte payload give 15 bytes; with no payload
            // the result is the header alone.
            byte[] data = new byte[BaseData.Length + PayloadLength];
            System.Buffer.BlockCopy(BaseData, 0, data, 0, BaseData.Length);
            if (payload != null)
                System.Buffer.BlockCopy(payload, 0, data, BaseData.Length, payload.Length);
            return data;
        }
    }
}
