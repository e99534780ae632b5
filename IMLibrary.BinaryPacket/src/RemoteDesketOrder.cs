/*
 * Encodes one remote desktop input event in a 16-byte header: byte 0 is the event kind, byte 1 the
 * key code, and X, Y and Delta are 32-bit integers at offsets 2, 6 and 10. Each property reads or
 * writes BaseData at its own fixed offset, independent of the others.
 */
using System;
using System.Text;

namespace IMLibrary.BinaryPacket
{
    public class RemoteDesketOrder : BasePacket
    {
        public static readonly int HeaderLength = 16;

        public enum OrderType
        { 
            NONE = 0,
            MouseMove = 1,
            MouseLeftDown = 2,
            MouseLeftUp = 3,
            MouseRightDown = 4,
            MouseRightUp = 5,
            MouseClick = 6,
            MouseDoubleClick = 7,
            MouseWheel = 8,
            KeyDown = 10,
            KeyUp = 11
        }

        public RemoteDesketOrder()
            : base(HeaderLength)
        {
        }

        public RemoteDesketOrder(byte[] data)
            : base(data, HeaderLength)
        { 
        }

        public OrderType orderType
        {
            // A byte outside the enum still casts without error, giving an unnamed OrderType
            // value.
            get { return (OrderType)Buffer.GetByte(BaseData, 0); }
            set { Buffer.SetByte(BaseData, 0, (byte)value); }
        }

        public byte KeyCode
        {
            get { return Buffer.GetByte(BaseData, 1); }
            set { Buffer.SetByte(BaseData, 1, value); }
        }

        public int X
        {
            // BitConverter uses the machine's byte order, so X, Y and Delta read back correctly
            // only when both ends share the same endianness.
            get { return BitConverter.ToInt32(BaseData, 2); }
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 2, 4); }
        }

        public int Y
        {
            get { return BitConverter.ToInt32(BaseData, 6); }
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 6, 4); }
        }

        public int Delta
        {
            get { return BitConverter.ToInt32(BaseData, 10); }
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 10, 4); }
        }
    }
}
