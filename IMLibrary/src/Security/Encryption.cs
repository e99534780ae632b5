using System;
using System.Security.Cryptography;
using System.Text;

namespace IMLibrary.Security
{
    /// <summary>
    /// 3DES 加密解密
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// 内置密钥(16字节)
        /// </summary>
        private static readonly byte[] DefaultKey = Encoding.ASCII.GetBytes("IMLibrary3DESKey");

        public static byte[] Encrypt3DES(byte[] data)
        {
            return Encrypt3DES(data, DefaultKey);
        }

        public static byte[] Decrypt3DES(byte[] data)
        {
            return Decrypt3DES(data, DefaultKey);
        }

        public static byte[] Encrypt3DES(byte[] data, byte[] key)
        {
            using (var des = Create(key))
            using (var t = des.CreateEncryptor())
                return t.TransformFinalBlock(data, 0, data.Length);
        }

        public static byte[] Decrypt3DES(byte[] data, byte[] key)
        {
            using (var des = Create(key))
            using (var t = des.CreateDecryptor())
                return t.TransformFinalBlock(data, 0, data.Length);
        }

        /// <summary>
        /// 加密字符串，返回Base64
        /// </summary>
        public static string Encrypt3DES(string text)
        {
            return Convert.ToBase64String(Encrypt3DES(Encoding.UTF8.GetBytes(text)));
        }

        public static string Decrypt3DES(string text)
        {
            // Expects Base64 produced by Encrypt3DES(string); other input throws FormatException.
            return Encoding.UTF8.GetString(Decrypt3DES(Convert.FromBase64String(text)));
        }

        private static TripleDES Create(byte[] key)
        {
            var des = TripleDES.Create();
            // TripleDES accepts only 16- or 24-byte keys; other lengths throw here.
            des.Key = key;
            des.IV = new byte[8];
            des.Mode = CipherMode.CBC;
            // PKCS7 pads to the next multiple of 8, adding a full block when already aligned: 10
            // bytes become 16, 8 become 16.
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
