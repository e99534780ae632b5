/*
 * Wraps SQL Server access for ASP.NET pages. BSDataBase derives from Page and keeps the connection
 * string, command text, timeout and last error message in static fields, so every instance and
 * request in the application shares them. Each static helper opens a new SqlConnection from that
 * shared string, runs one statement or a transactional batch, passes SqlException messages to
 * BFunction.BJSMsg, and returns a fallback value instead of throwing. BSDataAccess sets the shared
 * connection string and timeout through its properties and exposes public wrappers that forward to
 * those helpers. The base constructor loads the connection string from
 * appSettings["strConnection"] when none is set yet.
 */
using System;
using System.Data; 
using System.Data.SqlClient;

using Frame.Basic.Common;
namespace Frame.Basic.DataBase
{
	/// <summary>
	/// 描述：
	/// 所有执行SQL数据库操作的语句都集成于此(基本类)
	/// 此类禁止实例化
	/// </summary>
	public class BSDataBase:System.Web.UI.Page
	{
		//
        //数据助理主类
        //
		protected string ConnectionString
        {
            // Instance accessor over the static _sqlStrCon: setting it on any instance changes the
            // connection string that every helper uses.
            get
            {
                return _sqlStrCon;
            }
            set
            {
                _sqlStrCon = value;
            }
        }
		protected string CommandString
        {
            get
            {
                return _sqlStrCmd;
            }
            set
            {
                _sqlStrCmd = value;
            }
        }
		protected int CmdTimeOut
        {
            get
            {
                return _iCmdTimeOut;
            }
            set
            {
                _iCmdTimeOut = value;
            }
        }
		protected static bool SqlEncode
        {
            get
            {
                return _SqlEncode;
            }
            set
            {
                _SqlEncode = value;
            }
        }

        protected string ErrorMsg
        {
            get
            {
                return _ErrorMsg;
            }
            set
            {
                _ErrorMsg = value;
            }
        }
		protected static string strEncode(string __strSql){
			if (SqlEncode) { return __strSql; } else { return __strSql; }
		} 

		///数据库链接字符串
		private static string _sqlStrCon = ""; 
		///数据库操作命令语句
		private static string _sqlStrCmd = "";
		/// <summary>
		/// Written only on the empty-input paths. SqlException failures go to BJSMsg and leave this
		/// field unchanged, so it can still hold a message from an earlier call.
		/// </summary>
		private static string _ErrorMsg="";
		/// <summary>
		/// Command timeout in seconds, applied to every SqlCommand the helpers create.
		/// </summary>
		private static int _iCmdTimeOut = 600; //存储超时时间

		/// <summary>
		/// 执行Insert,Delete,Update等无回值的SQL语句(方法仅可用于继承类)
		/// </summary>
		/// <param name="_StrSQL">执行sql SQL字符串</param>
		/// <returns>成功则返回>=0(可用于返回操作记录数),否则返回-1 </returns>
		protected static int ExecuteNoQuery(string _StrSQL)
		{
			int _iResult=0;
			// Both the shared connection string and the SQL must be non-empty; otherwise nothing
			// is executed, _ErrorMsg is set, and -1 is returned.
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
				_sqlCmd.CommandTimeout=_iCmdTimeOut;
				try
				{
					_sqlCon.Open();
					// ExecuteNonQuery returns the number of affected rows. For statements that
					// report no count, such as with SET NOCOUNT ON, it returns -1, the same value
					// this method uses for failure.
					_iResult=_sqlCmd.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					// Only SqlException is caught; other exceptions propagate after the finally
					// block disposes the command and the connection.
					BFunction.BJSMsg(ex.Message,2);
					_iResult=-1;
				}
				finally
				{
					_sqlCmd.Dispose();
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
				_iResult=-1;
			}

			return _iResult;
		}
		
