/*
 * Provides SQL Server access for ASP.NET pages through two classes. BSDDataBase, itself a Page,
 * holds a connection string and a command timeout, and its protected helpers each open a new
 * SqlConnection, run one SQL text and close it again. BSDDataAccess derives from it and wraps
 * those helpers in public methods for scalar reads, counts, DataViews, plain and paged DataSets,
 * inserts with a duplicate check, deletes, updates and a connection test. SqlExceptions are caught
 * inside the helpers and passed to BFunction.BJSMsg, so callers mostly see fallback values such as
 * "", -1, 0 or a DataSet without tables. The connection string comes from the strConnection
 * appSettings key unless a constructor or BConnectionString supplies another.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Configuration;
using Frame.Basic.Common;

namespace Frame.Basic.DataBase
{
    /// <summary>
    /// BSDDataBase 的摘要说明。（用软）
    /// </summary>

    public class BSDDataBase : System.Web.UI.Page
    {
        private string _sqlStrCon = "";

        /// <summary>
        /// 数据连结字串
        /// </summary>
        protected string ConnectionString
        {
            get { return _sqlStrCon; }
            set { _sqlStrCon = value; }
        }


        private string _sqlStrCmd = "";
        protected string CommandString
        {
            get { return _sqlStrCmd; }
            set { _sqlStrCmd = value; }
        }

        /// <summary>
        /// Static, so a value set through CmdTimeOut or BCmdTimeOut on any instance applies to
        /// every instance in the process; each helper copies it into its command's CommandTimeout.
        /// </summary>
        private static int _iCmdTimeOut = 600;
        protected int CmdTimeOut
        {
            get { return _iCmdTimeOut; }
            set
            {
                _iCmdTimeOut = value;
            }
        }


        /// <summary>
        /// A SqlException, or a malformed connection string, becomes false plus a message.
        /// </summary>
        protected bool connectionTest(string _StrConnString)
        {
            // The empty connection gives the finally block an object to close when the constructor
            // with the real string throws ArgumentException for a malformed string.
            SqlConnection mySqlConnection = new SqlConnection();
            try
            {
                mySqlConnection = new SqlConnection(_StrConnString);
                mySqlConnection.Open();
                // The connection is opened only to prove it can be; the finally block closes it
                // before true reaches the caller.
                return true;
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return false;
            }
            catch (System.ArgumentException ae)
            {
                BFunction.BJSMsg(ae.Message,2);
                return false;
            }
            finally
            {
                mySqlConnection.Close();
                mySqlConnection.Dispose();
            }
        }
        

        //无返回行的操作
        protected int ExecuteNoQuery(String _StrSQL)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
            myCommand.CommandTimeout = _iCmdTimeOut;
            int iResult = 0;
            try
            {
                myConnection.Open();
                iResult = myCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                // -1 marks a SQL error, but ExecuteNonQuery itself also returns -1 for statements
                // that report no affected rows, such as a SELECT, so the value alone does not tell
                // the two apart.
                iResult = -1;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }

            return iResult;
        }

        public String ExectueSqlScalar(String _StrSQL)
        {
            String sResult = "";
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
            myCommand.CommandTimeout = _iCmdTimeOut;
            try
            {
                myConnection.Open();
                try
                {
                    // A query with no rows makes ExecuteScalar return null, and ToString then
                    // throws the NullReferenceException caught below, giving ""; a database NULL
                    // arrives as DBNull, whose ToString is also "".
                    sResult = myCommand.ExecuteScalar().ToString();
                }
                catch (NullReferenceException)
                {
                    sResult = "";
                }
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                // sResult stays "" after a SQL error, the same value as for no rows.
                BFunction.BJSMsg(se.Message,2);
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }
            return sResult;

        }

        public void ExectueSql(String _StrSQL)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
            myCommand.CommandTimeout = _iCmdTimeOut;
            try
            {
                myConnection.Open();

                // ExecuteScalar runs the whole text; only the first column of the first row is
                // read, and it is discarded.
                myCommand.ExecuteScalar();
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }
        }


        //返回DataSet数据集
        protected DataSet ExectueDataSet(String _StrSQL)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            DataSet myDataSet = new DataSet("ds");
            try
            {
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
                myCommand.CommandTimeout = _iCmdTimeOut;
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                // Fill without a table name creates a table named "Table"; after a SqlException
                // the DataSet comes back with no tables, which BSelectDataView checks for.
                myAdapter.Fill(myDataSet);
                myAdapter.Dispose();
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
            }
            return myDataSet;
        }

        protected DataSet ExectueDataSet(String _StrSQL,String _TabName)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            // Both the DataSet and the filled table take the name _TabName, so callers can read
            // the result as Tables[_TabName].
            DataSet myDataSet = new DataSet(_TabName);
            try
            {
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
                myCommand.CommandTimeout = _iCmdTimeOut;
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                myAdapter.Fill(myDataSet,_TabName);
                myAdapter.Dispose();
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
            }
            return myDataSet;
        }
        protected DataSet ExectueDataSet(String _StrSQL,int _Start,int _End)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            DataSet myDataSet = new DataSet("ds");
            try
            {
                myConnection.Open();
                SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
                myCommand.CommandTimeout = _iCmdTimeOut;
                SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
                // Paging applies only when neither value is -1. _End is the last record, so 20 and
                // 30 fill the zero-based rows 20 to 30.
                if(_Start != -1 && _End != -1) 
                {
                    // The adapter still reads and skips the rows before _Start, and this branch
                    // names the table "ds" while the unpaged branch uses "Table", so callers
                    // should read Tables[0].
                    myAdapter.Fill(myDataSet, _Start,_End - _Start + 1, "ds");
                }
                else 
                {
                    myAdapter.Fill(myDataSet);
                }
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            finally
            {
                myConnection.Close();
                myConnection.Dispose();
            }
            return myDataSet;
        }



        //返回Value对象
        protected int ExecuteSql4Value(String _StrSQL)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            SqlCommand myCommand = new SqlCommand(_StrSQL, myConnection);
            myCommand.CommandTimeout = _iCmdTimeOut;
            // A plain object is not an int, so when Open or ExecuteScalar throws this initial
            // value makes the method return 0.
            object oResult = new object();
            try
            {
                myConnection.Open();
                oResult = myCommand.ExecuteScalar();
                // Only a null result, meaning no rows, shows this message; a NULL value arrives as
                // DBNull, passes silently and still returns 0.
                if (Object.Equals(oResult, null))
                {
                    BFunction.BJSMsg("Object value unavailable!",2);
                }
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }
            // A value that is not a SQL int (no row, NULL, or none after an error) gives 0.
            return (oResult is int) ? (int)oResult : 0;
        }

        //批量执行
        protected int ExecuteSqls(String[] _StrSQLs)
        {
            SqlConnection myConnection = new SqlConnection(_sqlStrCon);
            SqlCommand myCommand = new SqlCommand();
            myCommand.CommandTimeout = _iCmdTimeOut;
            int count = _StrSQLs.Length;
            try
            {
                myConnection.Open();
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return -1;
            }
            // Every statement runs in this one transaction, so the first SqlException rolls back
            // all earlier statements of the array and 0 is returned only after Commit.
            SqlTransaction sqlTran = myConnection.BeginTransaction();

            try
            {
                myCommand.Connection = myConnection;
                myCommand.Transaction = sqlTran;
                // An empty array commits an empty transaction and returns 0.
                foreach (string strCmd in _StrSQLs)
                {
                    myCommand.CommandText = strCmd;
                    myCommand.ExecuteNonQuery();
                }
                sqlTran.Commit();
            }
            catch (System.Data.SqlClient.SqlException se)
            {
                sqlTran.Rollback();
                BFunction.BJSMsg(se.Message,2);
                return -1;
            }
            finally
            {
                myCommand.Dispose();
                myConnection.Close();
                myConnection.Dispose();
            }
            return 0;
        }




        protected BSDDataBase()
        {
            if (BCommValue.BMsgCopyRight == "")
            {
                BCommValue.BMsgCopyRight = "<!---------------  --------------\n";              
            }


            // Whatever the check above did, BMsgCopyRight is empty from here on, so the error page
            // below is written with nothing appended.
            BCommValue.BMsgCopyRight = "";
            // Runs in the constructor and needs a current HTTP request, since Context falls back
            // to the current one. Any URL containing "add" in any letter case, such as a page
            // AddUser.aspx or a query ?mode=address, while BProgrameName is empty, gets an error
            // table with code 200 and three possible causes, and Response.End stops the request
            // here.
            if (this.Context.Request.Url.ToString().ToLower().IndexOf("add") != -1 && BCommValue.BProgrameName == "")
            {
                BCommValue.BErrorCode = "200";
                BCommValue.BErrorMsg = "\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>1、Web.config 中数据库连接字符串设置错误</td></tr>\n";
                BCommValue.BErrorMsg = BCommValue.BErrorMsg + "\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>2、未正确配置系统参数</td></tr>\n";
                BCommValue.BErrorMsg = BCommValue.BErrorMsg + "\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>3、您使用的为非授权版本</td></tr>\n";
                string sMsg = "";

                sMsg = sMsg + "<BR><BR><BR><BR>\n";
                sMsg = sMsg + "<table border='0'  cellpadding='0' cellspacing='1' align='center' width='500' bgcolor='gray'>\n";
                sMsg = sMsg + "\t<tr><td align='center' style='font-size:14px;font-weight:bold;height:32px;'>程序出现错误，可能的原因如下</td></tr>\n";
                sMsg = sMsg + BCommValue.BErrorMsg + "\n";
                sMsg = sMsg + "\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>错误代码:" + BCommValue.BErrorCode + "</td></tr>\n";
                sMsg = sMsg + "</table>\n";
                this.Context.Response.Write(sMsg + BCommValue.BMsgCopyRight);
                this.Context.Response.End();
            }


            // The field still holds its initial "" at this point, so the strConnection key from
            // appSettings is always read here; a missing key gives null.
            if (_sqlStrCon == null || _sqlStrCon == "")
            {
                _sqlStrCon = System.Configuration.ConfigurationManager.AppSettings["strConnection"];
            }
            if (_sqlStrCon == null || _sqlStrCon == "")
            {
               // Only a message is shown; construction goes on and later queries run with the
               // empty or null string.
               BFunction.BJSMsg("没有可用的数据连接字符串。请先在[Web.Config]设置数据库连接字符串！",2);
            }
        }
    }


    /// <summary>
    /// 提供数据访问控制类，提供常用的数据访问方法
    /// </summary>
    public class BSDDataAccess : BSDDataBase
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string _BConnectionString = "";
        public string BConnectionString
        {
            // The getter returns only this class's copy, which stays "" after construction even
            // though the constructors put a string into the base ConnectionString.
            get { return _BConnectionString; }
            set
            {
                _BConnectionString = value;
                ConnectionString = _BConnectionString;
            }
        }
        /// <summary>
        /// 命令操作超时时间,默认为600秒
        /// </summary>
        private int _BCmdTimeOut = 600;
        public int BCmdTimeOut
        {
            get { return _BCmdTimeOut; }
            // The getter returns this instance's copy, while the setter also writes the static
            // base timeout that every instance uses.
            set
            {
                _BCmdTimeOut = value;
                CmdTimeOut = _BCmdTimeOut;
            }
        }

        /// <summary>
        /// 默认的构造函数,将DataAccess的连接字符串设置为系统配置的数据库连接字符串
        /// </summary>
        public BSDDataAccess()
            : base()
        {
            // Repeats the lookup the base constructor made; a missing strConnection key leaves
            // ConnectionString null.
            ConnectionString = System.Configuration.ConfigurationManager.AppSettings["strConnection"];
        }

        /// <summary>
        /// 用一个特定的连接字符串构造一个BSDDataAccess的实例
        /// </summary>
        /// <param name="_strConnString">特定的连接字符串</param>
        public BSDDataAccess(string _strConnString)
            : base()
        {
            // _strConnString is the name of an appSettings key or, when no such key exists, the
            // connection string itself.
            ConnectionString = System.Configuration.ConfigurationManager.AppSettings[_strConnString];
            // For example, "strConnection" resolves through Web.config, while a text such as
            // "Server=.;Database=app;Integrated Security=true" matches no key and is used as
            // written.
            if (ConnectionString == null) ConnectionString = _strConnString;
 
        }


        /// <summary>
        /// 执行具有单一返回值的查询语句，并放返回值，返回值为查询的第一个字段，如:Select Count(*) From Table1
        /// </summary>
        /// <param name="_strSql">查询命令</param>
        /// <returns>字符串，若发生异常则返回 ""</returns>
        public string BExecuteScalar(string _strSql )
        {
            string sResult="";
            try
            {
                // No rows, a NULL value and a SQL error all come back as "", because
                // ExectueSqlScalar maps each of them to that value and shows a message only for
                // the error.
                sResult = ExectueSqlScalar(_strSql );
                return sResult;
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return sResult;
            }
        }

        /// <summary>
        /// 执行具有单一返回值的查询语句，不返回任何值，如:Select * From Table1
        /// </summary>
        /// <param name="_strSql">查询命令</param>
        public void BExecuteScalarNoReturn(string _strSql )
        {
            try
            {
                 // Any result of the statement is read and dropped; a SQL error is reported by
                 // ExectueSql and the call returns normally.
                 ExectueSql(_strSql );
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
        }




        /// <summary>
        /// 获取 Select 查询的记录数，参数_strSql为查询命令
        /// </summary>
        /// <param name="_strSql">sql查询语句</param>
        /// <returns>int型，返回记录数</returns>
        public int BExecuteCount(string _strSql )
        {
            int result;
            try
            {
                // Counts by loading the whole result into a DataView, so every row is fetched;
                // "SELECT COUNT(*) FROM t" gives 1, the number of result rows, and a failed query
                // gives 0 because its view is empty.
                System.Data.DataView rsExecCount = BSelectDataView(_strSql  );
                result=rsExecCount.Count;
                return result;
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                result=-1;
                return result;
            }
        }

        /// <summary>
        /// 返回DataView对象，如果出错则返回一个空的DV对象
        /// </summary>
        /// <param name="_SqlStr">Select 命令语句</param>
        /// <returns>返回发dataView</returns>
        public System.Data.DataView BSelectDataView(string _SqlStr)
        {
            System.Data.DataView BDv;
            System.Data.DataSet BSelectDataViewDs;

            try
            {
                BSelectDataViewDs = ExectueDataSet(_SqlStr);
                
                // After a failed query the DataSet has no tables, and the view is empty.
                BDv = BSelectDataViewDs.Tables.Count > 0 ? BSelectDataViewDs.Tables[0].DefaultView : new System.Data.DataTable().DefaultView;
                return BDv;
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                BSelectDataViewDs = ExectueDataSet(_SqlStr);
                BDv = BSelectDataViewDs.Tables[0].DefaultView;
                return BDv;
            }
        }

        /// <summary>
        /// 特殊用表格查询，比如工单表格等，它的特点是某些字段需要处理长度，对长的数据用"..."结尾
        /// </summary>
        /// <param name="_SqlStr">选择命令</param>
        /// <param name="_strField">数据字段名称字符串数组如new String[]{"aaa","","cccc"}</param>
        /// <param name="_intLength">对应的长度要求如new int {10,10,0}</param>
        /// <returns></returns>
        public System.Data.DataView BSelectDataView(string _SqlStr, string[] _strField, int[] _intLength)
        {
            String strTmp = "";
            System.Data.DataView BDv;
            System.Data.DataSet BSelectDataViewDs;
            try
            {
                BSelectDataViewDs = ExectueDataSet(_SqlStr);
                BDv = BSelectDataViewDs.Tables.Count > 0 ? BSelectDataViewDs.Tables[0].DefaultView : new System.Data.DataTable().DefaultView;
                // Each row is checked against every named field. With fields {"aaa","","cccc"} and
                // lengths {10,10,0} only "aaa" is handled: "" is skipped by name and "cccc" by its
                // 0 length, and _intLength needs at least as many entries as _strField.
                for (int i = 0; i < BDv.Count; i++)
                {
                    for (int j = 0; j < _strField.Length; j++)
                    {
                        if (_strField[j] != "" && _intLength[j] > 0)
                        {
                            // The value is shortened to three less than the given length so that
                            // "..." can follow, which is appended only when BToShortString changed
                            // the text.
                            strTmp = Frame.Basic.Common.BFunction.BToShortString((BDv[i][_strField[j]].ToString()), (_intLength[j] - 3), 1);
                            if (strTmp != (BDv[i][_strField[j]].ToString()))
                            {
                                // The shortened text is written back into the underlying DataRow,
                                // so each named field must be a column that accepts a string
                                // value.
                                BDv[i][_strField[j]] = strTmp + "...";
                            }
                        }
                    }
                }

                return BDv;
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                BSelectDataViewDs = ExectueDataSet(_SqlStr);
                BDv = BSelectDataViewDs.Tables[0].DefaultView;
                return BDv;
            }
        }

        /// <summary>
        /// 根据传入的字符串返回一个包含查询表中对应数据的DataSet
        /// </summary>
        /// <param name="_SqlStr">Sql 查询语句字符串</param>
        /// <returns>返回DataSet或异常</returns>
        public System.Data.DataSet BSelectDataSet(string _SqlStr)
        {
            try
            {
                // ExectueDataSet catches SqlExceptions itself, so a failed query arrives here as a
                // DataSet with no tables rather than as an exception.
                return ExectueDataSet(_SqlStr);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return ExectueDataSet(_SqlStr);
            }
        }

        /// <summary>
        /// 返回一个DataSet，并且可以指定相应的table名字
        /// </summary>
        /// <param name="_SqlStr">Sql 查询语句字符串</param>
        /// <param name="_tabName">可以string类型的任意值但是只有第一个是有效的值。</param>
        /// <returns>返回DataSet或异常</returns>
        public System.Data.DataSet BSelectDataSet(string _SqlStr, string _tabName)
        {
            try
            {
                return ExectueDataSet(_SqlStr, _tabName);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return ExectueDataSet(_SqlStr, _tabName);
            }
        }


        /// <summary>
        /// 根据传入的起始和结束的记录数返回DataSet
        /// </summary>
        /// <param name="_SqlStr">Sql 查询语句字符串</param>
        /// <param name="_Start">起始记录数，可用-1表作为空的数据集</param>
        /// <param name="_End">结束记录数，可以-1作为空的数据集</param>
        /// <returns>返回DataSet或异常</returns>
        public System.Data.DataSet BSelectDataSet(string _SqlStr, int _Start, int _End)
        {
            try
            {                
                // When either bound is -1, ExectueDataSet fills every row of the result into a
                // table named "Table".
                return ExectueDataSet(_SqlStr, _Start, _End);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return ExectueDataSet(_SqlStr, _Start, _End);
            }

        }

        /// <summary>
        /// 数据记录插入操作，无需验证数据是否合法，只需要把插入的命令写好
        /// </summary>
        /// <param name="_strSql">数据库插入命令</param>
        /// <returns></returns>
        public int BInsertData(string _strSql)
        {
            int iRecord = 0;
            try
            {
                // Returns the affected row count from ExecuteNoQuery, which gives -1 after a SQL
                // error it has already reported.
                iRecord = ExecuteNoQuery(_strSql);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            return iRecord;
        }

        /// <summary>
        /// 带锁的数据插入函数，_strSqlValidate若不是以 Select Count(s) From ••• 类型的sql语句则函数将不进行
        /// _strSqlValidate的验证直接执行_strSql
        /// </summary>
        /// <param name="_strSql">数据库插入命令</param>
        /// <param name="_strSqlValidate">数据库验证命令</param>
        /// <returns></returns>
        public int BInsertData(string _strSql, string _strSqlValidate)
        {
            int iRecord = -1;
            try
            {
                // The validation result is parsed as an int. "" from no rows, NULL or a SQL error,
                // or any non-numeric text, fails TryParse, which sets iRecord to 0 so the insert
                // goes ahead. A result of "3" stops with -1 and the duplicate message, while "0"
                // inserts.
                int.TryParse(ExectueSqlScalar(_strSqlValidate), out iRecord);
                if (iRecord > 0)
                {
                    BFunction.BJSMsg("数据库中已存在重复数据！",2);
                    iRecord = -1;
                    return iRecord;
                }
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }

            try
            {
                iRecord = ExecuteNoQuery(_strSql);
                return iRecord;
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
                return iRecord;
            }
        }

        //删除数据
        public int BDelData(string _strSql)
        {
            int iRecord = 0;
            try
            {
                // Affected rows, or -1 after a SQL error already reported by ExecuteNoQuery.
                iRecord = ExecuteNoQuery(_strSql);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            return iRecord;
        }

        //修改数据
        public int BUpdata(string _strSql)
        {
            int iRecord = 0;
            try
            {
                // Affected rows, or -1 after a SQL error already reported by ExecuteNoQuery.
                iRecord = ExecuteNoQuery(_strSql);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            return iRecord;
        }

        /// <summary>
        /// 测试数据库连接字符串
        /// </summary>
        /// <param name="_StrConnString"></param>
        /// <returns>返回尝试打开数据库连接的相应结果：成功－True　失败－False</returns>
        public bool BConnectionTest(string _StrConnString)
        {
            bool bResult = true;
            try
            {
                // connectionTest turns SqlException and ArgumentException into false itself, so
                // true here means the connection actually opened.
                bResult = connectionTest(_StrConnString);
            }
            catch(System.Data.SqlClient.SqlException se)
            {
                BFunction.BJSMsg(se.Message,2);
            }
            return bResult;
        }
    }
}
