/*
 * Base page class holding a shared OleDb connection string and command timeout, with static
 * helpers that each open a fresh connection, run one SQL statement and close it in finally. An
 * OleDbException is not passed to callers; the helpers report it through BFunction.BJSMsg and
 * return a default such as -1, an empty string or an unfilled DataSet. The constructor guards
 * certain requests and loads the connection string from appSettings when it is empty.
 */
using System;

using System.Data;
using System.Data.OleDb;
using System.Configuration;

using Frame.Basic.Common;



namespace Frame.Basic.DataBase
{
	/// <summary>
	/// BADataBase 的摘要说明。
	/// </summary>
	public class BADataBase:System.Web.UI.Page
	{
		
		/// <summary>
		/// These fields are static, so the connection string, command string and timeout are shared
		/// by every instance and request in the application domain.
		/// </summary>
		private static string _AccStrCon ="";
		private static string _AccStrCmd="";
		/// <summary>
		/// Command timeout in seconds, applied to each command created below.
		/// </summary>
		private static  int  _iCmdTimeOut=600;

		/// <summary>
		/// An instance accessor over a static field, so setting it on one page changes it for all.
		/// </summary>
		protected string BConnectionString 
		{
			get 
			{
				return _AccStrCon;
			}
			set
			{
				_AccStrCon =value;				
			}
		}
		protected string BCommandString 
		{
			get 
			{
				return _AccStrCmd;
			}
			set
			{
				_AccStrCmd =value;				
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
				_iCmdTimeOut=value;
			}
		}
		protected static int BExecuteNoQuery(string _StrSQL)
		{
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
            cmd.CommandTimeout = _iCmdTimeOut;
			int count=0;
			try
			{
				conn.Open();
				count = cmd.ExecuteNonQuery();
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				// -1 separates a failed statement from one that affected zero rows.
				count=-1;
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			return count;
		}
		/// <summary>
		/// 返回SQL单值的执行方法
		/// </summary>
		public static string BExectueSqlScalar(string _StrSQL)
		{
			string value="";
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
            cmd.CommandTimeout = _iCmdTimeOut;
			try
			{
				conn.Open();
				try
				{
					
					// ExecuteScalar returns null when there is no row, so ToString throws and the
					// catch maps it to an empty string; a database NULL also gives an empty
					// string.
					value = cmd.ExecuteScalar().ToString();
					
				}
				catch (NullReferenceException)
				{			
					value = "";					
				}

			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			return value;
		}
		/// <summary>
		/// 单值返回方法
		/// </summary>
		public static void BExectueSql(string _StrSQL)
		{				
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
            cmd.CommandTimeout = _iCmdTimeOut;
			try
			{
				conn.Open();
				
				// The scalar result is discarded; only the statement's side effect matters.
				cmd.ExecuteScalar();
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);

			}
			finally
			{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
		}
		
		
		
		protected static DataSet BExectueDataSet(string _StrSQL)
		{				
			 
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			DataSet ds=new DataSet("ds");
			try
			{
				conn.Open();
				OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
                cmd.CommandTimeout = _iCmdTimeOut;	
				OleDbDataAdapter oda=new OleDbDataAdapter(cmd);
				oda.Fill(ds);
			
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}
			
			return ds;
		}
		protected static DataSet BExectueDataSet(string _StrSQL,string _TabName)
		{				
			 
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			DataSet ds=new DataSet(_TabName);
			try
			{
				conn.Open();
				OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
                cmd.CommandTimeout = _iCmdTimeOut;
				OleDbDataAdapter oda=new OleDbDataAdapter(cmd);
				oda.Fill(ds,_TabName);
			
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}
			
			return ds;
		}
		protected static DataSet BExectueDataSet(string _StrSQL,int _Start,int _End)
		{				
			 
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			DataSet ds=new DataSet("ds");
			try
			{
				conn.Open();
				
				OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
                cmd.CommandTimeout = _iCmdTimeOut;
			
				OleDbDataAdapter  oda=new OleDbDataAdapter(cmd);
				
				if (_Start!=-1 && _End !=-1)
				{
					// Fills at most _End-_Start+1 rows, starting at zero-based position _Start,
					// into table ds; for example, 10 and 19 give ten rows starting at the
					// eleventh. Passing -1 for either loads everything.
					oda.Fill(ds,_Start,_End-_Start+1,"ds");
				}
				else
				{
					oda.Fill(ds);
				}
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}
			
			return ds;
		}
		protected static int BExecuteSql4Value(string _StrSQL)
		{
			OleDbConnection conn= new OleDbConnection(_AccStrCon);
			OleDbCommand cmd =new OleDbCommand(_StrSQL,conn);
            cmd.CommandTimeout = _iCmdTimeOut;
			Object obj=new object();
			try
			{
				conn.Open();
			
				obj=cmd.ExecuteScalar();
				if (Object.Equals(obj,null))
				{
					
					BFunction.BJSMsg("Object value unavailable!",2);
				}
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);				
			}
			finally
			{
				cmd.Dispose();
				conn.Close();
				conn.Dispose();
			}
			
			// Only a result boxed as int is returned; null, other numeric types or a failure yield
			// 0.
			return (obj is int) ? (int)obj : 0;
		}

		protected static bool BconnectionTest(string _StrConnString)
		{
			// A default connection, so finally has something to close even if the constructor call
			// below throws.
			OleDbConnection conn=new OleDbConnection();
			try
			{
				conn =new OleDbConnection(_StrConnString);
				conn.Open();
				return true;
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);				
				return false;
			}
			catch(ArgumentException er)
			{
				// A malformed connection string raises ArgumentException rather than
				// OleDbException.
				BFunction.BJSMsg(er.Message,2);				
				return false;
			}
			finally
			{
				// Runs after either return, so the test connection is closed in every case.
				conn.Close();
				conn.Dispose();
			}
		}