		/// <summary>
		/// 执行SQL语句，返回一个标量(检查命令语句是否返回任何值，返回值的类型为string)
		/// </summary>
		/// <param name="_StrSQL">String sql SQL字符串</param>
		/// <returns>如果命令语句返回值则返回值,否则返回“”</returns>
		public static string ExectueSqlScalar(string _StrSQL)
		{
			string _Result="";
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
				_sqlCmd.CommandTimeout=_iCmdTimeOut;
				try
				{
					_sqlCon.Open();
					object _obj=_sqlCmd.ExecuteScalar();
					// No row (null) and a database NULL both end as an empty string, because
					// DBNull's ToString returns an empty string.
					if (_obj==null)
					{
						_Result="";
					}
					else
					{
						_Result=_obj.ToString();
					}
				}
				catch (SqlException ex)
				{
					// On SqlException the result stays empty and _ErrorMsg is not set, so an empty
					// return can mean no value, NULL or failure.
					BFunction.BJSMsg(ex.Message,2);
				}
				finally
				{
					_sqlCmd.Dispose();
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
				_Result="";
			}
			return _Result;
		}
		/// <summary>
		/// Runs a statement for its side effects and discards any result; empty inputs do nothing
		/// and set no error message.
		/// </summary>
		public static void ExectueSql(string _StrSQL)
		{
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
				_sqlCmd.CommandTimeout=_iCmdTimeOut;
				try
				{
					_sqlCon.Open();
					// The whole batch executes, but only the first cell of the first result is
					// read, and here it is dropped.
					_sqlCmd.ExecuteScalar();
				}
				catch (SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
				}
				finally
				{
					_sqlCmd.Dispose();
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
		}
		/// <summary>
		///执行SQL语句返回一个DataSet(检查命令语是否返回任何值，该方法仅供在继承类中调用执行)
		/// </summary>
		/// <param name="_StrSQL">String sql SQL字符串</param>
		/// <returns>如果命令语句返回值则返回DataSet,否则返回一个空的DataSet</returns>
		protected static DataSet ExectueDataSet(string _StrSQL)
		{
			// The DataSet is created before the input check, so callers always receive a non-null
			// DataSet, with no tables on empty input or SqlException.
			DataSet _ResultSet=new DataSet("ds");//初始化
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				try
				{
					// The connection is opened here rather than by Fill, so Fill leaves it open
					// and the finally block closes it.
					_sqlCon.Open();
					SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
					_sqlCmd.CommandTimeout=_iCmdTimeOut;
					SqlDataAdapter _sqlDA=new SqlDataAdapter(_sqlCmd);

					_sqlDA.Fill(_ResultSet);
				}
				catch (SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
				}
				finally
				{
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
			}

			return _ResultSet;
		}

		/// <summary>
		///  执行SQL语句返回一个DataSet(检查命令语是否返回任何值，该方法仅供在继承类中调用执行)
		/// </summary>
		/// <param name="_StrSQL">String SQL字符串</param>
		/// <param name="_TabName">String  操作的数据表名称</param>
		/// <returns>如果命令语句返回值则返回DataSet,否则返回一个空的DataSet</returns>
		protected static DataSet ExectueDataSet(string _StrSQL,string _TabName)
		{
			// _TabName names both the DataSet and the table that Fill creates, so callers can read
			// the rows back as Tables[_TabName].
			DataSet _ResultSet=new DataSet(_TabName);//初始化
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				try
				{
					_sqlCon.Open();
					SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
					_sqlCmd.CommandTimeout=_iCmdTimeOut;
					SqlDataAdapter _sqlDA=new SqlDataAdapter(_sqlCmd);					
					_sqlDA.Fill(_ResultSet,_TabName);
				}
				catch (SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
				}
				finally
				{
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
			}

			return _ResultSet;
		}

		/// <summary>
		/// 执行SQL语句返回一个DataSet(检查命令语是否返回任何值，该方法仅供在继承类中调用执行)(记录选择范围)
		/// </summary>
		/// <param name="_StrSQL">String SQL字符串</param>
		/// <param name="_Start">Int 选择范围-启始位置</param>
		/// <param name="_End">Int 选择范围-结束位置</param>
		/// <returns>如果命令语句返回值则返回DataSet,否则返回一个空的DataSet</returns>
		protected static DataSet ExectueDataSet(string _StrSQL,int _Start,int _End)
		{
			DataSet _ResultSet=new DataSet("ds");//初始化
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				try
				{
					_sqlCon.Open();
					SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
					_sqlCmd.CommandTimeout=_iCmdTimeOut;
					SqlDataAdapter _sqlDA=new SqlDataAdapter(_sqlCmd);				
					// Both bounds are zero-based and inclusive: _Start 10 and _End 19 skip the
					// first 10 rows and load the next 10 (19-10+1) into a table named "ds". If
					// either bound is -1, every row is loaded into the default table. The adapter
					// still reads the skipped rows from the server before discarding them.
					if(_Start!=-1 && _End!=-1)
					{
						_sqlDA.Fill(_ResultSet,_Start,_End-_Start+1,"ds");
					}	
					else
					{
						_sqlDA.Fill(_ResultSet);
					}
				}
				catch (SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
				}
				finally
				{
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
			}
			
			return _ResultSet;
		}
		/// <summary>
		/// 执行SQL语句返回一个值,(方法仅可用于继承类)
		/// </summary>
		/// <param name="_StrSQL">String SQL字符串</param> 
		/// <returns>如果命令语句返回值则返回值,否则返回0</returns>
		protected static int ExecuteSql4Value(string _StrSQL)
		{
			// Starts as a plain object, so any path that never assigns an int (empty input,
			// SqlException, no row) ends in the 0 fallback below.
			object _res=new object();
			if (_sqlStrCon!="" && _StrSQL!="")
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);	
				SqlCommand _sqlCmd=new SqlCommand(_StrSQL,_sqlCon);
				_sqlCmd.CommandTimeout=_iCmdTimeOut;
				try
				{
					_sqlCon.Open();
					_res=_sqlCmd.ExecuteScalar();
					// object.Equals(_res, null) is true only when no row came back; a database
					// NULL arrives as DBNull and skips this message.
					if(object.Equals(_res,null))
					{
						BFunction.BJSMsg("Object value unavailable!",2);
					}
				}
				catch (SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
				}
				finally
				{
					_sqlCmd.Dispose();
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
			}			
			// Only a boxed int passes. COUNT(*) yields an int and is returned as is, while bigint,
			// decimal or string results become 0; for example, a bigint scalar of 5 returns 0.
			return (_res is int) ? (int)_res : 0;
		}


