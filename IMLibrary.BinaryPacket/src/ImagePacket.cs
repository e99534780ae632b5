/*
 * Lays out a five-byte image packet header in BaseData: byte 0 is the command, byte 1 an index,
 * byte 2 an existence flag, byte 3 an index related to that flag, and byte 4 an old flag. Each
 * property reads or writes only its own fixed offset, so the setters can be called in any order.
 */
using System;

namespace IMLibrary.BinaryPacket
{
    /// <summary>
    /// 图片数据包
    /// </summary>
    public class ImagePacket:BasePacket
    {
        /// <summary>
        /// Must reach offset 4, the highest byte any property here touches.
        /// </summary>
        public static readonly int HeaderLength = 5;

        public ImagePacket()
            : base(HeaderLength)
        {
        }

        public ImagePacket(byte[] data)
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

        public byte Index
        {
            get
            {
                return Buffer.GetByte(BaseData, 1);
            }
            set
            {
                Buffer.SetByte(BaseData, 1, value);
            }
        }

        public bool IsExsit
        {
            get
            {
                // Any nonzero byte reads as true, so a received value of 2 also gives true, while
                // the setter writes only 0 or 1.
                if (Buffer.GetByte(BaseData, 2) == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            set
            {
                if (value)
                    Buffer.SetByte(BaseData, 2,1);
                else
                    Buffer.SetByte(BaseData, 2, 0);
            }
        }

        public byte ExsitIndex
        {
            get
            {
                return Buffer.GetByte(BaseData, 3);
            }
            set
            {
                Buffer.SetByte(BaseData, 3, value);
            }
        }

        public bool ExsitIsOld
        {
            get
            {
                if (Buffer.GetByte(BaseData, 4) == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    Buffer.SetByte(BaseData, 4, 1);
                else
                    Buffer.SetByte(BaseData, 4, 0);
            }
        }
    }
}
