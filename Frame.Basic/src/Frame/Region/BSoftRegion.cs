using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Frame.Basic.Common;


namespace Frame.Region
{

    /// <summary>
    /// Instance methods take their data from the properties below, so callers set them before
    /// BMakeRegionFile, BUpdateRegInfo(3, …) or BSetRegInfo. The static methods work only on files,
    /// the registry and the database.
    /// </summary>
    public class BSoftRegion
    {
        public BSoftRegion()
        {
        }
        #region 私有变量定义
        /// <summary>
        /// Each instance has its own data access object. BStrSql is a scratch field that every
        /// instance method overwrites before each query, so it carries no meaning between calls.
        /// </summary>
        Frame.Basic.DataBase.BSDataAccess BDA = new Frame.Basic.DataBase.BSDataAccess();
        string BStrSql="";
        /// <summary>
        /// A static text-file helper shared by the static and instance methods. Every file read and
        /// write in this class goes through it.
        /// </summary>
        static BOptTXTFile BOptTxt = new BOptTXTFile();
      
        private string _BCPU="";
        private string _BHD="";
        private string _BNetCard="";
        private string _BProgrameName="";
        private string _BProgrameEdition="";
        /// <summary>
        /// Defaults to "1". Once this value is stored in FUserNumber, BShowRegInfo shows it as the
        /// single-machine label.
        /// </summary>
        private string _BUserNumber="1";
        private string _BProgrameVersion="";
        private string _BCharacterCode="";
        private string _BUnitName="";
        private string _BUnitAddress="";
        private string _BUnitLinkMan="";
        private string _BUnitLinkTel="";
        private string _BUnitE_mail="";
        #endregion
        #region 公共方法定义

        /// <summary>
        /// CPU编码
        /// </summary>
        public string BCPU
        {
            get { return _BCPU; }
            set { _BCPU=value; }
        }

        /// <summary>
        /// 硬盘编码
        /// </summary>
        public string BHD
        {
            get { return _BHD; }
            set { _BHD=value; }
        }

        /// <summary>
        /// 网卡编码
        /// </summary>
        public string BNetCard
        {
            get { return _BNetCard; }
            set { _BNetCard=value; }
        }

        /// <summary>
        /// 授权软件名称
        /// </summary>
        public string BProgrameName
        {
            get { return _BProgrameName; }
            set { _BProgrameName=value; }
        }

        /// <summary>
        /// 授权软件版本
        /// </summary>
        public string BProgrameEdition
        {
            get { return _BProgrameEdition; }
            set { _BProgrameEdition=value; }
        }

        /// <summary>
        /// 授权用户数
        /// </summary>
        public string BUserNumber
        {
            get { return _BUserNumber; }
            set { _BUserNumber=value; }
        }

        /// <summary>
        /// 授权软件版本
        /// </summary>
        public string BProgrameVersion
        {
            get { return _BProgrameVersion; }
            set { _BProgrameVersion=value; }
        }

        /// <summary>
        /// 授权软性编码
        /// </summary>
        public string BCharacterCode
        {
            get { return _BCharacterCode; }
            set { _BCharacterCode=value; }
        }

        /// <summary>
        /// 授权单位名称
        /// </summary>
        public string BUnitName
        {
            get { return _BUnitName; }
            set { _BUnitName=value; }
        }
        /// <summary>
        /// 授权单位地址
        /// </summary>
        public string BUnitAddress
        {
            get { return _BUnitAddress; }
            set { _BUnitAddress=value; }
        }
        /// <summary>
        /// 授权单位联系人
        /// </summary>
        public string BUnitLinkMan
        {
            get { return _BUnitLinkMan; }
            set { _BUnitLinkMan=value; }
        }
        /// <summary>
        /// 授权单位联系电话
        /// </summary>
        public string BUnitLinkTel
        {
            get { return _BUnitLinkTel; }
            set { _BUnitLinkTel=value; }
        }
        /// <summary>
        /// 授权单位E-MAIL
        /// </summary>
        public string BUnitE_mail
        {
            get { return _BUnitE_mail; }
            set { _BUnitE_mail=value; }
        }

