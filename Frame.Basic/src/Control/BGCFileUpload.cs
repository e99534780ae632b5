/*
 * Provides an ASP.NET server control that uploads files, records each one as a row in the
 * TAccessory table, and shows the current attachments as links or thumbnails. The working list of
 * attachment IDs is kept in session as a pipe-separated string under "AccList_Temp:" plus the
 * control's UniqueID. GetAccessory seeds that list from a host record (BTable, BField, BFID) the
 * first time and reads it on later requests. ButtonClicked saves the file, inserts a row and reads
 * back its FID; AddAccessory appends that FID to the list and rebuilds the controls. A delete link
 * removes an ID from the list, and CreateChildControls is run again after each change so the
 * rendered list matches the session.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Frame.Basic.Control
{
    /// <summary>
    /// 文件上传控件
    /// </summary>
    public class BGCFileUpload : System.Web.UI.Control, IPostBackDataHandler, INamingContainer
    {
        /// <summary>
        /// Set from the FID of the row that ButtonClicked just inserted; stays empty until an
        /// upload in this request succeeds.
        /// </summary>
        private string _BPostFileID = "";  //当前上传的文件的ID

        /// <summary>
        /// Holds the resolved connection string, not the configuration name: both the constructor
        /// and the BConfigSetting setter look the name up in AppSettings.
        /// </summary>
        private string _BConfigSetting = ""; //数据库连接字符串的配置名
        private string _BButtonText ="";
        private string _BDirectoryPath = ""; //设置文件上传的目录
        private int _BMaxSize = -1;

        private string _BTable = "";
        private string _BField = "";
        private string _BFID = "";
        /// <summary>
        /// Cache of the session value; the BDisplayModel getter refreshes it from session on every
        /// read.
        /// </summary>
        private string _BDisplayModel = "";
        /// <summary>
        /// Created in CreateChildControls; ButtonClicked reads its PostedFile, so controls must be
        /// built before the click handler runs.
        /// </summary>
        private HtmlInputFile FileInput; //上传控件

        private string sCmd = "";//SQL语句
        /// <summary>
        /// Because it is static, this flag is shared by every instance and every request in the
        /// application domain, so CheckTable clears the attachment list only on its first run after
        /// the application starts.
        /// </summary>
        private static bool _IsFirst = false; //页面是否重新加载
        private bool _BIsCheckTable = false; //是否检查存储附件的数据表

        private string _BImgWidth = "100"; //图片附件的宽度
        private string _BImgHeight = "80"; //图片附件的高度
        /// <summary>
        /// Must be non-zero, because GetAccessory takes the image counter modulo this value to
        /// decide where a row ends.
        /// </summary>
        private int _BImgLineCounter = 3; //每行显示的图片附件个数

        /// <summary>
        /// Prefix put in front of the stored FFilePath to build each thumbnail's src, e.g. "" plus
        /// "../Upload/x.jpg".
        /// </summary>
        private string _BFrontAccessoryPath = ""; //设定后续的编辑页面的相对路径

        /// <summary>
        /// ButtonClicked saves a file only while this is false; when it is true the handler does
        /// nothing after the empty-name check.
        /// </summary>
        private bool _DatabaseOrFile = false; //SaveToDatabase()还是SaveToFile
        private bool _BIsAccessoryList = false; //是否此附件组合中的一个附件
        /// <summary>
        /// Used by _DelAccessory; ButtonClicked declares locals with the same names that shadow
        /// these fields.
        /// </summary>
        private SqlConnection cnn;
        private SqlCommand cmd;
        /// <summary>
        /// Script body without tags; RaisePostDataChangedEvent wraps it in a script element.
        /// </summary>
        private string _BRegJavaScript = ""; //需要注册的脚本，以便执行客户端JavaScript脚本语言
        private Page _BParentPage = null;


        #region 公共属性声明部分

        /// <summary>
        /// When true, CreateChildControls calls CheckTable before any query touches TAccessory.
        /// </summary>
        public bool BIsCheckTable
        {
            get { return _BIsCheckTable; }
            set { _BIsCheckTable = value; }
        }

        /// <summary>
        /// Kept in ViewState under a UniqueID-based key so it survives postbacks; reads as false
        /// until set. It switches GetAccessory between a thumbnail grid and a list of names.
        /// </summary>
        public bool BIsDisplayImg
        {
            get 
            {
                if (ViewState[this.UniqueID + "_BIsDisplayImg"] == null)
                {
                    return false;
                }
                else
                {
                    return (bool)ViewState[this.UniqueID + "_BIsDisplayImg"];
                }
            }
            set { ViewState[this.UniqueID + "_BIsDisplayImg"] = value; }
        }

        public string BImgWidth
        {
            get { return _BImgWidth; }
            set { _BImgWidth = value; }
        }

        public string BImgHeight
        {
            get { return _BImgHeight; }
            set { _BImgHeight = value; }
        }

        public int BImgLineCounter
        {
            get { return _BImgLineCounter; }
            set { _BImgLineCounter = value; }
        }

        /// <summary>
        /// The setter takes an AppSettings key and stores the value it maps to, so the getter
        /// returns a connection string; an unknown key stores null.
        /// </summary>
        public string BConfigSetting
        {
            get { return _BConfigSetting; }
            set
            {
                _BConfigSetting = ConfigurationManager.AppSettings[value];
            }
        }

        public string BButtonText
        {
            get { return _BButtonText; }
            set { _BButtonText = value; }
        }

        public string BDirectoryPath
        {
            get { return _BDirectoryPath; }
            set { _BDirectoryPath = value; }
        }

        public string BFrontAccessoryPath
        {
            get { return _BFrontAccessoryPath; }
            set { _BFrontAccessoryPath = value; }
        }

        public int BMaxSize
        {
            get { return _BMaxSize; }
            set { _BMaxSize = value; }
        }

        public bool BIsAccessoryList
        {
            get { return _BIsAccessoryList; }
            set { _BIsAccessoryList = true; }
        }

        /// <summary>
        /// Read-only view of the last inserted FID, for the host page to use after an upload.
        /// </summary>
        public string BPostFileID
        {
            get { return _BPostFileID; }
        }

        /// <summary>
        /// The setter writes both the field and session; the getter reads only session, so the
        /// value survives postbacks and reads as "" when unset. GetAccessory puts this table name
        /// into the text of the query that loads the initial ID list.
        /// </summary>
        public string BTable
        {
            get
            {
                return _GetSessionVal("BTable:" + this.UniqueID);
            }
            set
            {
                _BTable = value;
                Context.Session["BTable:" + this.UniqueID] = value;
            }
        }

        /// <summary>
        /// Name of the column in the BTable row whose value is the pipe-separated list of
        /// TAccessory FIDs; kept in session like BTable.
        /// </summary>
        public string BField
        {
            get
            {
                return _GetSessionVal("BField:" + this.UniqueID);
            }
            set
            {
                _BField = value;
                Context.Session["BField:" + this.UniqueID] = value;
            }
        }

        /// <summary>
        /// FID of the host row to read the initial list from; when empty, GetAccessory starts with
        /// no attachments.
        /// </summary>
        public string BFID
        {
            get
            {
                return _GetSessionVal("BFID:" + this.UniqueID);
            }
            set
            {
                _BFID = value;
                Context.Session["BFID:" + this.UniqueID] = value;
            }
        }

        /// <summary>
        /// Current pipe-separated ID list from session, e.g. "12|15|", or "" when none; the host
        /// page can store this back into its own field.
        /// </summary>
        public string BAccessoryList
        {
            get { return _BAccessoryList(); }
        }

        /// <summary>
        /// CSS class for the attachment name or thumbnail link; an empty value leaves the class
        /// unset.
        /// </summary>
        public string BAccessoryNameCss
        {
            get { return _GetSessionVal("BAccessoryNameCss:" + this.UniqueID); }
            set
            {
                Context.Session["BAccessoryNameCss:" + this.UniqueID] = value;
            }
        }

        /// <summary>
        /// CSS class for the delete link; GetAccessory applies it only in the name-list mode.
        /// </summary>
        public string BAccessoryEditCss
        {
            get { return _GetSessionVal("BAccessoryEditCss:" + this.UniqueID); }
            set
            {
                Context.Session["BAccessoryEditCss:" + this.UniqueID] = value;
            }
        }

        /// <summary>
        /// "Edit" adds the upload input and delete links, "Display" shows a no-attachments note
        /// when the list is empty, and any other value shows only the list.
        /// </summary>
        public string BDisplayModel
        {
            get
            {
                if (Context.Session["BDisplayModel:" + this.UniqueID] != null)
                {
                    _BDisplayModel = Context.Session["BDisplayModel:" + this.UniqueID].ToString();
                }
                else
                {
                    _BDisplayModel = "";
                }
                return _BDisplayModel;
            }
            set
            {
                _BDisplayModel = value;
                Context.Session["BDisplayModel:" + this.UniqueID] = value;
            }
        }

        public string BRegJavaScript
        {
            get { return _BRegJavaScript; }
            set { _BRegJavaScript = value; }
        }

        /// <summary>
        /// Page on which RaisePostDataChangedEvent registers BRegJavaScript.
        /// </summary>
        public Page BParentPage
        {
            get { return _BParentPage; }
            set { _BParentPage = value; }
        }
        #endregion

        #region //构造器
        /// <summary>
        /// Because _BConfigSetting starts as an empty string, the first branch is taken here and
        /// the "strConnection" setting is loaded; assigning BConfigSetting later replaces it.
        /// </summary>
        public BGCFileUpload()
        {
            if (this.BConfigSetting == null || this.BConfigSetting.Trim() == "")
            {
                this._BConfigSetting = ConfigurationManager.AppSettings["strConnection"];
            }
            else
            {
                this._BConfigSetting = ConfigurationManager.AppSettings[this.BConfigSetting];
            }
        }
        #endregion

        #region /构成上传控件
        /// <summary>
        /// 构成上传控件
        /// </summary>
        protected override void CreateChildControls()
        {
            // CreateChildControls is called again after an upload or delete; clearing first keeps
            // the old table from being rendered next to the new one.
            this.Controls.Clear();
            // Runs before GetAccessory, which queries TAccessory; CheckTable may also clear the
            // session list on its first run.
            if(this._BIsCheckTable)
            {
                CheckTable();
            }
            FileInput = new HtmlInputFile();
            FileInput.EnableViewState = true;
            FileInput.Name = "_UploadFile";
            // INamingContainer prefixes these fixed IDs with the control's UniqueID, so several
            // instances on one page don't collide.
            FileInput.ID = "_UploadFile";
            Button BtnSubmit = new Button();
            BtnSubmit.ID = "_BtnSubmit";

            if (_BButtonText !=  "")
            {
                BtnSubmit.Text = this._BButtonText; //设置按钮显示名称
            }
            else
            {
                BtnSubmit.Text = "上传";
            }

            HtmlTableCell Cell;
            HtmlTableRow Row;
            HtmlTable Table = new HtmlTable();

            // Only in Edit mode are the file input and button placed in the table and the click
            // wired, so ButtonClicked can only fire in that mode.
            if (this.BDisplayModel == "Edit")
            {
                Cell = new HtmlTableCell();
                Cell.Controls.Add(FileInput);
                Cell.Controls.Add(BtnSubmit);
                Row = new HtmlTableRow();
                Row.Controls.Add(Cell);
                Table.CellPadding = 0;
                Table.CellSpacing = 0;
                Table.Controls.Add(Row);

                //为上传按钮注册单击事件
                BtnSubmit.Click += new System.EventHandler(this.ButtonClicked);
            }

            // The attachment table from GetAccessory always goes in a row after the upload row.
            Cell = new HtmlTableCell();
            Cell.Controls.Add(this.GetAccessory());
            Row = new HtmlTableRow();
            Row.Controls.Add(Cell);
            Table.Controls.Add(Row);

            this.Controls.Add(Table);
        }
        #endregion

        #region 获取缩略图
        /// <summary>
        /// 获取缩略图
        /// </summary>
        public string BGetFistImgPath(string _VFAccessoryList)
        {
            // Walks the pipe-separated IDs in order and returns the FFilePath of the first one
            // whose FFileType contains "jpeg", "gif" or "bmp", with backslashes turned into
            // slashes; returns "" if none match. For types "application/pdf" then "image/gif", the
            // second path is returned; "image/png" is not matched.
            string reVal = "";

            SqlConnection _cnn = new SqlConnection(_BConfigSetting);
            _cnn.Open();
            SqlCommand _cmd = new SqlCommand();
            _cmd.Connection = _cnn;

            SqlDataReader _sdr;
            // A list such as "12|15|" splits into "12", "15" and a trailing empty string, which
            // the check below skips.
            string[] sFIDs = _VFAccessoryList.Split('|');
            bool bFound = false;
            string _FileType="";

            foreach (string sFID in sFIDs)
            {
                if (sFID != null && sFID.Trim() != "")
                {
                    _cmd.Connection = _cnn;
                    _cmd.CommandText = "select Top 1 FFileType,FFileName,FFilePath from TAccessory where FID=@FID";
                    _cmd.Parameters.Clear();
                    _cmd.Parameters.AddWithValue("@FID", sFID);
                    _sdr = _cmd.ExecuteReader();
                    // Once bFound is set the read loop stops at once, but each remaining ID is
                    // still queried.
                    while (_sdr.Read() && !bFound)
                    {
                        _FileType = _sdr["FFileType"].ToString();
                        _FileType = _FileType.Replace("jpeg", "");
                        _FileType = _FileType.Replace("gif", "");
                        _FileType = _FileType.Replace("bmp", "");

                        // Removing the substrings changes the string only if one of them was
                        // present, so inequality here means an image type was found.
                        if (_sdr["FFileType"].ToString().Equals(_FileType) == false)
                        {
                            reVal = _sdr["FFilePath"].ToString();
                            reVal = reVal.Replace("\\", "/");
                            bFound = true;
                        }
                    }
                    // The reader must be closed before the next ExecuteReader on the same
                    // connection.
                    _sdr.Close();
                }
            }
            _cmd.Dispose();
            _cnn.Close();
            _cnn.Dispose();

            return reVal;
        }
        #endregion

        #region  瞬态数据改变触发事件

        /// <summary>
        /// Returning false tells the page this control's data did not change, so this call does not
        /// queue RaisePostDataChangedEvent.
        /// </summary>
        public bool LoadPostData(string postDataKey,NameValueCollection postCollection)
        {
            return false;
        }

        /// <summary>
        /// Registers the script on BParentPage, wrapped in a script element with an empty key, only
        /// when both the page and the script are set.
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
            if (this.BParentPage!=null && this.BRegJavaScript != "")
            {
                this.BParentPage.RegisterStartupScript("","<script language='javascript'>" + this.BRegJavaScript + "</script>");
            }
        }
        #endregion

        #region Session操作
        /// <summary>
        /// Returns "" instead of null for a missing key, so callers can compare straight to "".
        /// </summary>
        private string _GetSessionVal(string _strSession)
        {
            string strReVal = "";
            if (Context.Session[_strSession] != null)
            {
                strReVal = Context.Session[_strSession].ToString();
            }
            else
            {
                strReVal = "";
            }

            return strReVal;
        }
        #endregion

        #region /单击上传按钮触发的事件（上传文件）
        /// <summary>
        /// 单击上传按钮触发的事件（上传文件）
        /// </summary>
        private void ButtonClicked(object sender, EventArgs e)
        { 
            // An empty name means no file was chosen; an alert script is written into the response
            // and nothing is saved.
            if (FileInput.PostedFile.FileName == "")
            {
                Page.Response.Write("<script>alert('请先选择一个文件！');</script>");
                return;
            }

            if (!this._DatabaseOrFile)
            {
                // FileInfo is built from the client-supplied file name; only its Name and
                // Extension are used below.
                FileInfo FI = new FileInfo(FileInput.PostedFile.FileName);	//获取文件名

                //服务器会执行的文件类型不保存
                if (",.asp,.aspx,.asax,.ascx,.ashx,.asmx,.axd,.cer,.config,.cshtml,.vbhtml,.svc,".IndexOf("," + FI.Extension.ToLower() + ",") != -1)
                {
                    Page.Response.Write("<script>alert('不能上传此类型的文件！');</script>");
                    return;
                }

                string _UploadPath;
                Random r;

                string timeString; 
                string[] filename;

                SqlDataReader rd;
                string File_Location;

                SqlConnection cnn;
                string sCmd;
                SqlCommand cmd;
                SqlDataReader dr;

                // With no directory set, the file goes into an Upload folder under the application
                // root under a generated name; otherwise it keeps its own name in BDirectoryPath.
                if (_BDirectoryPath == "")
                {
                    //读取物理目录
                    _UploadPath = HttpContext.Current.Request.PhysicalApplicationPath;	//获取物理目录
                    //如果物理目录中不存在Upload文件夹，则创建之
                    if (!Directory.Exists(_UploadPath + "\\Upload\\"))
                    {
                        Directory.CreateDirectory(_UploadPath + "\\Upload\\");
                    }

                    //将文件名进行处理为:年月日时分秒_随机数_文件名类型（jpg等）
                    r = new Random();
                    // The date and time parts are joined without padding, so the length varies,
                    // and r.Next(100, 999) adds a suffix from 100 to 998 to separate uploads made
                    // in the same second.
                    timeString = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + r.Next(100, 999);
                    // The extension is the last dot-separated part, so "a.b.pdf" keeps ".pdf" and
                    // a name with no dot is saved with no extension.
                    filename = FI.Name.Split('.');
                    if (filename.Length > 1)
                    {
                        timeString = timeString + "." + filename[filename.Length - 1];
                    }

                    //将文件保存到物理路径中
                    FileInput.PostedFile.SaveAs(_UploadPath + "\\Upload\\" + timeString);

                    //获取文件的相对路径
                    File_Location = "Upload/" + timeString;

                    //构建数据库连接对象
                    cnn = new SqlConnection(_BConfigSetting);
                    cnn.Open();

                    //通过SQL语句向数据库中的指定的字段写入相应的记录
                    sCmd = "insert into TAccessory (FFileName,FFileType,FFilePath,FSendTime) ";
                    sCmd = sCmd + " values(@FFileName,@FFileType,@FFilePath,@FSendTime)";
                    cmd = new SqlCommand(sCmd, cnn);
                    cmd.Parameters.AddWithValue("@FFileName", FI.Name);
                    cmd.Parameters.AddWithValue("@FFileType", FileInput.PostedFile.ContentType);
                    // Stored as "../Upload/<name>", which GetAccessory and _DownloadAccessory pass
                    // through Server.MapPath and which BFrontAccessoryPath may prefix.
                    cmd.Parameters.AddWithValue("@FFilePath", "../" + File_Location);
                    // Year-month-day string that SQL Server converts into the smalldatetime
                    // column.
                    cmd.Parameters.AddWithValue("@FSendTime", DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day);
                    cmd.ExecuteNonQuery();

                    //取出ID的值
                    sCmd = "select FID from TAccessory where FID=@@IDENTITY";
                    cmd.CommandText = sCmd;
                    rd = cmd.ExecuteReader();
                    // Leaves _BPostFileID set to the FID of the last row read; the query matches
                    // one identity value.
                    while (rd.Read())
                    {
                        int FID = rd.GetInt32(0);
                        _BPostFileID = FID.ToString();
                    }
                    rd.Close();

                    //_BPostFileID 获取此附件的ID
                    this.AddAccessory();

                    cmd.Dispose();
                    cnn.Close();
                    cnn.Dispose();

                    // CreateChildControls queries on its own connection, so the rebuilt list
                    // includes the newly appended ID.
                    this.CreateChildControls(); //重建控件
                }
                else
                {
                    //物理存储路径
                    if (this.FileInput.PostedFile.ContentLength == 0)
                    {
                        Page.Response.Write("<script>alert('选择的文件不存在，请重新选择！')</script>");
                        return;
                    }

                    _UploadPath = HttpContext.Current.Request.PhysicalApplicationPath;
                    // Saved under the client's own file name inside BDirectoryPath under the
                    // application root.
                    this.FileInput.PostedFile.SaveAs(_UploadPath + "\\" + _BDirectoryPath + "\\" + FI.Name);

                    cnn = new SqlConnection(_BConfigSetting);
                    cnn.Open();

                    //通过SQL语句向数据库中的指定的字段写入相应的记录
                    sCmd = "insert into TAccessory (FFileName,FFileType,FFilePath,FSendTime) ";
                    sCmd = sCmd + " values(@FFileName,@FFileType,@FFilePath,@FSendTime)";
                    cmd = new SqlCommand(sCmd, cnn);
                    cmd.Parameters.AddWithValue("@FFileName", FI.Name);
                    cmd.Parameters.AddWithValue("@FFileType", FileInput.PostedFile.ContentType);
                    // Stored as "../<dir>/<name>" to match the form used in the Upload branch.
                    cmd.Parameters.AddWithValue("@FFilePath", "../" + _BDirectoryPath + "/" + FI.Name);
                    // ToShortDateString uses the current culture's format, which SQL Server must
                    // be able to parse.
                    cmd.Parameters.AddWithValue("@FSendTime", System.DateTime.Now.ToShortDateString());
                    cmd.ExecuteNonQuery();

                    //取出ID的值
                    sCmd = "select FID from TAccessory where FID=@@IDENTITY";
                    cmd.CommandText = sCmd;
                    dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        int FID = dr.GetInt32(0);
                        _BPostFileID = FID.ToString();
                    }
                    dr.Close();

                    // In this branch the new FID is only put in _BPostFileID; the session list is
                    // not changed and the controls are not rebuilt.
                    cmd.Dispose();
                    cnn.Close();
                    cnn.Dispose();
                }
            }
        }
        #endregion

        #region CheckTable() 检测是否存在TAccessory表格
        /// <summary>
        /// 检测是否存在TAccessory表格
        /// TAccessory是标准表格，用来存储附件的相关信息
        /// </summary>
        private void CheckTable()
        {
            // Makes sure TAccessory exists: clears the attachment list on the first call in the
            // process, then looks for the table in sysobjects and, if it is absent, creates it and
            // adds its defaults and primary key.
            string sCmd = "";

            SqlConnection cnn = new SqlConnection(_BConfigSetting);
            cnn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;

            if (_IsFirst == false)
            {
                _IsFirst = true;
                this._BClearAccessory();
            }

            //判断存储附件的表格是否存在，如果此表不存在，则创建此表
            sCmd = "select name from sysobjects where name='TAccessory'";
            cmd.CommandText = sCmd;
            SqlDataReader dr = cmd.ExecuteReader();

            // HasRows false means no object named TAccessory; the reader is closed in both
            // branches before the connection is used again.
            if (dr.HasRows == false)
            {
                dr.Close();
                // FID is an identity starting at 1 with step 1; FIsDeleted is NOT NULL, which is
                // why a default is added for it below.
                sCmd = "CREATE TABLE TAccessory (" + "\n";
                sCmd = sCmd + "\t" + "[FID] [int] IDENTITY (1, 1) NOT NULL ," + "\n";
                sCmd = sCmd + "\t" + "[FFileName] [varchar] (50) COLLATE Chinese_PRC_CI_AS NOT NULL ," + "\n";
                sCmd = sCmd + "\t" + "[FFileType] [varchar] (50) COLLATE Chinese_PRC_CI_AS NOT NULL ," + "\n";
                sCmd = sCmd + "\t" + "[FFileCountent] [image] NULL ," + "\n";
                sCmd = sCmd + "\t" + "[FFilePath] [varchar] (255) COLLATE Chinese_PRC_CI_AS NOT NULL ," + "\n";
                sCmd = sCmd + "\t" + "[FSendTime] [smalldatetime] NOT NULL ," + "\n";
                sCmd = sCmd + "\t" + "[FIsDeleted] [bit] NOT NULL" + "\n";
                sCmd = sCmd + ") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]" + "\n";

                cmd.CommandText = sCmd;
                cmd.ExecuteNonQuery();

                // The inserts in ButtonClicked give no value for FIsDeleted, so the default of 0
                // added here is what lets them succeed against the NOT NULL column.
                sCmd = "ALTER TABLE TAccessory ADD " + "\n";
                sCmd = sCmd + "\t" + "CONSTRAINT [DF__TAccessory__FFile__18B6AB08] DEFAULT ('') FOR [FFileName]," + "\n";
                sCmd = sCmd + "\t" + "CONSTRAINT [DF__TAccessory__FFile__19AACF41] DEFAULT ('') FOR [FFileType]," + "\n";
                sCmd = sCmd + "\t" + "CONSTRAINT [DF__TAccessory__FFile__1A9EF37A] DEFAULT ('') FOR [FFilePath]," + "\n";
                sCmd = sCmd + "\t" + "CONSTRAINT [DF__TAccessory__FSend__1B9317B3] DEFAULT (getdate()) FOR [FSendTime]," + "\n";
                sCmd = sCmd + "\t" + "CONSTRAINT [DF__TAccessory__FIsDe__1C873BEC] DEFAULT ('0') FOR [FIsDeleted]," + "\n";
                sCmd = sCmd + "\t" + "CONSTRAINT [PK_EGOVACCESSORY] PRIMARY KEY  CLUSTERED " + "\n";
                sCmd = sCmd + "\t" + "( [FID] " + "\n";
                sCmd = sCmd + "\t" + ")  ON [PRIMARY] " + "\n";

                cmd.CommandText = sCmd;
                cmd.ExecuteNonQuery();
            }
            else
            {
                dr.Close();
            }

            cnn.Close();
            cnn.Dispose();
        }
        #endregion

        /// <summary>
        /// Returns the session ID list for this control, or "" when the key is unset.
        /// </summary>
        private string _BAccessoryList()
        {
            string _Acc = "";

            if (Context.Session["AccList_Temp:" + this.UniqueID] != null)
            {
                _Acc = Context.Session["AccList_Temp:" + this.UniqueID].ToString();
            }

            return _Acc;
        }

        #region /获取附件名称
        /// <summary>
        /// 获取时时附件名称
        /// 如果是Edit，添加这里加上删除按钮判断
        /// </summary>
        private HtmlTable GetAccessory()
        {  
            // Builds the table of current attachments from the session ID list, seeding it from
            // the host record first if needed. Each FID is looked up in TAccessory and shown
            // either as a thumbnail in a grid of BImgLineCounter per row or as a name on its own
            // row, with a delete link in Edit mode.
            HtmlTable  Table = new HtmlTable();
          
            HtmlTableRow Row;
            HtmlTableCell Cell;
            LinkButton lblTitle,lnkDel;

            SqlConnection cnn = new SqlConnection(this._BConfigSetting);
            cnn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;

            SqlDataReader dr ;
            string cmdText = "";

            // The first call for this UniqueID in a session clears the list and stores "" as a
            // marker, so later calls leave the list alone.
            if (Context.Session["IsFirst:" + this.UniqueID] == null)
            {
                _BClearAccessory(); //重置附件列表的session值
                Context.Session["IsFirst:" + this.UniqueID] = "";
            }

            //获取字符串表达的ID号
            string sFIDList = "";
            // The one null element is skipped by the loop, so nothing is shown when no list is
            // loaded.
            string[] sFIDs = new string[1];

            // A non-empty session list wins over the database, so adds and deletes stay in session
            // until the host page saves BAccessoryList.
            if (Context.Session["AccList_Temp:"+ this.UniqueID] != null && Context.Session["AccList_Temp:" + this.UniqueID].ToString() != "")
            {
                sFIDList = Context.Session["AccList_Temp:" + this.UniqueID].ToString();
                sFIDs = sFIDList.Split('|');
            }
            else
            {
                if (Context.Session["BFID:" + this.UniqueID] == null || Context.Session["BFID:" + this.UniqueID].ToString() == "")
                {
                    sFIDList = "";
                }
                else
                {
                    // Reads the BField column of the host row whose FID is BFID; that column holds
                    // the pipe-separated FIDs.
                    cmdText = "select " + Context.Session["BField:" + this.UniqueID].ToString() + " from " + Context.Session["BTable:" + this.UniqueID].ToString() + " where FID=@FID";
                    cmd.CommandText = cmdText;
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@FID", Context.Session["BFID:" + this.UniqueID].ToString());

                    object objReVal=new object();
                    // ExecuteScalar returns null when no row matches; a NULL column value gives ""
                    // from ToString, and the second ExecuteScalar runs the query again.
                    objReVal = cmd.ExecuteScalar();
                    if(objReVal != null)
                    {
                        sFIDList = cmd.ExecuteScalar().ToString();
                        sFIDs = sFIDList.Split('|');
                    }
                    else
                    {
                        sFIDList = "";
                    }
                }
                // Stores the seeded list, even when it is empty, under the session key that
                // AddAccessory and _DelAccessory read.
                Context.Session["AccList_Temp:" + this.UniqueID] = sFIDList;
            }

            bool HasData = false;
            // First row of the table; it gets the no-attachments note in Display mode.
            Label lbl = new Label();
            lbl.Text = "";
            Cell = new HtmlTableCell();
            Cell.Controls.Add(lbl);
            Row = new HtmlTableRow();
            Row.Controls.Add(Cell);
            Table.Controls.Add(Row);


            // Collects thumbnail cells until a row is full.
            Row = new HtmlTableRow();

            // Counts thumbnails from 1; with BImgLineCounter 3, thumbnails 3 and 6 close their
            // rows, giving cells 1–3 and 4–6.
            int iImgNo = 1;
            foreach (string CurFID in sFIDs)
            {
                if (CurFID != null && CurFID.Trim() != "")
                {
                    HasData = true;
                    lblTitle = new LinkButton();
                    lnkDel = new LinkButton();

                    cmd.Connection = cnn;
                    cmd.CommandText = "select FFileName,FFilePath from TAccessory where FID=@FID";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@FID", CurFID);
                    dr = cmd.ExecuteReader();

                    //添加一个判别标记，如果显示图片
                    if (this.BIsDisplayImg)
                    {
                        while (dr.Read())
                        {
                            lblTitle.Text = "<img border='0' src='" + BFrontAccessoryPath + HttpUtility.HtmlEncode(dr["FFilePath"].ToString()) + "' width='" + this.BImgWidth + "' height='" + this.BImgHeight + "'>";
                            lblTitle.ToolTip = "单击查看/下载附件";
                            // The "l" prefix keeps this ID apart from the delete link, whose ID is
                            // the bare FID; DownloadAccessory removes the first character to get
                            // the FID back.
                            lblTitle.ID = "l"+CurFID;
                            // Passes the URL-encoded physical path from MapPath to the client-side
                            // Download1 function.
                            lblTitle.Attributes.Add("onclick", "Download1('" + HttpUtility.UrlEncode(HttpContext.Current.Server.MapPath(dr["FFilePath"].ToString())) + "','down');");

                            if (this.BDisplayModel == "Edit")
                            {
                                lnkDel.Text = "删除";
                                lnkDel.ForeColor = Color.Red;
                                // DelAccessory reads the FID back from the sender's ID.
                                lnkDel.ID = CurFID;
                                lnkDel.Attributes.Add("onclick", "return confirm('您确实要删除此附件吗？');");
                                // The handler is attached each time the list is built, so a delete
                                // postback is routed only if the link is recreated with the same
                                // ID.
                                lnkDel.Click += new System.EventHandler(DelAccessory);
                            }

                            if (this.BAccessoryNameCss != "")
                            {
                                lblTitle.CssClass = this.BAccessoryNameCss;
                            }

                            if (iImgNo != 0 && iImgNo % this.BImgLineCounter == 0)
                            {
                                Cell = new HtmlTableCell();
                                Cell.Controls.Add(lblTitle);

                                if (this.BDisplayModel == "Edit")
                                {
                                    Cell.Controls.Add(lnkDel);
                                }

                                Row.Controls.Add(Cell);
                                Table.Controls.Add(Row);

                                Row = new HtmlTableRow();
                            }
                            else
                            {
                                Cell = new HtmlTableCell();
                                Cell.Controls.Add(lblTitle);

                                if (this.BDisplayModel == "Edit")
                                {
                                    Cell.Controls.Add(lnkDel);
                                }

                                Row.Controls.Add(Cell);
                            }
                            iImgNo++;
                        }
                    }
                    else
                    {
                        while (dr.Read())
                        {
                            // In name mode each attachment gets a row of its own; outside Edit
                            // mode lnkDel is still added but has no text set.
                            lblTitle.Text = "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dr["FFileName"].ToString()) + "&nbsp;&nbsp;";
                            lblTitle.ForeColor = Color.Red;
                            lblTitle.ID = "l" + CurFID;
                            lblTitle.ToolTip = "单击查看/下载附件";
                            lblTitle.Attributes.Add("onclick", "Download1('" + HttpUtility.UrlEncode(HttpContext.Current.Server.MapPath(dr["FFilePath"].ToString())) + "','down');");

                            if (this.BDisplayModel == "Edit")
                            {
                                lnkDel.Text = "删除";
                                lnkDel.ForeColor = Color.Red;
                                lnkDel.Attributes.Add("onclick", "return confirm('您确实要删除此附件吗？');");
                                lnkDel.ID = CurFID;
                                lnkDel.Click += new System.EventHandler(DelAccessory);
                            }

                            if (this.BAccessoryNameCss != "")
                            {
                                lblTitle.CssClass = this.BAccessoryNameCss;
                            }

                            if (this.BAccessoryEditCss != "")
                            {
                                lnkDel.CssClass = this.BAccessoryEditCss;
                            }

                            Cell = new HtmlTableCell();
                            Cell.Controls.Add(lblTitle);
                            Cell.Controls.Add(lnkDel);
                            Row = new HtmlTableRow();
                            Row.Controls.Add(Cell);
                            Table.Controls.Add(Row);
                        }
                    }
                    dr.Close();
                }
            }

            // Turns the counter into the number of thumbnails placed and adds the last partial
            // row. With counter 3 and 4 thumbnails, iImgNo ends at 5, becomes 4, and 4 % 3 = 1
            // adds the row holding the fourth. In name mode it goes from 1 to 0, so nothing is
            // added.
            iImgNo--;
            if(iImgNo % this.BImgLineCounter != 0)
            {
                Table.Controls.Add(Row);
            }
            cnn.Close();
            cnn.Dispose();

            if (!HasData)
            {
                // Only Display mode shows the note; in Edit mode an empty list renders just the
                // upload row.
                if (this.BDisplayModel == "Display")
                {
                    lbl.Text = lbl.Text + "<font style=font-size:12px>暂无附件</font>";
                }
            }

            return Table;
        }
        #endregion

        #region /添加附件
        /// <summary>
        /// 添加附件
        /// </summary>
        private void AddAccessory()
        {
            // Rebuilds the session list without empty parts and appends _BPostFileID with a
            // trailing pipe, e.g. "12||15|" plus 20 gives "12|15|20|". It needs the session key to
            // exist and is followed by a rebuild of the controls.
            SqlConnection cnn = new SqlConnection(this._BConfigSetting);
            cnn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;

            string sFIDList = "";
            sFIDList =   Context.Session["AccList_Temp:" + this.UniqueID].ToString();
            string[] sFIDs = sFIDList.Split('|');
            sFIDList = "";
            foreach (string sFID in sFIDs)
            {
                if (sFID.Trim() != "")
                {
                    sFIDList = sFIDList + sFID + "|";
                }
            }
            sFIDList = sFIDList + _BPostFileID + "|";
            Context.Session["AccList_Temp:" + this.UniqueID] = sFIDList;

            //重新添加设置新的附件组
            this.CreateChildControls(); //重建控件

            cmd.Dispose();
            cnn.Close();
            cnn.Dispose();
        }
        #endregion

        #region /删除附件（此事件用作用户在界面触发）
        /// <summary>
        /// 删除附件（此事件用作用户在界面触发）
        /// </summary>
        private void DelAccessory(object sender, EventArgs e)
        {
            // The sender is the delete LinkButton whose ID is the FID to remove.
            LinkButton lbl = (LinkButton)sender;
            string Del_FID = lbl.ID;

            this._DelAccessory(Del_FID);
        }
        #endregion

        #region /删除附件
        /// <summary>
        /// Drops each exact match of strFID from the session list, looks up the file path, then
        /// rebuilds the controls. Only the session list changes here; the TAccessory row remains.
        /// </summary>
        private void _DelAccessory(string strFID)
        {
            //获取字符串表达的ID号
            string tmp = "";
            // ToString needs the session key to exist, which GetAccessory sets when it first
            // builds the list.
            tmp = Context.Session["AccList_Temp:" + this.UniqueID].ToString();

            if (tmp != "")
            {
                string[] sFIDs = tmp.Split('|');
                string sKeptList = "";
                foreach (string sFID in sFIDs)
                {
                    // Comparison is exact, so "15" removes "15" but not " 15"; empty parts are
                    // dropped on the way.
                    if (sFID != strFID && sFID != "")
                    {
                        sKeptList = sKeptList + sFID + "|";
                    }
                }

                cnn = new SqlConnection(_BConfigSetting);
                cnn.Open();

                //查找物理路径
                sCmd = "Select FFilePath from TAccessory Where FID=@FID";
                cmd = new SqlCommand(sCmd, cnn);
                cmd.Parameters.AddWithValue("@FID", strFID);
                using (SqlDataReader dr=cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // GetString needs a non-null value; FFilePath is NOT NULL in the schema
                        // that CheckTable creates.
                        tmp = dr.GetString(0);
                    }

                    dr.Close();

                    //检查相关附件的文件是否存在
                    if (tmp != "")
                    {
                        FileInfo tmpFileInfo = new FileInfo(HttpContext.Current.Server.MapPath(tmp));
                        if (tmpFileInfo.Exists)
                        {
                        }
                    }

                    cmd.Dispose();
                    cnn.Close();
                    cnn.Dispose();

                    // "12|15|20|" minus 15 becomes "12|20|" and then "12|20||"; the extra empty
                    // part is skipped by every reader of the list.
                    Context.Session["AccList_Temp:" + this.UniqueID] = sKeptList+"|";
                }
            }
            // The controls are rebuilt even when the list was empty, so the rendered list always
            // matches session.
            this.CreateChildControls(); //重建控件
        }
        #endregion

        #region 单击具体的附件名称下载附件
        /// <summary>
        /// 单击具体的附件名称下载附件
        /// </summary>
        private void DownloadAccessory(object sender, EventArgs e)
        {
            LinkButton lbl = (LinkButton)sender;
            // Removes the "l" prefix that GetAccessory puts on the name link's ID, e.g. "l15"
            // gives "15".
            string Down_FID = lbl.ID.Remove(0, 1);

            this._DownloadAccessory(Down_FID);
        }
        #endregion

        #region 下载具体附件
        /// <summary>
        /// Looks up FFilePath for the FID, maps it to a physical path and streams the file as an
        /// attachment, then ends the response. A missing row, missing file or read error is
        /// reported through an alert script instead.
        /// </summary>
        private void _DownloadAccessory(string strFID)
        {
            SqlConnection cnn = new SqlConnection(this._BConfigSetting);
            cnn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;

            string cmdText = "";
            cmdText = "select FFilePath from TAccessory where FID=@FID";
            cmd.CommandText = cmdText;
            cmd.Parameters.AddWithValue("@FID", strFID);
  
            object objReVal = new object();
            string Server_FileName = "";
            objReVal = cmd.ExecuteScalar();
            if (objReVal != null)
            {
                // The query runs a second time to get the value that was already checked for null.
                Server_FileName = cmd.ExecuteScalar().ToString(); //获取附件的相关信息

                string reVal = "";
                string ServerFilePath = HttpContext.Current.Server.MapPath(Server_FileName);

                FileInfo tmpFileInfo = new FileInfo(ServerFilePath);
                // The existence check comes first so FileMode.Open is not reached for a missing
                // file.
                if (!tmpFileInfo.Exists)
                {
                    reVal = "文件不存在";
                }
                else
                {
                    try
                    {   
                        FileStream ServerFileStream = new FileStream(ServerFilePath, FileMode.Open); //服务器目标文件
                        // With buffering off, each chunk goes to the client as it is written.
                        Context.Response.Buffer = false;
                        Context.Response.AddHeader("Connection", "Keep-Alive");
                        Context.Response.ContentType = "application/octet-stream";
                        Context.Response.ContentEncoding = Encoding.Default;
                        Context.Response.Charset = "GB2312";
                        // The file name is URL-encoded so names outside ASCII survive in the
                        // header.
                        Context.Response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(System.IO.Path.GetFileName(ServerFilePath)));
                        Context.Response.AddHeader("Content-Length", ServerFileStream.Length.ToString());

                        // Reads in 1024-byte blocks: full blocks are written as they are, and the
                        // last partial block is copied into an array of exactly rSize bytes so no
                        // stale bytes follow it. A 2500-byte file goes out as 1024, 1024, then 452
                        // bytes.
                        while (true)
                        {
                            byte[] buffer = new Byte[1024];
                            int rSize = ServerFileStream.Read(buffer, 0, 1024);
                            if (rSize == 0)
                            {
                                break;
                            }
                            else if (rSize == 1024)
                            {
                                Context.Response.BinaryWrite(buffer);
                            }
                            else
                            {
                                byte[] tBuf = new byte[rSize];
                                for (int i = 0; i < rSize; i++)
                                {
                                    tBuf[i] = buffer[i];
                                }
                                Context.Response.BinaryWrite(tBuf);
                            }
                        }
                        ServerFileStream.Close();
                        Context.Response.End();

                    }
                    catch (Exception ex)
                    {
                        // A change in length after removing the phrase means the message contains
                        // the localized "in use by another process" text.
                        if (ex.Message.Length != ex.Message.Replace("正由另一进程使用", "").Length)
                        {
                            reVal = "文件被其他程序使用";
                        }
                        else
                        {
                            reVal = ex.Message;
                        }
                    }
                }

                if (reVal != "")
                {
                    string strScript = "";
                    strScript = "<Script language='JavaScript'>" + "\n";
                    // The error text is placed inside the alert string.
                    strScript = strScript + "\t" + "alert('文件下载失败：" + reVal + "');" + "\n";
                    strScript = strScript + "</Script>" + "\n";
                    Context.Response.Write(strScript);
                }
            }
            else
            {
                string strScript = "";
                strScript = "<Script language='JavaScript'>" + "\n";
                strScript = strScript + "\t" + "alert('没有当前附件的相关信息');" + "\n";
                strScript = strScript + "</Script>" + "\n";
                Context.Response.Write(strScript);
            }
        }
        #endregion

        #region //清空当前附件列表的session变量
        /// <summary>
        /// 清空当前附件列表的session变量
        /// </summary>
        private void _BClearAccessory()
        {
            // Resets this control's list to empty; GetAccessory and CheckTable call it on their
            // first run.
            Context.Session["AccList_Temp:" + this.UniqueID] = "";
        }
        #endregion

        #region /清空附件列表的session变量
        /// <summary>
        /// 清空附件列表的session变量
        /// </summary>
        public void BClearAccessory()
        {
            // Public form of the same reset, for a host page that needs an empty list before
            // loading another record.
            Context.Session["AccList_Temp:" + this.UniqueID] = "";
        }
        #endregion
    }
}