		protected BADataBase()
		{
			
			if (BCommValue.BMsgCopyRight==""){BCommValue.BMsgCopyRight="<!---------------" + " Example Works 版权所有" + "--------------\n";}
			
			BCommValue.BMsgCopyRight="";
			// A request whose URL contains add, in any case, while BCommValue.BProgrameName is
			// empty gets an HTML error table with code 200, and the response is ended.
			if (this.Context.Request.Url.ToString().ToLower().IndexOf("add")!=-1 && BCommValue.BProgrameName=="")
			{
				BCommValue.BErrorCode="200";
				BCommValue.BErrorMsg="\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>1、Web.config 中数据库连接字符串设置错误</td></tr>\n";
				BCommValue.BErrorMsg+="\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>2、未正确配置系统参数</td></tr>\n";
				BCommValue.BErrorMsg+="\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>3、您使用的为非授权版本</td></tr>\n";
		
				string msg="";
                msg += "<BR><BR><BR><BR>\n";
				msg+="<table border='0'  cellpadding='0' cellspacing='1' align='center' width='500' bgcolor='gray'>\n";
				msg+="\t<tr><td align='center' style='font-size:14px;font-weight:bold;height:32px;'>程序出现错误，可能的原因如下</td></tr>\n";
				msg+=BCommValue.BErrorMsg+"\n";
				msg+="\t<tr bgcolor='white'><td align='left' style='font-size:12px;height:22px;padding-left:5px'>错误代码:" + BCommValue.BErrorCode + "</td></tr>\n";


				msg+="</table>\n";
				this.Context.Response.Write(msg + BCommValue.BMsgCopyRight);
				this.Context.Response.End();
			}				
			// Loaded only when empty; since the field is static, later pages keep whatever value
			// was last set.
			if (_AccStrCon ==null || _AccStrCon=="")
			{
				_AccStrCon =ConfigurationManager.AppSettings["strConnection"];
			}	

			if (_AccStrCon==null || _AccStrCon=="")
			{
				BFunction.BJSMsg("没有可用的数据连接字符串。请先在[Web.Config]设置数据库连接字符串！",2);				
			}			
		}
			
	}
	
	
}
