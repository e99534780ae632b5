/*
 * Defines the 10-byte header of instant messages and the routing command values. Byte 0 holds the
 * command, byte 1 packs five boolean flags, and the sender and receiver IDs follow. The string
 * helpers carry text in the payload as UTF-8.
 */
using System;
using System.Text;

namespace IMLibrary.BinaryPacket
{
    /// <summary>
    /// 即时消息包
    /// Layout: 0 command, 1 flags (Encrypt 1, Compress 2, APPClient 4, IsSave 8, ToRoom 16), 2-5 From, 6-9 To.
    /// </summary>
    public class BinaryMsg : BasePacket
    {
        public static readonly int HeaderLength = 10;

        #region 路由命令 (Daldanix.Enum.CommandType carries the same values under the agent's names)
        public const byte UserLogin = 1;
        public const byte UserLogout = 2;
        public const byte UserMsg = 3;
        public const byte RoomMsg = 4;
        public const byte InviteAddToUser = 5;
        public const byte InviteResultToUser = 6;
        public const byte CreateRoom = 7;
        public const byte InviteAddToUserAdmin = 8;
        public const byte DelUserFromRoom = 9;
        public const byte SetUserAdminRole = 10;
        public const byte SetUserVcard = 11;
        public const byte SetRoomBaseInfo = 12;
        #endregion

        public BinaryMsg()
            : base(HeaderLength)
        {
        }

        public BinaryMsg(byte commandType)
            : base(HeaderLength)
        {
            // Only the command byte is set; the flags and IDs start at zero.
            CommandType = commandType;
        }

        public BinaryMsg(byte[] data)
            : base(data, HeaderLength)
        {
        }

        public byte CommandType
        {
            get { return Buffer.GetByte(BaseData, 0); }
            set { Buffer.SetByte(BaseData, 0, value); }
        }

        public bool Encrypt
        {
            get { return GetFlag(1); }
            set { SetFlag(1, value); }
        }

        public bool Compress
        {
            get { return GetFlag(2); }
            set { SetFlag(2, value); }
        }

        public bool APPClient
        {
            get { return GetFlag(4); }
            set { SetFlag(4, value); }
        }

        public bool IsSave
        {
            get { return GetFlag(8); }
            set { SetFlag(8, value); }
        }

        public bool ToRoom
        {
            get { return GetFlag(16); }
            set { SetFlag(16, value); }
        }

        public uint From
        {
            get { return BitConverter.ToUInt32(BaseData, 2); }
            // From and To are written with BitConverter, so their byte order is the machine's.
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 2, 4); }
        }

        public uint To
        {
            get { return BitConverter.ToUInt32(BaseData, 6); }
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 6, 4); }
        }

        public string GetPayloadString()
        {
            // A message with no payload reads as an empty string, not null.
            return Payload == null ? string.Empty : Encoding.UTF8.GetString(Payload);
        }

        public void SetPayloadString(string value)
        {
            Payload = Encoding.UTF8.GetBytes(value);
        }

        private bool GetFlag(byte bit)
        {
            // Each flag is one bit of byte 1; for example, byte 1 = 9 means Encrypt and IsSave are
            // set.
            return (BaseData[1] & bit) != 0;
        }

        private void SetFlag(byte bit, bool value)
        {
            // Sets or clears one bit and leaves the others alone. For example, clearing IsSave
            // from 9 gives 9 & ~8 = 1, so Encrypt stays set.
            BaseData[1] = (byte)(value ? BaseData[1] | bit : BaseData[1] & ~bit);
        }
    }
}
