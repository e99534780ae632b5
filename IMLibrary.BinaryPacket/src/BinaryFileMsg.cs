/*
 * Defines the 65-byte header of file-transfer messages and the command byte values used with it.
 * The properties read and write BaseData in place, so setting one changes Header and ToArray at
 * once.
 */
using System;
using System.Text;

namespace IMLibrary.BinaryPacket
{
    /// <summary>
    /// 文件消息包
    /// Layout: 0 command, 1-8 Length, 9-16 LastLength, 17-48 MD5 (ASCII), 49-64 Extension (UTF-8, zero padded).
    /// </summary>
    public class BinaryFileMsg : BasePacket
    {
        public static readonly int HeaderLength = 65;

        public BinaryFileMsg()
            : base(HeaderLength)
        {
        }

        public BinaryFileMsg(byte[] data)
            : base(data, HeaderLength)
        {
        }

        public byte CommandType
        {
            get { return Buffer.GetByte(BaseData, 0); }
            set { Buffer.SetByte(BaseData, 0, value); }
        }

        /// <summary>
        /// 文件长度
        /// </summary>
        public long Length
        {
            get { return BitConverter.ToInt64(BaseData, 1); }
            // BitConverter writes in the machine's byte order, so both ends must use the same
            // order.
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 1, 8); }
        }

        /// <summary>
        /// 位置
        /// </summary>
        public long LastLength
        {
            get { return BitConverter.ToInt64(BaseData, 9); }
            set { Buffer.BlockCopy(BitConverter.GetBytes(value), 0, BaseData, 9, 8); }
        }

        public string MD5
        {
            get { return GetText(Encoding.ASCII, 17, 32); }
            set { SetText(Encoding.ASCII, 17, 32, value); }
        }

        /// <summary>
        /// 扩展名，如 ".gif"
        /// </summary>
        public string Extension
        {
            get { return GetText(Encoding.UTF8, 49, 16); }
            set { SetText(Encoding.UTF8, 49, 16, value); }
        }

        private string GetText(Encoding encoding, int offset, int size)
        {
            // The trailing zero bytes are padding left by SetText, and they are trimmed off.
            return encoding.GetString(BaseData, offset, size).TrimEnd('\0');
        }

        private void SetText(Encoding encoding, int offset, int size, string value)
        {
            // The field is cleared first so a shorter value leaves no bytes of the old one; for
            // example, ".gif" fills 4 bytes and the other 12 stay zero. Longer values are cut at
            // the field size.
            Array.Clear(BaseData, offset, size);
            byte[] bytes = encoding.GetBytes(value ?? "");
            Buffer.BlockCopy(bytes, 0, BaseData, offset, Math.Min(size, bytes.Length));
        }
    }

    /// <summary>
    /// 文件消息命令 (OfflineFileServer: GetFile 2, SendingFile 3)
    /// </summary>
    public static class BinaryFileCommandType
    {
        public const byte sendFileBefore = 1;
        public const byte receivedFile = 2;
        public const byte sendFile = 3;
        /// <summary>
        /// Values 2 and 3 match FilePacketCommandType; value 4 is named end here and over there.
        /// </summary>
        public const byte end = 4;
    }

    /// <summary>
    /// 文件包命令 (OfflineFileServer: FileBegin 1, GetFile 2, SendingFile 3, FileDone 4, FileCache 5)
    /// </summary>
    public static class FilePacketCommandType
    {
        public const byte sendFileBefore = 1;
        public const byte receivedFile = 2;
        public const byte sendFile = 3;
        public const byte over = 4;
        public const byte elseTransmiting = 5;
    }
}