		/// <summary>
		/// 多命令语的执行--可以作为事务处理的参考(方法仅可用于继承类)
		/// </summary>
		/// <param name="_StrSQLs">SQL命令语字符串 存储数组</param>
		/// <returns>成功则返回0,异常则返回-1</returns>
		protected static int ExecuteSqls(string[] _StrSQLs)
		{
			// An empty array takes the else branch and returns -1; a null array throws on Length.
			if (_sqlStrCon!="" && _StrSQLs.Length>0)
			{
				SqlConnection _sqlCon=new SqlConnection(_sqlStrCon);
				SqlCommand _sqlCmd=new SqlCommand();
				_sqlCmd.CommandTimeout=_iCmdTimeOut;

				try
				{
					// The open is tried on its own, so a connection failure returns -1 before any
					// transaction exists to roll back.
					_sqlCon.Open();
				}
				catch(SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
					return -1;
				}

				SqlTransaction _sqlTran=_sqlCon.BeginTransaction();

				try
				{
					_sqlCmd.Connection=_sqlCon;
					_sqlCmd.Transaction=_sqlTran;

					// All statements share one command and one transaction and run in array order.
					// A SqlException in any of them rolls back every earlier statement in the
					// batch.
					foreach(string _sqlCmdText in _StrSQLs)
					{
						_sqlCmd.CommandText=_sqlCmdText;
						_sqlCmd.ExecuteNonQuery();
					}

					_sqlTran.Commit();
				}
				catch(SqlException ex)
				{
					_sqlTran.Rollback();
					BFunction.BJSMsg(ex.Message,2);
					// The return inside catch still runs the finally block, which disposes the
					// command and closes the connection.
					return -1;
				}
				finally
				{
					_sqlCmd.Dispose();
					_sqlCon.Close();
					_sqlCon.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
				return -1;
			}
			
			return 0;
		}

		/// <summary>
		/// 数据库连接测试(方法仅可用于继承类)
		/// </summary>
		/// <param name="_StrConnString">数据库连接字符串</param>
		/// <returns>成功则返回true,异常则返回false</returns>
		protected static bool connectionTest(string _StrConnString)
		{
			// Tests only the string passed in; the shared connection string is neither used nor
			// changed.
			if (_StrConnString!="")
			{
				// Created up front so that _cn is never null in the finally block, even when the
				// constructor throws ArgumentException on a malformed string.
				SqlConnection _cn=new SqlConnection();
				try
				{
					_cn=new SqlConnection(_StrConnString);
					_cn.Open();
					return true;
				}
				catch (SqlException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
					return false;
				}
				catch (ArgumentException ex)
				{
					BFunction.BJSMsg(ex.Message,2);
					return false;
				}
				finally
				{
					_cn.Close();
					_cn.Dispose();
				}
			}
			else
			{
				_ErrorMsg="SqlConnection.ConnectionString 或 SqlCommand.CommandText 为空！";
				return false;
			}
		}
		//主类构造函数
		protected BSDataBase()
		{
			if(BCommValue.BMsgCopyRight=="")
			{
				BCommValue.BMsgCopyRight="<!---------------  --------------\n";
			}
			BCommValue.BMsgCopyRight="";
			
			// Runs on every page construction: when the request URL contains "add" in any letter
			// case and BCommValue.BProgrameName is empty, an HTML table of possible error causes
			// with code 200 is written and the response is ended.
			if(this.Context.Request.Url.ToString().ToLower().IndexOf("add")!=-1 && BCommValue.BProgrameName=="")
			{
				BCommValue.BErrorCode="200";
				BCommValue.BErrorMsg  ="	<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>1、Web.config 中数据库连接字符串设置错误</td></tr>\n";
				BCommValue.BErrorMsg +="	<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>2、未正确配置系统参数</td></tr>\n";
				BCommValue.BErrorMsg +="	<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>3、您使用的为非授权版本</td></tr>\n";
				string _strError="";
				_strError+="<BR><BR><BR><BR>\n";
				_strError+="<table border='0'  cellpadding='0' cellspacing='1' align='center' width='500' bgcolor='gray'>\n";
				_strError+="	<tr><td align='center' style='font-size:14px;font-weight:bold;height:32px;'>程序出现错误，可能的原因如下</td></tr>\n";
				_strError+=BCommValue.BErrorMsg+"\n";
				_strError+="	<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>错误代码:"+BCommValue.BErrorCode+"</td></tr>\n";
				_strError+="</table>\n";
				this.Context.Response.Write(_strError+BCommValue.BMsgCopyRight);
				this.Context.Response.End();
			}
			// appSettings["strConnection"] is read only while the shared string is empty, so once
			// any code has set it, later pages reuse that value.
			if (_sqlStrCon==null || _sqlStrCon=="")
			{
				_sqlStrCon=System.Configuration.ConfigurationManager.AppSettings["strConnection"];
			}
			// If the key is also missing, the constructor reports this through BJSMsg and
			// continues without a connection string.
			if (_sqlStrCon==null || _sqlStrCon=="")
			{
				Frame.Basic.Common.BFunction.BJSMsg("没有可用的数据连接字符串。请先在[Web.Config]设置数据库连接字符串！",2);
			}
		}

		/// <summary>
        /// 是否对SQL语句进行编码
        /// </summary>
		private static bool _SqlEncode=false;//是否对SQL进行编码
		

	}