        /// <summary>
        /// 验证文件是否有效
        /// </summary>
        /// <param name="__FilePath">文件路径</param>
        /// <param name="__FileSize">文件大小</param>
        /// <returns></returns>
        public static bool BValidateImg(string __FilePath, long __FileSize)
        {
            // Returns true only when the file exists and its length in bytes equals __FileSize
            // exactly. For example, a 1024-byte file gives true for 1024 and false for 1023.
            FileInfo fileInfo = new FileInfo(__FilePath);
            if (!fileInfo.Exists)
            {
                return false;
            }
            if (fileInfo.Length == __FileSize)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 统一信息描述
        /// </summary>
        /// <returns>要显示的信息</returns>
        public string BShowRegInfo()
        {
            // Builds an HTML fragment. Its links are relative paths to the Region_1 and Region_2
            // pages, so it expects to be shown from a page one level above the Region folder.
            string sShowInfo="";
            ///判断是否从试用安装的程序
            bool bIsKfBB=false;
            string sPV="";
            // If reading the config throws, sPV stays "" and control falls through to the database
            // branch.
            try
            {
                sPV=ConfigurationManager.AppSettings["PV"];
            }
            catch
            {

            }
            // Only a PV setting of exactly 48 characters is decrypted. If the result matches a
            // fixed marker string, the internal-development banner is shown and the database is
            // never queried.
            if (sPV!=null && sPV!="" && sPV.Length==48)
            {
                string sOrgPV=Frame.Basic.Common.BEncryptDecrypt.BDecrypt(sPV,"@@@@@@@@");
                if (sOrgPV=="ＮｅｉＢｕＫａｉＦａ")
                {
                    bIsKfBB = true;
                }
            }
            if (bIsKfBB == true)
            {
                sShowInfo="<font style='font-size:14px'><B style='color:red'>内部开发版：此版本为内部开发测试版本。如您为正式用户，请单击[<a style='color:Red;font-size:13px;font-weight:bold;' href='Region/Region_1.aspx'><B><U>注册</U></B></a>]升级为正式版！</B></font>";
            }
            else
            {
                // Only the first row of TSysInfo is used, even if the table holds more.
                BStrSql="Select Top 1 * from TSysInfo";

                DataTable dtTemp = BDA.BSelectDataSet(BStrSql).Tables[0];

                string UserNameber = "";
                if (dtTemp.Rows.Count != 0)
                {
                    UserNameber = dtTemp.Rows[0]["FUserNumber"].ToString();

                    // Maps the stored user count to a label: "1", "25" and "50" get their own
                    // labels, and any other value gets the unlimited label. This includes the 3
                    // that the seed inserts in this class write.
                    if (UserNameber == "1")
                    {
                        UserNameber = "单机版";
                    }
                    else if (UserNameber == "25")
                    {
                        UserNameber = "25用户版";
                    }
                    else if (UserNameber == "50")
                    {
                        UserNameber = "50用户版";
                    }
                    else
                    {
                        UserNameber = "无限用户版";
                    }

                }


                // The branches are tested in order. No row, an empty FRegCode or "Test" gives the
                // generate link. "Region" gives the regenerate and enter-serial links. A code of
                // exactly 23 characters gives the licensed banner. Anything else falls back to the
                // generate link.
                if (dtTemp.Rows.Count == 0)
                {
                    sShowInfo = "[<a style='color:Red;font-size:13px;font-weight:bold;' href='Region/Region_1.aspx'><B><U>生成注册文件</U></B></a>]";
                }
                else if (dtTemp.Rows[0]["FRegCode"].ToString() == "" || dtTemp.Rows[0]["FRegCode"].ToString() == "Test")
                {
                    sShowInfo = "[<a style='color:Red;font-size:13px;font-weight:bold;' href='Region/Region_1.aspx'><B><U>生成注册文件</U></B></a>]";
                }
                else if (dtTemp.Rows[0]["FRegCode"].ToString() == "Region")
                {
                    sShowInfo = "[<a style='color:Red;font-size:13px;font-weight:bold;' href='Region/Region_1.aspx?action=1'><B><U>重新生成注册文件</U></B></a>]&nbsp;&nbsp;[<a style='color:Red;font-size:13px;font-weight:bold;' href='Region/Region_2.aspx'><B><U>输入序列号</U></B></a>]";
                }
                else if (dtTemp.Rows[0]["FRegCode"].ToString().Length == 23)
                {
                    // The edition has the character 版 removed because the user-count label that
                    // follows already ends with it.
                    sShowInfo = "<font style='font-size:14px'>已授权：<B style='color:red'>" + dtTemp.Rows[0]["FSchoolName"].ToString() + "</B>&nbsp;&nbsp;&nbsp;&nbsp;版本：" + dtTemp.Rows[0]["FProgrameEdition"].ToString().Replace("版", "") + "&nbsp;" + UserNameber + "&nbsp;&nbsp;&nbsp;&nbsp;版本号：" + dtTemp.Rows[0]["FProgrameVersion"].ToString() + "</font>";
                }
                else
                {
                    sShowInfo = "[<a style='color:Red;font-size:13px;font-weight:bold;' href='Region/Region_1.aspx'><B><U>生成注册文件</U></B></a>]";
                }
            }
            return sShowInfo;
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        private static string BSqlStr(string sValue)
        {
            // A null value becomes "". Each single quote is doubled so the value can sit inside a
            // quoted SQL literal; for example, a'b becomes a''b.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 更新注册信息
        /// </summary>
        /// <param name="iFlag">操作标志  1:修改为测试模式 2:修改为注册模式</param>
        public void BUpdateRegInfo(int iFlag,string sRegCode)
        {
            ///修改为注册给试用模式
            if (iFlag == 1)
            {
                // Flag 1 marks the table as trial ("Test"). If the table is empty, the scalar
                // comes back as "" and a seed row is inserted instead of updated.
                BStrSql = "Select Top 1 FID from TSysInfo ";
                if (BDA.BExecuteScalar(BStrSql) == "")
                {
                    ///添加
                    BStrSql = "Insert Into TSysInfo (FProgrameName,FProgrameEdition,FProgrameVersion,FCharacterCode,FSchoolName,FSchoolAddress,FSchoolLinkMan,FSchoolLinkTel,FSchoolE_mail,FRegCode,FUserNumber)";
                    BStrSql += " Values('协同资产管理系统','高校版','V2008(2.4)','Test','示例大学','示例路1号','某联系人','000-00000000','contact@mail.example','Test',3)";
                    BDA.BInsertData(BStrSql);
                }
                else
                {
                    ///更新
                    BStrSql = "Update TSysInfo Set FRegCode='Test'";
                    // The UPDATE has no WHERE clause, so every row in TSysInfo gets the new
                    // FRegCode.
                    BDA.BUpdata(BStrSql);
                }

            }
            ///修改为生成注册文件模式
            else if (iFlag == 2)
            {
                // Flag 2 marks the table as waiting for a serial ("Region"). If the table is
                // empty, the same seed row with FRegCode 'Test' is inserted, so a second call is
                // needed to reach the 'Region' state.
                BStrSql = "Select Top 1 FID from TSysInfo ";
                if (BDA.BExecuteScalar(BStrSql) == "")
                {
                    ///添加
                    BStrSql = "Insert Into TSysInfo (FProgrameName,FProgrameEdition,FProgrameVersion,FCharacterCode,FSchoolName,FSchoolAddress,FSchoolLinkMan,FSchoolLinkTel,FSchoolE_mail,FRegCode,FUserNumber)";
                    BStrSql += " Values('协同资产管理系统','高校版','V2008(2.4)','Test','示例大学','示例路1号','某联系人','000-00000000','contact@mail.example','Test',3)";
                    BDA.BInsertData(BStrSql);
                }
                else
                {
                    ///更新
                    BStrSql = "Update TSysInfo Set FRegCode='Region'";
                    BDA.BUpdata(BStrSql);
                }

            }
            ///修改为注册时的状态
            else if (iFlag == 3)
            {
                // Flag 3 writes the registered state from this instance's properties. sRegCode is
                // stored in both FCharacterCode and FRegCode.
                BStrSql = "Select Top 1 FID from TSysInfo ";
                if (BDA.BExecuteScalar(BStrSql) == "")
                {
                    ///添加
                    BStrSql = "Insert Into TSysInfo (FProgrameName,FProgrameEdition,FProgrameVersion,FCharacterCode,FSchoolName,FSchoolAddress,FSchoolLinkMan,FSchoolLinkTel,FSchoolE_mail,FRegCode,FUserNumber)";
                    // All values pass through BSqlStr. FUserNumber is written here as a quoted
                    // string, while the seed rows write the number 3.
                    BStrSql += " Values('" + BSqlStr(BProgrameName) + "','" + BSqlStr(BProgrameEdition) + "','" + BSqlStr(BProgrameVersion) + "','" + BSqlStr(sRegCode) + "','" + BSqlStr(BUnitName) +
                        "','" + BSqlStr(BUnitAddress) + "','" + BSqlStr(BUnitLinkMan) + "','" + BSqlStr(BUnitLinkTel) + "','" + BSqlStr(BUnitE_mail) + "','" + BSqlStr(sRegCode) + "','" + BSqlStr(BUserNumber) + "')";
                    BDA.BInsertData(BStrSql);
                }
                else
                {
                    ///更新
                    BStrSql = "Update TSysInfo Set FProgrameName='" + BSqlStr(BProgrameName) + "',FProgrameEdition='" + BSqlStr(BProgrameEdition) +
                        "',FProgrameVersion='" + BSqlStr(BProgrameVersion) + "',FCharacterCode='" + BSqlStr(sRegCode) + "',FSchoolName='" + BSqlStr(BUnitName) +
                        "',FSchoolAddress='" + BSqlStr(BUnitAddress) + "',FSchoolLinkMan='" + BSqlStr(BUnitLinkMan) + "',FSchoolLinkTel='" + BSqlStr(BUnitLinkTel) + "',FSchoolE_mail='" + BSqlStr(BUnitE_mail) +
                        "',FRegCode='" + BSqlStr(sRegCode) + "',FUserNumber='" + BSqlStr(BUserNumber) + "'";
                    BDA.BUpdata(BStrSql);
                }
                ///修改单位名称
                BStrSql = "Update TDepartMent Set FName='" + BSqlStr(BUnitName) + "' Where FID=1 Or FCode='000000'";
                BDA.BUpdata(BStrSql);
                BStrSql = "Update TPlace Set FName='" + BSqlStr(BUnitName) + "' Where FID=1 Or FCode='000000'";
                BDA.BUpdata(BStrSql);
            }
            else if (iFlag == -1)
            {
                // Flag -1 resets the table to the fixed seed values, inserting a row if none
                // exists.
                BStrSql = "Select Top 1 FID from TSysInfo ";
                if (BDA.BExecuteScalar(BStrSql) == "")
                {
                    ///添加
                    BStrSql = "Insert Into TSysInfo (FProgrameName,FProgrameEdition,FProgrameVersion,FCharacterCode,FSchoolName,FSchoolAddress,FSchoolLinkMan,FSchoolLinkTel,FSchoolE_mail,FRegCode,FUserNumber)";
                    BStrSql += " Values('协同资产管理系统','高校版','V2008(2.4)','Test','示例大学','示例路1号','某联系人','000-00000000','contact@mail.example','Test',3)";
                    BDA.BInsertData(BStrSql);
                }
                else
                {
                    ///更新
                    BStrSql = "Update TSysInfo Set FProgrameName='协同资产管理系统',FProgrameEdition='高校版',"
                              + "FProgrameVersion='V2008(2.4)',FCharacterCode='Test',FSchoolName='示例大学',"
                              + "FSchoolAddress='示例路1号',FSchoolLinkMan='某联系人',FSchoolLinkTel='000-00000000',FSchoolE_mail='Test',"
                              + "FRegCode='Test',FUserNumber=3";
                    BDA.BUpdata(BStrSql);
                }

            }
            // Runs after every branch, including an unrecognised flag that changed nothing, so the
            // cached registration info in BCommValue is reloaded from the table.
            Frame.Basic.BCommValue.BGetRegInfo();
        }
        /// <summary>
        /// 修改信息文件
        /// </summary>
        /// <param name="sFilePath">文件路径</param>
        /// <param name="iFlag">操作标志 3 修改为注册用户信息系统</param>
        /// <param name="sRegCode">注册码</param>
        /// <returns>成功 true 不成功 false</returns>
        public bool BUpdateFileInfo(string sFilePath, int iFlag, string sRegCode)
        {
            // Only flag 3 does anything. Any other flag returns true without touching the file.
            if (iFlag == 3)
            {
                FileInfo fileInfo = new FileInfo(sFilePath);
                ///文件存在
                if (fileInfo.Exists)
                {
                    ///判断是否能够直接向后面添加
                    int iLineNum = 0;
                    // Counts non-empty lines. A count of 16 is a request file from
                    // BMakeRegionFile, and 17 is one that already has a serial line.
                    string[] ReadF = BOptTxt.BReadTextFileSAry(sFilePath);
                    for (int R = 0; R < ReadF.Length; R++)
                    {
                        if (ReadF[R] != null && ReadF[R] != "")
                        {
                            iLineNum += 1;
                        }
                    }
                    ///尾部是回车换行
                    if (iLineNum == 16)
                    {
                        BOptTxt.BAppendTextFile(sFilePath, sRegCode, true);
                    }
                    ///尾部 sRegCode内容直接接入
                    else if (iLineNum == 17)
                    {
                        ///先写入至第16行
                        for (int k = 0; k < 16; k++)
                        {
                            if (k == 0)
                            {
                                BOptTxt.BAppendTextFile(sFilePath, ReadF[k],false);
                            }
                            else
                            {
                                BOptTxt.BAppendTextFile(sFilePath, ReadF[k],true);
                            }
                        }
                        BOptTxt.BAppendTextFile(sFilePath, sRegCode, true);
                    }
                }
                ///文件不存在
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 生成申请注册文件
        /// </summary>
        /// <param name="FilePath"></param>
        public void BMakeRegionFile(string FilePath)
        {
            ///基本信息
            string _s1 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BGetMachinInfo.BGetInfo_CPU());
            string _s2 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BGetMachinInfo.BGetInfo_HD());
            string _s3 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BGetMachinInfo.BGetInfo_NetCard());
            string _s4 = BGetMachinInfo.BGetInfo_Validate();
            ///软件信息
            string _s5 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BProgrameName);
            string _s6 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BProgrameEdition);
            string _s7 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BProgrameVersion);
            string _s8 = BGetValidate_Soft(_s5, _s6, _s7);
            ///单位信息            
            string _s9 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUnitName);
            string _s10 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUnitAddress);
            string _s11 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUnitLinkMan);
            string _s12 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUnitLinkTel);
            string _s13 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUnitE_mail);
            string _s14 = BGetValidate_Unit(_s9, _s10, _s11, _s12, _s13);
            string _s15 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUserNumber);
            string _s16 = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s15, _s4.Substring(0, 8));
            // Deleting any old file first means the result has exactly 16 lines, which is the
            // count BUpdateFileInfo checks for.
            FileInfo fileInfo = new FileInfo(FilePath);
            if (fileInfo.Exists)
            {
                fileInfo.Delete();
            }
            BOptTxt.BAppendTextFile(FilePath, _s1, true);
            BOptTxt.BAppendTextFile(FilePath, _s2, true);
            BOptTxt.BAppendTextFile(FilePath, _s3, true);
            BOptTxt.BAppendTextFile(FilePath, _s4, true);
            BOptTxt.BAppendTextFile(FilePath, _s5, true);
            BOptTxt.BAppendTextFile(FilePath, _s6, true);
            BOptTxt.BAppendTextFile(FilePath, _s7, true);
            BOptTxt.BAppendTextFile(FilePath, _s8, true);
            BOptTxt.BAppendTextFile(FilePath, _s9, true);
            BOptTxt.BAppendTextFile(FilePath, _s10, true);
            BOptTxt.BAppendTextFile(FilePath, _s11, true);
            BOptTxt.BAppendTextFile(FilePath, _s12, true);
            BOptTxt.BAppendTextFile(FilePath, _s13, true);
            BOptTxt.BAppendTextFile(FilePath, _s14, true);
            BOptTxt.BAppendTextFile(FilePath, _s15, true);
            BOptTxt.BAppendTextFile(FilePath, _s16, true);
        }

        /// <summary>
        /// 获取软件信息的编码
        /// </summary>
        /// <param name="_s1"></param>
        /// <param name="_s2"></param>
        /// <param name="_s3"></param>
        /// <returns></returns>
        public static string BGetValidate_Soft(string _s1, string _s2, string _s3)
        {
            string _ReValue = "";
            string _tmp = "";
            string _KeyV = "";
            //获取编码值
            _KeyV = _s1;
            // The key _tmp is built from the middle 3, 2 and 3 characters of the three inputs.
            // When BGetMiddleChars returns "", fixed filler letters of the same count are used
            // instead. For example, three empty inputs give the key "ABCDEFGH".
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 3);
            if (_KeyV == "")
            {
                _tmp += "ABC";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = _s2;
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 2);
            if (_KeyV == "")
            {
                _tmp += "DE";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = _s3;
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 3);
            if (_KeyV == "")
            {
                _tmp += "FGH";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s1, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s2, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s3, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);

            return _ReValue;
        }

        /// <summary>
        /// 获取单位信息的编码
        /// </summary>
        /// <param name="_s1"></param>
        /// <param name="_s2"></param>
        /// <param name="_s3"></param>
        /// <returns></returns>
        public static string BGetValidate_Unit(string _s1, string _s2, string _s3, string _s4, string _s5)
        {
            string _ReValue = "";
            string _tmp = "";
            string _KeyV = "";
            //获取编码值
            _KeyV = _s1;
            // Same scheme as BGetValidate_Soft, but over five inputs. The key takes 2, 2, 2, 1 and
            // 1 middle characters, with the fillers AB, DE, FG, H and J.
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 2);
            if (_KeyV == "")
            {
                _tmp += "AB";
            }
            else
            {
                _tmp += _KeyV;
            }

            _KeyV = _s2;
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 2);
            if (_KeyV == "")
            {
                _tmp += "DE";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = _s3;
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 2);
            if (_KeyV == "")
            {
                _tmp += "FG";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = _s4;
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 1);
            if (_KeyV == "")
            {
                _tmp += "H";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = _s5;
            _KeyV = BGetMachinInfo.BGetMiddleChars(_KeyV, 1);
            if (_KeyV == "")
            {
                _tmp += "J";
            }
            else
            {
                _tmp += _KeyV;
            }
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s1, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s2, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s3, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s4, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);
            _KeyV = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_s5, _tmp);
            _ReValue += BGetMachinInfo.BGetMiddleChars(_KeyV, 10);

            return _ReValue;
        }
        /// <summary>
        /// 验证单位信息是否有效
        /// </summary>
        /// <param name="_s1"></param>
        /// <param name="_s2"></param>
        /// <param name="_s3"></param>
        /// <returns></returns>
        public static bool BValidateUNInfo(string _s1, string _s2, string _s3)
        {

            string _Sorg = _s1;

            // Encrypts _s1 with the first 8 characters of _s2 and requires an exact match with
            // _s3. _s2 must have at least 8 characters or Substring throws.
            string _SN = Frame.Basic.Common.BEncryptDecrypt.BEncrypt(_Sorg, _s2.Substring(0, 8));

            if (_SN != _s3)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 判断注册文件的信息是否有效
        /// </summary>
        /// <param name="FilePath">注册文件路径</param>
        /// <returns></returns>
        public static int BValidateDBInfo(string FilePath)
        {
            // Being static, it creates its own data access object instead of using the instance
            // field.
            Frame.Basic.DataBase.BSDataAccess BDA = new Frame.Basic.DataBase.BSDataAccess();

            string BStrSql = "Select FRegCode from TSysInfo";
            // Only the first FRegCode is compared, and the method returns 1 only on a full match.
            // Otherwise it returns 0.
            string FRegCode = BDA.BExecuteScalar(BStrSql);

            ///首先，判断数据库编码是否正确
            if (FRegCode.Length == 23)
            {
                FileInfo fileinfo = new FileInfo(FilePath);
                if (!fileinfo.Exists)
                {
                    return 0;
                }
                string[] str = BOptTxt.BReadTextFileSAry(FilePath);

                if (FRegCode == str[16])
                {
                    return 1;
                }
                return 0;
            }
            return 0;
        }

        public static bool BValidateRegInfo(string FilePath)
        {
            string[] strChk = BOptTxt.BReadTextFileSAry(FilePath);


            int[] iCheck = { 1, 2, 3, 5, 6, 7, 9, 10, 11, 12, 13, 15 };

            for (int i = 0; i < iCheck.Length; i++)
            {
                string ReValue = Frame.Basic.Common.BEncryptDecrypt.BDecrypt(strChk[iCheck[i] - 1]);
                if (ReValue == "ERROR")
                {
                    return false;
                }
            }
            if (Frame.Basic.Common.BGetMachinInfo.BGetInfo_Validate() != strChk[3])
            {
                return false;
            }
            if (BGetValidate_Soft(strChk[4], strChk[5], strChk[6]) != strChk[7])
            {
                return false;
            }
            if (BGetValidate_Unit(strChk[8], strChk[9], strChk[10], strChk[11], strChk[12]) != strChk[13])
            {
                return false;
            }
            return true;
        }

        public static bool BValidateSNInfo(string FilePath)
        {
            string[] strChk = BOptTxt.BReadTextFileSAry(FilePath);
            string _s1 = "";
            string _tmp = "";
            int iMod = 0;
            _tmp = strChk[3];
            iMod = strChk[3].Length / 8;
            string _s2 = _tmp[0].ToString() + _tmp[iMod].ToString() + _tmp[iMod * 2].ToString() + _tmp[iMod * 3].ToString() + _tmp[iMod * 4].ToString() + _tmp[iMod * 5].ToString() + _tmp[iMod * 6].ToString() + _tmp[iMod * 7].ToString();

            _tmp = strChk[7];
            iMod = strChk[7].Length / 8;
            string _s3 = _tmp[0].ToString() + _tmp[iMod].ToString() + _tmp[iMod * 2].ToString() + _tmp[iMod * 3].ToString() + _tmp[iMod * 4].ToString() + _tmp[iMod * 5].ToString() + _tmp[iMod * 6].ToString() + _tmp[iMod * 7].ToString();

            _tmp = strChk[13];
            iMod = strChk[13].Length / 8;
            string _s4 = _tmp[0].ToString() + _tmp[iMod].ToString() + _tmp[iMod * 2].ToString() + _tmp[iMod * 3].ToString() + _tmp[iMod * 4].ToString() + _tmp[iMod * 5].ToString() + _tmp[iMod * 6].ToString() + _tmp[iMod * 7].ToString();

            _s1 = BEncryptDecrypt.BEncrypt(_s2, _s3);
            _s1 = BEncryptDecrypt.BEncrypt(_s1, _s4);
            _s1 = BEncryptDecrypt.BEncrypt(_s1, _s2);

            // Samples 20 characters at step length/20 and groups them 5-5-5-5 with dashes, giving
            // 23 characters. For example, a 40-character _s1 gives step 2 and positions 0, 2, …,
            // 38. This must stay identical to BMakeSN, or valid serials will be rejected.
            iMod = _s1.Length / 20;
            string _s = "";

            string _s5 = _s + _s1[0] + _s1[iMod] + _s1[iMod * 2] + _s1[iMod * 3] + _s1[iMod * 4] + "-";
            _s = _s5 + _s1[iMod * 5] + _s1[iMod * 6] + _s1[iMod * 7] + _s1[iMod * 8] + _s1[iMod * 9] + "-";
            _s = _s + _s1[iMod * 10] + _s1[iMod * 11] + _s1[iMod * 12] + _s1[iMod * 13] + _s1[iMod * 14] + "-";
            _s = _s + _s1[iMod * 15] + _s1[iMod * 16] + _s1[iMod * 17] + _s1[iMod * 18] + _s1[iMod * 19];
            if (!BValidateUNInfo(strChk[14], strChk[3], strChk[15]))
            {
                return false;
            }
            if (_s != strChk[16])
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 生成序列号
        /// </summary>
        /// <param name="FilePath">注册文件路径</param>
        /// <param name="IsWriteSN">是否写入序列号</param>
        /// <returns></returns>
        public static string BMakeSN(string FilePath, bool IsWriteSN)
        {
            string[] strChk = BOptTxt.BReadTextFileSAry(FilePath);
            string _s1 = "";
            string _tmp = "";
            int iMod = 0;
            _tmp = strChk[3];
            iMod = strChk[3].Length / 8;
            string _s2 = _tmp[0].ToString() + _tmp[iMod].ToString() + _tmp[iMod * 2].ToString() + _tmp[iMod * 3].ToString() + _tmp[iMod * 4].ToString() + _tmp[iMod * 5].ToString() + _tmp[iMod * 6].ToString() + _tmp[iMod * 7].ToString();

            _tmp = strChk[7];
            iMod = strChk[7].Length / 8;
            string _s3 = _tmp[0].ToString() + _tmp[iMod].ToString() + _tmp[iMod * 2].ToString() + _tmp[iMod * 3].ToString() + _tmp[iMod * 4].ToString() + _tmp[iMod * 5].ToString() + _tmp[iMod * 6].ToString() + _tmp[iMod * 7].ToString();

            _tmp = strChk[13];
            iMod = strChk[13].Length / 8;
            string _s4 = _tmp[0].ToString() + _tmp[iMod].ToString() + _tmp[iMod * 2].ToString() + _tmp[iMod * 3].ToString() + _tmp[iMod * 4].ToString() + _tmp[iMod * 5].ToString() + _tmp[iMod * 6].ToString() + _tmp[iMod * 7].ToString();

            _s1 = BEncryptDecrypt.BEncrypt(_s2, _s3);
            _s1 = BEncryptDecrypt.BEncrypt(_s1, _s4);
            _s1 = BEncryptDecrypt.BEncrypt(_s1, _s2);

            // Builds the 23-character serial in the same way as BValidateSNInfo.
            iMod = _s1.Length / 20;
            string _s = "";

            string _s5 = _s + _s1[0] + _s1[iMod] + _s1[iMod * 2] + _s1[iMod * 3] + _s1[iMod * 4] + "-";
            _s = _s5 + _s1[iMod * 5] + _s1[iMod * 6] + _s1[iMod * 7] + _s1[iMod * 8] + _s1[iMod * 9] + "-";
            _s = _s + _s1[iMod * 10] + _s1[iMod * 11] + _s1[iMod * 12] + _s1[iMod * 13] + _s1[iMod * 14] + "-";
            _s = _s + _s1[iMod * 15] + _s1[iMod * 16] + _s1[iMod * 17] + _s1[iMod * 18] + _s1[iMod * 19];
            string _s6 = BEncryptDecrypt.BEncrypt(strChk[14], strChk[3].Substring(0, 8));
            if (_s6 != strChk[15])
            {
                return "";
            }
            if (IsWriteSN)
            {
                BOptTxt.BAppendTextFile(FilePath, _s, true);
            }
            return _s;
        }

        /// <summary>
        /// 写入软件注册信息
        /// </summary>
        /// <param name="sUseRights">使用权限</param>
        /// <param name="sRegCode">注册码</param>
        public void BSetRegInfo(string sUseRights, string sInstallDate, string sRegCode, string sFinishDate)
        {
            // Writes to two registry locations under HKEY_LOCAL_MACHINE, creating each missing key
            // from parent to child first. The first is a product key named by
            // BCommValue.BProgrameCode. Every value is stored encrypted.
            BOptReg RegInfo = new BOptReg("HKEY_LOCAL_MACHINE");
            if (!RegInfo.BIsExist("SOFTWARE\\GarviRo"))
            {
                RegInfo.BCreateRegKey("SOFTWARE\\GarviRo");
            }
            if (!RegInfo.BIsExist("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode))
            {
                RegInfo.BCreateRegKey("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode);
            }

            RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "ProgrameName", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BProgrameName));
            RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "ProgrameVersion", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BProgrameVersion));
            RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "ProgrameEditon", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BProgrameEdition));
            RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "UseRights", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sUseRights));
            RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "UserNumber", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUserNumber));
            RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "RegCode", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sRegCode));

            
            // Install and finish dates are written only when sUseRights is "Office" or no
            // InstallDate exists yet (read back as the default "NULL"). Any other call keeps the
            // first trial window.
            if (sUseRights == "Office" || RegInfo.BGetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "InstallDate", "NULL") == "NULL")
            {
                RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "InstallDate", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sInstallDate));
                RegInfo.BSetRegVal("SOFTWARE\\GarviRo\\" + Frame.Basic.BCommValue.BProgrameCode, "FinishDate", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sFinishDate));               
            }
            // The second location, named by BCommValue.BRegFontCode, holds the short-named values
            // UR, UN, RC, SD, ED, VC and VR that BValidateRegInfo_Date and
            // BGetTestDateValidateResult read.
            if (!RegInfo.BIsExist("SOFTWARE\\Microsoft"))
            {
                RegInfo.BCreateRegKey("SOFTWARE\\Microsoft");
            }
            if (!RegInfo.BIsExist("SOFTWARE\\Microsoft\\ODBC"))
            {
                RegInfo.BCreateRegKey("SOFTWARE\\Microsoft\\ODBC");
            }
            if (!RegInfo.BIsExist("SOFTWARE\\Microsoft\\ODBC\\OLEBD"))
            {
                RegInfo.BCreateRegKey("SOFTWARE\\Microsoft\\ODBC\\OLEBD");
            }
            if (!RegInfo.BIsExist("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode))
            {
                RegInfo.BCreateRegKey("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode);
            }
            RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "UR", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sUseRights));
            RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "UN", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BUserNumber));
            RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "RC", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sRegCode));
            
            // The same write-once rule applies here. When the dates are written, VC is the
            // formatted install date encrypted with the formatted finish date as key, and VR is
            // reset to encrypted "False".
            if (sUseRights == "Office" || RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "SD", "NULL") == "NULL")
            {
                RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "SD", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sInstallDate));
                RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "ED", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(sFinishDate));
                RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "VC", Frame.Basic.Common.BEncryptDecrypt.BEncrypt(Frame.Basic.Common.BFunction.BFormatDateTime(sInstallDate, 5), Frame.Basic.Common.BFunction.BFormatDateTime(sFinishDate, 5)));
                RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "VR", Frame.Basic.Common.BEncryptDecrypt.BEncrypt("False"));
            }            
        }
        /// <summary>
        /// 初始化数据库信息
        /// </summary>
        public void BIniRegInfo()
        {
            Frame.Basic.DataBase.BSDataAccess da = new Frame.Basic.DataBase.BSDataAccess();
            string _Query = "";
            // Prefixing "0" makes an empty scalar parse as 0. For example, "" becomes "0" and "5"
            // becomes "05", which is 5.
            int iNum = int.Parse("0" + da.BExecuteScalar("Select Count(*) from TSysInfo"));
            if (iNum == 0)
            {
                _Query = "Insert Into TSysInfo (FProgrameName,FProgrameEdition,FProgrameVersion,FCharacterCode,FSchoolName,FSchoolAddress,FSchoolLinkMan,FSchoolLinkTel,FSchoolE_mail,FRegCode,FUserNumber) ";
                _Query += "Values('协同资产管理系统','高校版','V2008(2.4)','Test','示例大学','示例路1号','某联系人','000-00000000','contact@mail.example','Test',3)";
                da.BInsertData(_Query);
            }

            // A separate instance with the seed values writes the registry through BSetRegInfo
            // with trial rights, today's date and a finish date one month later. The dates are
            // only written if the registry has none yet.
            BSoftRegion reg = new BSoftRegion();
            reg.BProgrameName = "协同资产管理系统";
            reg.BProgrameEdition = "高校版";
            reg.BProgrameVersion = "V2008(2.4)";
            reg.BUserNumber = "1";
            reg.BUnitName = "示例大学";
            reg.BUnitAddress = "示例路1号";
            reg.BUnitLinkMan = "某联系人";
            reg.BUnitLinkTel = "000-00000000";
            reg.BUnitE_mail = "contact@mail.example";
            reg.BSetRegInfo("Test", DateTime.Now.ToShortDateString(), "Test", DateTime.Now.AddMonths(1).ToShortDateString());
        }

        /// <summary>
        /// 验证注册日期是否有效
        /// </summary>
        /// <returns></returns>
        public static int BValidateRegInfo_Date()
        {
            BOptReg RegInfo = new BOptReg("HKEY_LOCAL_MACHINE");
            // Every value is read with "" as the default, so any missing value counts as
            // incomplete below.
            string sUseRights = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "UR", "");

            string sUserNumber = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "UN", "");
            string sRegCode = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "RC", "");
            string sInstallDate = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "SD", "");
            string sFinishDate = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "ED", "");
            string sValidateCode = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "VC", "");
            // If anything is missing, the registry and table are reseeded through BIniRegInfo and
            // -1 is returned. A new trial window starts only if SD was among the missing values.
            if (sUseRights == "" || sUserNumber == "" || sRegCode == "" || sInstallDate == "" || sFinishDate == "" || sValidateCode == "")
            {
                BSoftRegion BR = new BSoftRegion();
                BR.BIniRegInfo();
                return -1;
            }
            // A fixed encrypted use-rights value returns -1 straight away and skips the date
            // checks.
            if (sUseRights == "6E890FD53366E7C2")
            {
                return -1;
            }
            string SInstallDate;
            string SFinishDate;
            try
            {
                // The dates are decrypted and round-tripped through the current culture's short
                // date format. A decrypt or parse failure returns 1.
                SInstallDate = DateTime.Parse(Frame.Basic.Common.BEncryptDecrypt.BDecrypt(sInstallDate)).ToShortDateString();
                SFinishDate = DateTime.Parse(Frame.Basic.Common.BEncryptDecrypt.BDecrypt(sFinishDate)).ToShortDateString();
            }
            catch
            {
                return 1;
            }
            // VC must equal the install date encrypted with the finish date as key, as written by
            // BSetRegInfo. A mismatch returns 1.
            if (Frame.Basic.Common.BEncryptDecrypt.BEncrypt(BFunction.BFormatDateTime(SInstallDate, 5), BFunction.BFormatDateTime(SFinishDate, 5)) != sValidateCode)
            {
                return 1;
            }
            // The finish date parses to midnight, so it is already past during the finish day
            // itself. Expiry stores encrypted "True" in VR and returns 2. Otherwise the result is
            // -1.
            if (DateTime.Now > DateTime.Parse(SFinishDate))
            {
                RegInfo.BSetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "VR", Frame.Basic.Common.BEncryptDecrypt.BEncrypt("True"));
                return 2;
            }
            return -1;
        }

        /// <summary>
        /// 试用期是否过期
        /// </summary>
        /// <returns></returns>
        public static bool BGetTestDateValidateResult()
        {
            BOptReg RegInfo = new BOptReg("HKEY_LOCAL_MACHINE");
            string sValidateResult = RegInfo.BGetRegVal("SOFTWARE\\Microsoft\\ODBC\\OLEBD\\" + Frame.Basic.BCommValue.BRegFontCode, "VR", "NULL");
            // A missing VR counts as not expired.
            if (sValidateResult == "NULL")
            {
                return false;
            }

            // Only a value that decrypts to exactly "False" counts as not expired. Any other
            // result, including a decryption failure, returns true.
            if (Frame.Basic.Common.BEncryptDecrypt.BDecrypt(sValidateResult)=="False")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 验证印象文件是否有效
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        public static bool BValidatePVInfo(string FilePath)
        {
            string[] strChk = BOptTxt.BReadTextFileSAry(FilePath);
            string sPVCode = "";
            try
            {
                sPVCode = ConfigurationManager.AppSettings["PV"];
            }
            catch
            {

            }
            // Only a 64-character PV setting is considered. It must decrypt with a fixed key
            // without returning "ERROR", and then the setting itself, not the decrypted text, must
            // equal the file's 17th line.
            if (sPVCode != null && sPVCode.Length == 64)
            {
                string ReValue = BEncryptDecrypt.BDecrypt(sPVCode, "：**&^%$@)");
                if (ReValue == "ERROR")
                {
                    return false;
                }
                if (sPVCode == strChk[16])
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
