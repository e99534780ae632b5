using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace IMLibrary.Security
{
    /// <summary>
    /// MD5 散列
    /// </summary>
    public static class Hasher
    {
        /// <summary>
        /// 字符串(UTF-8)的MD5，16字节
        /// </summary>
        public static byte[] GetMD5Bytes(string text)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>
        /// 文件内容的MD5，32个十六进制字符
        /// </summary>
        public static string GetMD5Hash(string fileName)
        {
            using (var md5 = MD5.Create())
            using (var fs = File.OpenRead(fileName))
            {
                var sb = new StringBuilder();
                // Lower-case hex, two characters per byte.
                foreach (byte b in md5.ComputeHash(fs)) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