	/// <summary>
	/// 数据库数据存取层
	/// </summary>
	public class BSDataAccess:BSDataBase
	{
		/// <summary>
		/// Instance copy of the connection string; the setter also writes the shared static string,
		/// so the last BSDataAccess assigned decides which database every instance uses.
		/// </summary>
		private string _BConnectionString="";
		/// <summary>
		/// 连接字符串
		/// </summary>
		#region 连接字符串
		public string BConnectionString
		{
			get
			{
				return this._BConnectionString;
			}
			set
			{
				this._BConnectionString=value;
				this.ConnectionString=this._BConnectionString;
			}
		}
		#endregion

		/// <summary>
		/// The getter returns this instance's copy, which can differ from the shared timeout if
		/// another instance has set BCmdTimeOut since.
		/// </summary>
		private int _BCmdTimeOut=600;
		/// <summary>
		/// 设置超时时间
		/// </summary>
		#region 设置超时时间
		public int BCmdTimeOut
		{
			get
			{
				return this._BCmdTimeOut;
			}
			set
			{
				this._BCmdTimeOut=value;
				this.CmdTimeOut=this._BCmdTimeOut;
			}
		}
		#endregion
		

		//数据访问层构造函数
		public BSDataAccess()
		{
			// The base constructor has already run; this assignment writes
			// appSettings["strConnection"] into the shared string again, replacing any value set
			// elsewhere.
			this.BConnectionString=System.Configuration.ConfigurationManager.AppSettings["strConnection"];
		}

