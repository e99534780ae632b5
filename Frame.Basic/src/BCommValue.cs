/*
 * Keeps program details, licence state and online users in static fields that every caller in the
 * process shares. BGetRegInfo fills most of them. It reads the strConnection app setting, loads
 * program details and the user limit from the TSysInfo table, and sets BCopyRight from the length
 * of FRegCode. It can then override the licence through the PV setting, which it decrypts with
 * BEncryptDecrypt. AddUser, DelUser and ClearUser maintain the 50-slot BUserOnline table.
 * ValidateUser compares the filled slots with BUserNumber, so its result only reflects the
 * database after BGetRegInfo has run.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using Frame.Basic.Common;
using System.Data.SqlTypes;

namespace Frame.Basic
{
    /// <summary>
    /// 常用数据变量存储中心
    /// </summary>
    public static class BCommValue
    {
        //连接数据SQL字符串
        private static string _sqlStrCon = "";

        //连接数据命令SQL字符串
        private static string _sqlStrCmd = "";

        //连接数据
        private static SqlConnection _sqlCnn = new SqlConnection();

        //连接数据命令
        private static SqlCommand _sqlCmd = new SqlCommand();

        //连接数据流
        private static SqlDataReader _sqlDra;

        //项目名称
        private static string _BProgrameName = "";
        /// <summary>
        /// Read-only outside this class. BGetRegInfo resets it to empty and then takes
        /// FProgrameName from the last TSysInfo row it reads, so it stays empty when the table has
        /// no rows.
        /// </summary>
        public static string BProgrameName
        {
            get
            {
                return _BProgrameName;
            }
        }

        //项目编号
        private static string _BProgrameCode = "";
        public static string BProgrameCode
        {
            get
            {
                return _BProgrameCode;
            }
            set
            {
                _BProgrameCode = value;
            }
        }

        //注册字体编码
        private static string _BRegFontCode = "";
        public static string BRegFontCode
        {
            get
            {
                return _BRegFontCode;
            }
            set
            {
                _BRegFontCode = value;
            }
        }

        //项目版本
        private static string _BEdition = "";
        /// <summary>
        /// Filled the same way as BProgrameName, but from FProgrameEdition; BVersion below comes
        /// from FProgrameVersion and BComName from FSchoolName.
        /// </summary>
        public static string BEdition
        {
            get
            {
                return _BEdition;
            }
        }

        //编辑日期
        private static string _BVersion = "";
        public static string BVersion
        {
            get
            {
                return _BVersion;
            }
        }

        //用户单位
        private static string _BComName = "";
        public static string BComName
        {
            get
            {
                return _BComName;
            }
        }

        //是否是注册版本
        private static int _BCopyRight = 1;
        /// <summary>
        /// Holds 1 or 0 and starts at 1. BGetRegInfo sets it from whether FRegCode in the first
        /// TSysInfo row is exactly 23 characters long, leaves it as it was when that query returns
        /// no row, and forces it to 1 when the PV check matches.
        /// </summary>
        public static int BCopyRight
        {
            get
            {
                return _BCopyRight;
            }
        }

        //授权用户数
        private static string _BUserNumber = "1";
        /// <summary>
        /// Kept as text because ValidateUser parses it with int.Parse; the value "-1", set only by
        /// the PV check in BGetRegInfo, means no limit.
        /// </summary>
        public static string BUserNumber
        {
            get
            {
                return _BUserNumber;
            }
        }

        //授权代码
        private static string _BRegCode = "";
        public static string BRegCode
        {
            get
            {
                return _BRegCode;
            }
        }

        //是否过期
        private static bool _BIsOutDate = false;
        public static bool BIsOutDate
        {
            get
            {
                return _BIsOutDate;
            }
        }

        //版权年号
        private static string _BCopyYear = "";
        public static string BCopyYear
        {
            get
            {
                return _BCopyYear;
            }
        }

        //版权对话框消息
        private static string _BMsgCopyRight = "";
        /// <summary>
        /// BGetRegInfo assigns this twice and the second value is empty, so after that call it
        /// holds an empty string until a caller sets it.
        /// </summary>
        public static string BMsgCopyRight
        {
            get
            {
                return _BMsgCopyRight;
            }
            set
            {
                _BMsgCopyRight = value;
            }
        }

        //定期验证锁定
        private static bool _BDetailValidateFlag = false;
        public static bool BDetailValidateFlag
        {
            get
            {
                return _BDetailValidateFlag;
            }
            set
            {
                _BDetailValidateFlag = value;
            }
        }

        //上次验证日期
        private static DateTime _BLastValidateDate = DateTime.Parse(DateTime.Now.ToShortDateString());
        /// <summary>
        /// Starts as the date the class was first initialized; formatting to a short date string
        /// and parsing it back drops the time of day.
        /// </summary>
        public static DateTime BLastValidateDate
        {
            get
            {
                return _BLastValidateDate;
            }
            set
            {
                _BLastValidateDate = value;
            }
        }

        //在线人数集合
        private static string[,] _BUserOnline = new string[50, 2];
        /// <summary>
        /// Each of the 50 rows holds a user ID in column 0 and a login-time text in column 1, which
        /// ClearUser parses; an empty or null ID marks a free slot. The methods below always loop
        /// over exactly 50 rows, so an array given to the setter needs at least 50 rows and 2
        /// columns.
        /// </summary>
        public static string[,] BUserOnline
        {
            get
            {
                return _BUserOnline;
            }
            set
            {
                _BUserOnline = value;
            }
        }

        //获取注册表信息
        public static void BGetRegInfo()
        {
            //初始项目信息
            _BProgrameName = "";
            _BEdition = "";
            _BVersion = "";
            _BComName = "";
            _BCopyYear = "2007 - " + DateTime.Now.Year.ToString();
            //从数据库读取相关信息
            _sqlStrCon = ConfigurationManager.AppSettings["strConnection"];
            _sqlCnn = new SqlConnection(_sqlStrCon);
            // A newly constructed connection is always Closed, so this branch opens it on every
            // call; a missing or bad connection string makes Open throw out of BGetRegInfo.
            if (_sqlCnn.State == System.Data.ConnectionState.Closed)
            {
                _sqlCnn.Open();
            }
            //读取项目信息
            _sqlStrCmd = "Select FProgrameName, FProgrameEdition, FProgrameVersion,FSchoolName,FUserNumber from TSysInfo";
            _sqlCmd = new SqlCommand(_sqlStrCmd, _sqlCnn);
            _sqlDra = _sqlCmd.ExecuteReader();
            // When several rows come back, each one overwrites the fields, so the last row wins.
            while (_sqlDra.Read())
            {
                _BProgrameName = _sqlDra["FProgrameName"].ToString(); ;
                _BEdition = _sqlDra["FProgrameEdition"].ToString();
                _BVersion = _sqlDra["FProgrameVersion"].ToString();
                _BComName = _sqlDra["FSchoolName"].ToString();
                _BUserNumber = _sqlDra["FUserNumber"].ToString();
                _BCopyYear = "2007 - " + DateTime.Now.Year.ToString();
            }
            // The reader must be closed before the next ExecuteReader on the same connection,
            // which refuses a second open reader unless multiple active result sets are enabled.
            _sqlDra.Close();
            BMsgCopyRight = "<!---------------  --------------\n";
            BMsgCopyRight = "";
            //读取授权信息
            _sqlStrCmd = "Select Top 1 FRegCode from TSysInfo";
            _sqlCmd = new SqlCommand(_sqlStrCmd, _sqlCnn);
            _sqlDra = _sqlCmd.ExecuteReader();
            while (_sqlDra.Read())
            {
                //判断是否是注册用户，否则一直正常使用功能
                if (_sqlDra["FRegCode"].ToString().Length == 23)
                {
                    _BCopyRight = 1;
                }
                else
                {
                    _BCopyRight = 0;
                }
            }
            _sqlDra.Close();
            _sqlDra.Dispose();
            _sqlCmd.Dispose();
            _sqlCnn.Close();
            _sqlCnn.Dispose();
            //如果下列代码为真，则为最高系统管理员集团
            string _PVValue = "";
            try
            {
                // AppSettings returns null for an absent key rather than throwing, and the null
                // check below handles that; the empty catch only covers failures while loading the
                // configuration.
                _PVValue = ConfigurationManager.AppSettings["PV"];
            }
            catch
            {

            }
            if (_PVValue != null)
            {
                // Only a value of exactly 48 characters is tried, which BDecrypt reads as 24 bytes
                // of hex.
                if (_PVValue.Length == 48)
                {
                    //解密
                    string _Value = BEncryptDecrypt.BDecrypt(_PVValue, "@@@@@@@@");
                    // BDecrypt returns "ERROR" on any failure, which never equals this value, so a
                    // bad PV leaves the licence as read from the database; a match lifts the user
                    // limit by setting BUserNumber to "-1".
                    if (_Value == "＊＊＊＊＊＊＊＊")
                    {
                        //最高系统管理员
                        _BCopyRight = 1;
                        _BUserNumber = "-1";
                    }
                }
            }
        }

        //用户登录记录
        public static void AddUser(string _UserID, string _Date)
        {
            // Scans all 50 slots, keeping the first free one in J and stopping at a slot whose ID
            // equals _UserID. The continue skips the ID test only for that first free slot, so an
            // existing entry further on is still found and not duplicated. Example: slots "a",
            // free, "b": AddUser("b", t) updates slot 2's time, while AddUser("c", t) fills slot
            // 1. When no slot is free and the ID is absent, the user is not recorded and nothing
            // signals it.
            bool IsEx = false;
            int I = -1;
            int J = -1;
            for (int i = 0; i < 50; i++)
            {
                if (_BUserOnline[i, 0] == "" || _BUserOnline[i, 0] == null)
                {
                    if (J == -1)
                    {
                        J = i;
                        continue;
                    }
                }
                if (_BUserOnline[i, 0] == _UserID)
                {
                    IsEx = true;
                    I = i;
                    break;
                }
            }
            if (IsEx)
            {
                _BUserOnline[I, 1] = _Date;
            }
            else
            {
                if (J != -1 && J < 50)
                {
                    _BUserOnline[J, 0] = _UserID;
                    _BUserOnline[J, 1] = _Date;
                }
            }
        }

        //用户退出登录
        public static void DelUser(string _UserID)
        {
            // Clears only the first slot whose ID matches, turning it back into a free slot; an
            // unknown ID changes nothing.
            for (int i = 0; i < 50; i++)
            {
                if (_BUserOnline[i, 0] == _UserID)
                {
                    _BUserOnline[i, 0] = "";
                    _BUserOnline[i, 1] = "";
                    break;
                }
            }
        }

        //清理超时在线用户
        public static void ClearUser()
        {
            // Frees every occupied slot whose login time plus 2 hours is earlier than now; for
            // example, a time of 10:00 is cleared any time after 12:00. DateTime.Parse throws on
            // time text that is null or not a date, which stops the sweep at that slot.
            for (int i = 0; i < 50; i++)
            {
                if (_BUserOnline[i, 0] != "" && _BUserOnline[i, 0] != null)
                {
                    //超过2小时则清理session
                    if (DateTime.Parse(_BUserOnline[i, 1]).AddHours(2) < DateTime.Now)
                    {
                        _BUserOnline[i, 0] = "";
                        _BUserOnline[i, 1] = "";
                    }
                }
            }
        }

        //判断在线用户是否超出授权
        public static bool ValidateUser()
        {
            // Counts IDs that are neither null nor empty. If BUserNumber is "-1", any count is
            // accepted; otherwise a count above the limit gives false, so with a limit of 5, five
            // online users pass and six fail. A non-numeric BUserNumber, such as an empty
            // FUserNumber, makes int.Parse throw.
            int _I = 0;
            for (int i = 0; i < 50; i++)
            {
                if (_BUserOnline[i, 0] != null)
                {
                    if (_BUserOnline[i, 0] != "")
                    {
                        _I = _I + 1;
                    }
                }
            }
            if (BUserNumber == "-1")
            {
                return true;
            }
            if (_I > int.Parse(BUserNumber))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //记录出错代码
        private static string _BErrorCode = "";
        public static string BErrorCode
        {
            get
            {
                return _BErrorCode;
            }
            set
            {
                _BErrorCode = value;
            }
        }

        //记录出错代码2
        private static string _BErrorMsg = "";
        public static string BErrorMsg
        {
            get
            {
                return _BErrorMsg;
            }
            set
            {
                _BErrorMsg = value;
            }
        }

    }
}
