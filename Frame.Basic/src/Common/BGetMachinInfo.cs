/*
 * Reads hardware identifiers through WMI and combines them into a machine-specific code. Each of
 * the three single-value readers queries one WMI class, keeps the first value it can read, stores
 * it in a static field and returns it. The BCPU, BHD and BNetCard properties only return those
 * stored fields, so they stay empty until the matching reader has run. BGetInfo_Validate calls
 * every reader twice. It encrypts each value with BEncryptDecrypt and samples characters with
 * BGetMiddleChars to build a key, then encrypts each value again with that key and samples ten
 * characters from each.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Management;

namespace Frame.Basic.Common
{
    /// <summary>
    /// 特有机器信息
    /// </summary>
    public class BGetMachinInfo
    {
        /// <summary>
        /// Static, so the values are shared by all callers in the process and overwritten by each
        /// new read.
        /// </summary>
        private static string _BCPU="";
        private static string _BHD="";
        private static string _BNetCard="";
        /// <summary>
        /// CPU信息(bGetMachinInfo.BGetInfo_CPU())
        /// </summary>
        public static string BCPU
        {
            get
            {
                // Returns what the last BGetInfo_CPU call stored; an empty string before the first
                // call.
                return _BCPU;
            }
        }

        /// <summary>
        /// 硬盘信息
        /// </summary>
        public static string BHD
        {
            get
            {
                // Returns what the last BGetInfo_HD call stored; an empty string before the first
                // call.
                return _BHD;
            }
        }

        /// <summary>
        /// 网卡信息[MAC地址]
        /// </summary>
        public static string BNetCard
        {
            get
            {
                // Returns what the last BGetInfo_NetCard call stored; BGetInfo_NetCard_All does
                // not update it.
                return _BNetCard;
            }
        }


        #region //*** CPU,HD,NETWORK CARD
        /// <summary>
        /// 所有网卡封装：注：先将MAC转换为字符串然后在拆散。
        /// </summary>
        /// <returns>MAC地址之间用:分隔</returns>
        public static string[] BGetInfo_NetCard_All()
        {
            // Collects the MAC of every IP-enabled adapter into one string, each followed by a
            // comma, then splits it. For example, "A,B," is trimmed to "A,B" and becomes
            // ["A","B"].
            string sMACs = "";
            ManagementClass ObjMc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            System.Management.ManagementObjectCollection ObjMoc = ObjMc.GetInstances();
            foreach (System.Management.ManagementObject ObjMo in ObjMoc)
            {
                try
                {
                    // Adapters with IPEnabled false add nothing; the cast throws if the property
                    // is missing, which lands in the catch.
                    if ((bool)ObjMo["IPEnabled"] == true)
                    {
                        sMACs = sMACs + ObjMo["MacAddress"].ToString()+",";
                    }
                    ObjMo.Dispose();
                }
                catch
                {
                    // A failure on one adapter replaces everything collected so far with a fixed
                    // fallback string; later adapters still append after it.
                    sMACs = "345678";
                }
            }

            // The guard keeps Remove from getting -1 when nothing matched; in that case Split
            // returns one empty string.
            if (sMACs != "")
            {
                sMACs = sMACs.Remove(sMACs.Length-1);
            }

            return sMACs.Split(',');
        }

        /// <summary>
        /// CPU
        /// </summary>
        /// <returns></returns>
        public static string BGetInfo_CPU()
        {
            // Reads ProcessorId from the processor instances in the order WMI returns them. The
            // break stops at the first success, so only one processor is used.
            string sCPUId ="";
            ManagementClass ObjMc = new ManagementClass("Win32_Processor");
            System.Management.ManagementObjectCollection ObjMoc = ObjMc.GetInstances();
            foreach (System.Management.ManagementObject ObjMo in ObjMoc)
            {
                try
                {
                    sCPUId = ObjMo.Properties["ProcessorId"].Value.ToString();
                    break;
                }
                catch
                {
                    // A failed read, such as a null value making ToString throw, sets a fixed
                    // fallback and the loop tries the next instance, which can still overwrite it.
                    sCPUId = "123456";
                }
            }

            // Caches the result for BCPU; it stays an empty string if WMI returned no instances.
            _BCPU = sCPUId;
            return sCPUId;
        }

        /// <summary>
        /// 硬盘
        /// </summary>
        /// <returns></returns>
        public static string BGetInfo_HD()
        {
            // Same pattern as BGetInfo_CPU, but it reads the Model property of the first disk
            // drive that has one.
            string sHardDiskId="";
            ManagementClass ObjMc = new ManagementClass("Win32_DiskDrive");
            System.Management.ManagementObjectCollection ObjMoc = ObjMc.GetInstances();
            foreach (System.Management.ManagementObject ObjMo in ObjMoc)
            {
                try
                {
                    sHardDiskId = ObjMo.Properties["Model"].Value.ToString();
                    break;
                }
                catch
                {
                    // The fallback survives only if no later drive yields a Model.
                    sHardDiskId = "23456";
                }
            }

            // Caches the result for BHD.
            _BHD = sHardDiskId;

            return sHardDiskId;
        }

        /// <summary>
        /// 网卡
        /// </summary>
        /// <returns></returns>
        public static string BGetInfo_NetCard()
        {
            // Returns the MAC of the first IP-enabled adapter, where BGetInfo_NetCard_All returns
            // all of them.
            string sMac="";
            ManagementClass ObjMc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            System.Management.ManagementObjectCollection ObjMoc = ObjMc.GetInstances();
            foreach (System.Management.ManagementObject ObjMo in ObjMoc)
            {
                try
                {
                    if ((bool)ObjMo["IPEnabled"] == true)
                    {
                        sMac = ObjMo["MacAddress"].ToString();
                        break;
                    }
                    ObjMo.Dispose();
                }
                catch
                {
                    // On an exception the fallback is kept unless a later adapter succeeds and
                    // breaks out.
                    sMac = "345678";
                }
            }

            // Caches the result for BNetCard; an empty string if no adapter was IP-enabled.
            _BNetCard = sMac;

            return sMac;
        }
        #endregion

        #region 验证代码
        /// <summary>
        /// 验证
        /// </summary>
        /// <returns></returns>
        public static string BGetInfo_Validate()
        {
            // sG is the key built in the first pass; sAllG collects the output of the second pass.
            string sAllG = "";
            string sG="";
            string sTemp="";

            //**** 第一步：
            //1、获取机器特征值
            //2、把机器特征值加密
            //3、取中间一个值
            sTemp = BEncryptDecrypt.BEncrypt(BGetInfo_CPU());
            // Takes 3 characters from the encrypted CPU value. If the encrypted text is shorter
            // than 3, BGetMiddleChars returns "" and a fixed filler keeps sG at its usual length.
            sTemp = BGetMiddleChars(sTemp, 3);
            if (sTemp =="")
            { sG=sG +"ABC"; }
            else { sG = sG + sTemp; }

            sTemp = BEncryptDecrypt.BEncrypt(BGetInfo_HD());
            // Takes 2 characters from the encrypted drive value, with a 2-character filler on
            // failure, so sG is normally 3+2+3 = 8 characters.
            sTemp = BGetMiddleChars(sTemp, 2);
            if (sTemp == "")
            { sG = sG + "DE"; }
            else { sG = sG + sTemp; }

            sTemp = BEncryptDecrypt.BEncrypt(BGetInfo_NetCard());
            // Takes 3 characters from the encrypted MAC, with a 3-character filler on failure.
            sTemp = BGetMiddleChars(sTemp, 3);
            if (sTemp == "")
            { sG = sG + "FGH"; }
            else { sG = sG + sTemp; }


            //**** 第二步：
            //1、获取机器特征值
            //2、把机器特征值加上机器密钥后加密
            //3、取中间一个值
            sTemp =BEncryptDecrypt.BEncrypt(BGetInfo_CPU(),sG);
            // The second pass encrypts each value with sG as the key and appends 10 sampled
            // characters. An encrypted value shorter than 10 adds nothing, so the result has at
            // most 30 characters.
            sAllG += BGetMiddleChars(sTemp, 10);

            // Each reader queries WMI again here, which also refreshes the cached static fields.
            sTemp = BEncryptDecrypt.BEncrypt(BGetInfo_HD(), sG);
            sAllG += BGetMiddleChars(sTemp, 10);

            sTemp = BEncryptDecrypt.BEncrypt(BGetInfo_NetCard(), sG);
            sAllG += BGetMiddleChars(sTemp, 10);

            return sAllG;
        }

        /// <summary>
        /// 输出所需参数的中间值
        /// </summary>
        /// <param name="sString">需获取的字符串</param>
        /// <param name="iCount">要几位字符。输出相等个数字符串，要求输出个数必须小于或等于原字符串的长度</param>
        /// <returns>返回iCount位中间字符</returns>
        public static string BGetMiddleChars(string sString, int iCount)
        {
            // Samples iCount characters spread evenly across the string. The step is Length /
            // iCount in integer division, and it takes the character at each multiple of the step
            // minus one. For example, "ABCDEFGHIJ" with iCount 3 gives step 3, indexes 2, 5 and 8,
            // and the result "CFI".
            string sChars ="";

            // When the lengths are equal the string is returned whole; asking for more characters
            // than exist returns "", which BGetInfo_Validate treats as a failed sample.
            if (iCount == sString.Length)
            {
                sChars = sString;
            }
            else if (iCount < sString.Length)
            {
                int iPos = sString.Length / iCount;
                for (int i = 1; i <= iCount; i++)
                {
                    // The largest index is iCount*step-1, and iCount*step never exceeds Length, so
                    // every access stays in range.
                    sChars += sString[(i * iPos) - 1];
                }
            }

            return sChars;

        }
        #endregion

    }
}