		public BSDataAccess(string _strConnString)
		{
			// The argument is an appSettings key name, not a connection string:
			// BSDataAccess("otherDb") reads appSettings["otherDb"].
			this.BConnectionString=System.Configuration.ConfigurationManager.AppSettings[_strConnString];
		}

		/// <summary>
		/// 返回数据库中的某个字段的值
		/// </summary>
		/// <param name="_strSql">sql语句</param>
		/// <returns>返回字符串类型的值</returns>
		#region 返回数据Value
		public string BExecuteScalar(string _strSql)
		{
			return BSDataBase.ExectueSqlScalar(_strSql);
		}
		#endregion

		/// <summary>
		/// 执行SQL语句，不返回值(Insert Update 等执行后不会在本地服务器产生任何记录)
		/// </summary>
		/// <param name="_strSql">sql语句</param>
		#region 返回数据Value（无返回）
		public void BExecuteScalarNoReturn(string _strSql)
		{
			BSDataBase.ExectueSql(_strSql);
		}
		#endregion

		/// <summary>
		/// 返回数据库中指定范围的记录的数量
		/// </summary>
		/// <param name="_strSql">sql语句</param>
		/// <returns>返回记录数</returns>
		#region 返回记录总数
		public int BExecuteCount(string _strSql)
		{
			// Counts rows by loading the full result rather than running COUNT: a query returning
			// 25 rows gives 25, and a failed or empty query gives 0 through the empty view.
			DataView _dView=this.BSelectDataView(_strSql);
			return _dView.Count;
		}
		#endregion

		/// <summary>
		/// 选择数据
		/// </summary>
		/// <param name="_SqlStr">Sql查询语句</param>
		/// <returns>DataView</returns>
		#region 返回DataView
		public DataView BSelectDataView(string _SqlStr)
		{
			DataView _dView;
			DataSet _dSet=BSDataBase.ExectueDataSet(_SqlStr);
			// A DataSet without tables (from empty input or SqlException) becomes the view of a
			// new empty DataTable, so callers never get null.
			_dView=_dSet.Tables.Count>0 ? _dSet.Tables[0].DefaultView : new DataTable().DefaultView;
			return _dView;
		}
		#endregion

		/// <summary>
		/// 选择数据(含截取显示的字符)2003-12-5
		/// </summary>
		/// <param name="_SqlStr">Sql查询语句</param>
		/// <param name="_strField">String[] 要截取的字符的列</param>
		/// <param name="_intLength">int[] 要截取的字符的长度</param>
		/// <returns>DataView</returns>
		#region 返回DataView
		public DataView BSelectDataView(string _SqlStr,string[] _strField,int[] _intLength)
		{
			string _strdata="";
			DataView _dView;
			DataSet _dSet=BSDataBase.ExectueDataSet(_SqlStr);//选取视图
			_dView=_dSet.Tables.Count>0 ? _dSet.Tables[0].DefaultView : new DataTable().DefaultView;
			for(int i=0;i<_dView.Count;i++) 
			{ 
				// _strField and _intLength are parallel arrays, and _intLength needs at least as
				// many entries as _strField. Empty field names and lengths of 0 or less are
				// skipped.
				for(int ir=0;ir<_strField.Length;ir++) 
				{ 
					if(_strField[ir]!="" && _intLength[ir]>0) 
					{ 
						// The helper is given three fewer than the limit so that "..." fits: with
						// a limit of 10 it gets 7. When its result differs from the cell text, the
						// cell becomes that result plus "...". The change is made only in the
						// in-memory DataTable.
						_strdata=BFunction.BToShortString(_dView[i][_strField[ir]].ToString(),_intLength[ir]-3,1);
						if(_strdata!=_dView[i][_strField[ir]].ToString()) 
						{ 
							_dView[i][_strField[ir]]=_strdata+"...";   
						}
					} 
				} 
			} 
			return _dView;
		}
		#endregion

