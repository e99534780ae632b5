/*
 * Converts text to uppercase hex ciphertext and back with DES, using the same key string as both
 * the key and the IV. Both sides turn text into bytes through Encoding.Default, so the encrypting
 * and decrypting machines need the same default code page. The one-argument overloads use the
 * shared BKDString key. The two-argument methods catch every failure and return the string
 * "ERROR".
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Frame.Basic.Common
{
    /// <summary>
    /// 加密解密类
    /// </summary>
    public class BEncryptDecrypt
    {
        //默认密钥
        private static string _BKDString = "CHANGEME";
        /// <summary>
        /// Static, so changing it affects every later one-argument call in the process.
        /// </summary>
        public static string BKDString
        {
            get
            {
                return _BKDString;
            }
            set
            {
                _BKDString = value;
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <returns></returns>
        public static string BEncrypt(string pToEncrypt)
        {
            return BEncrypt(pToEncrypt, BKDString);
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <returns></returns>
        public static string BDecrypt(string pToDecrypt)
        {
            return BDecrypt(pToDecrypt, BKDString);
        }

        /// <summary>
        /// 加密函数2
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>

        public static string BEncrypt(string pToEncrypt, string sKey)
        {
            try
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                //把字符串放到byte数组中
                byte[] inputByteArray = System.Text.Encoding.Default.GetBytes(pToEncrypt);

                // DES needs an 8-byte key and IV, so sKey must be 8 ASCII characters; any other
                // length throws and the method returns "ERROR".
                des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Writes the padded final block; DESCryptoServiceProvider defaults to CBC with
                // PKCS7 padding, so the output is a multiple of 8 bytes.
                cs.FlushFinalBlock();

                //转为十六进制字符串
                StringBuilder ret = new StringBuilder();
                foreach (byte b in ms.ToArray())
                {
                    // Writes two hex digits per byte, so a 5-byte input pads to 8 bytes and yields
                    // 16 characters.
                    ret.AppendFormat("{0:X2}", b);

                }
                ret.ToString();

                return ret.ToString();

            }
            catch { }
            {
                return "ERROR";
            }
        }

        /// <summary>
        /// 解密函数2
        /// </summary>
        /// <param name="pToDecrypt"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string BDecrypt(string pToDecrypt, string sKey)
        {
            try
            {
                System.Security.Cryptography.DESCryptoServiceProvider des = new DESCryptoServiceProvider();

                //把字符串放到byte数组中
                byte[] inputByteArray = new byte[pToDecrypt.Length / 2];
                for (int x = 0; x < pToDecrypt.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(pToDecrypt.Substring(x * 2, 2), 16));

                    inputByteArray[x] = (byte)i;
                }

                //建立加密对象的密钥和偏移量，此值重要，不能修改
                des.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                des.IV = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // Checks and removes the padding; ciphertext made with another key normally fails
                // here and also ends as "ERROR".
                cs.FlushFinalBlock();

                StringBuilder ret = new StringBuilder();

                return System.Text.Encoding.Default.GetString(ms.ToArray());

            }
            catch { }
            {
                return "ERROR";
            }

        }

    }

}
