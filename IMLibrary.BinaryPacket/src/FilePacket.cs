/*
 * Describes a file packet whose header is a single command byte: both constructors hand the
 * one-byte header length to BasePacket, and CommandType reads and writes offset 0 of BaseData.
 */
using System;

namespace IMLibrary.BinaryPacket
{
    /// <summary>
    /// 文件数据包
    /// </summary>
    public class FilePacket : BasePacket
    {
        public static readonly int HeaderLength = 1;

        public FilePacket()
            : base(HeaderLength)
        {
        }

        public FilePacket(byte[] data)
            : base(data, HeaderLength)
        {
        }

        public byte CommandType
        {
            get
            {
                return Buffer.GetByte(BaseData, 0);
            }
            set
            {
                Buffer.SetByte(BaseData, 0, value);
            }
        }
    }
}
