/*
 * Reads and writes single INI-file values by passing section, key and path straight to the
 * kernel32 profile-string functions.
 */
using System.Text;
using System.Runtime.InteropServices;


namespace Frame.Basic.Common
{
    /// <summary>
    /// 描述: Ini操作
    /// </summary>
    public class BOptIniFile
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// 写操作
        /// </summary>
        public static void BWriteValue(string Section, string Key, string Value,string filepath)
        {
            //section=配置节，key=键名，value=键值，path=路径
            WritePrivateProfileString(Section, Key, Value, filepath);
        }

        /// <summary>
        /// 读操作
        /// </summary>
        public static string BReadValue(string Section, string Key,string filepath)
        {
            //每次从ini中读取多少字节
            StringBuilder temp = new StringBuilder(255);

            //section=配置节，key=键名，temp=上面，path=路径
            GetPrivateProfileString(Section, Key, "", temp, 255, filepath);
            // The buffer holds 255 characters, so longer values come back cut short; a missing
            // section, key or file yields the empty default string.
            return temp.ToString();
        }
    }
}