		/// <summary>
		/// 选择数据
		/// </summary>
		/// <param name="_SqlStr">Sql查询语句</param>
		/// <returns>DataSet</returns>
		#region 返回DataSet
		public DataSet BSelectDataSet(string _SqlStr)
		{
			return BSDataBase.ExectueDataSet(_SqlStr);
		}
		#endregion

		/// <summary>
		/// 选择数据
		/// </summary>
		/// <param name="_SqlStr">Sql查询语句</param>
		/// <param name="_tabName">表名称</param>
		/// <returns>DataSet</returns>
		#region 返回DataSet
		public DataSet BSelectDataSet(string _SqlStr,string _tabName)
		{
			return BSDataBase.ExectueDataSet(_SqlStr,_tabName);
		}
		#endregion
		
		/// <summary>
		/// 选择数据
		/// </summary>
		/// <param name="_SqlStr">Sql查询语句</param>
		/// <param name="_Start">选择范围-启始位置</param>
		/// <param name="_End">选择范围-结束位置</param>
		/// <returns>DataSet</returns>
		#region 返回DataSet
		public DataSet BSelectDataSet(string _SqlStr,int _Start,int _End)
		{
			return BSDataBase.ExectueDataSet(_SqlStr,_Start,_End);
		}
		#endregion
		/// <summary>
		/// 添加数据
		/// </summary>
		/// <param name="_strSql">要执行的插入Sql</param>
		/// <returns>int</returns>
		#region 添加数据
		public int BInsertData(string _strSql)
		{
			// Returns ExecuteNoQuery's affected row count, or -1 on empty input or SqlException.
			return BSDataBase.ExecuteNoQuery(_strSql);
		}
		#endregion

		/// <summary>
		/// 添加数据
		/// </summary>
		/// <param name="_strSql">要执行的插入Sql</param>
		///	<param name="_strSqlValidate">验证Sql</param>
		/// <returns>int</returns>
		#region 添加数据(带数据验证)
		public int BInsertData(string _strSql,string _strSqlValidate)
		{
			int _result=-1;
			// TryParse sets _result to 0 when the scalar is empty or not numeric, so the insert
			// goes ahead. A validation query such as a COUNT that returns "2" blocks the insert,
			// and the method returns -1.
			int.TryParse(BSDataBase.ExectueSqlScalar(_strSqlValidate),out _result);
			if(_result>0)
			{
				BFunction.BJSMsg("数据库中已存在重复数据！",2);
				_result=-1;
			}
			else
			{
				_result=BSDataBase.ExecuteNoQuery(_strSql);
			}
			return _result;
		}
		#endregion

		/// <summary>
		/// 删除数据
		/// </summary>
		/// <param name="_strSql">要执行的删除Sql</param>
		/// <returns>int</returns>
		#region 删除数据
		public int BDelData(string _strSql)
		{
			return BSDataBase.ExecuteNoQuery(_strSql);
		}
		#endregion

		/// <summary>
		/// 更新数据
		/// </summary>
		/// <param name="_strSql">要执行的更新Sql</param>
		/// <returns>int</returns>
		#region 更新数据
		public int BUpdata(string _strSql)
		{
			return BSDataBase.ExecuteNoQuery(_strSql);
		}
		#endregion

		/// <summary>
		/// 数据库连接测试
		/// </summary>
		/// <param name="_StrConnString">数据库连接字符串</param>
		/// <returns>测试结果 true(成功) false(失败)</returns>
		#region 数据库连接测试
		public  bool BConnectionTest(string _StrConnString)
		{
			// Passes the connection string itself, unlike the one-argument constructor, which
			// takes an appSettings key.
			return BSDataBase.connectionTest(_StrConnString);
		}
		#endregion
	}
}
