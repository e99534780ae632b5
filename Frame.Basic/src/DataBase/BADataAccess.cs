/*
 * Public query and command wrappers over the OleDb helpers of BADataBase, each catching
 * OleDbException and reporting its message through BFunction.BJSMsg with level 2. The connection
 * string is picked from an appSettings key in the constructor. Because the base class stores it in
 * a static field, the last instance constructed sets it for all callers.
 */
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using Frame.Basic.Common;



namespace Frame.Basic.DataBase
{
	/// <summary>
	/// BADataAccess 的摘要说明。
	/// </summary>
	public class BADataAccess:BADataBase
	{
		public BADataAccess()
		{				
			// Runs after the base constructor, which may already have loaded strConnection; this
			// assignment overrides that value.
			BConnectionString =ConfigurationManager.AppSettings["strConnection"];	
		}
		public BADataAccess(string _strConnString)
		{				
			// _strConnString is an appSettings key name, not a connection string.
			BConnectionString =ConfigurationManager.AppSettings[_strConnString];	
		}
	

		public string BExecuteScalar(string _strSql)
		{
			string RetValue="";
			try
			{
				RetValue = BExectueSqlScalar(_strSql);
				return RetValue;
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
			    return RetValue;
			}
		}

		public void BExecuteScalarNoReturn(string _strSql)
		{
			
			try
			{
				BExectueSql(_strSql);
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}
		}
		/// <summary>
		/// 取当前满足条件的记录总数
		/// </summary>
		public int BExecuteCount(string _strSql)
		{					
			try
			{
				DataView dvResult = BSelectDataView(_strSql);
				return dvResult.Count;

			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				// -1 marks a caught failure. The base helpers also catch OleDbException themselves
				// and return an empty DataSet, which counts as 0.
				return -1;
			}	
		}		
		
		/// <summary>
		/// 返回DataView
		/// </summary>
		public DataView BSelectDataView(string _SqlStr)
		{
			DataView ResValue;
			DataSet ds;
			
			try
			{
				ds = BExectueDataSet(_SqlStr);
				// A DataSet with no tables, as after a failed fill, yields an empty view rather
				// than null.
				ResValue=ds.Tables.Count>0 ? ds.Tables[0].DefaultView : new DataTable().DefaultView;
				
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				// The query is run a second time after the error is reported.
				ds = BExectueDataSet(_SqlStr);
				ResValue=ds.Tables[0].DefaultView;
			}
			
			
			return ResValue;
		}
		/// <summary>
		/// //返回DataView重载(表示允许截词长度)
		/// </summary>
		/// <param name="_SqlStr">SQL字符串</param>
		/// <param name="_strField">限制的字段名</param>
		/// <param name="_intLength">限制长度</param>
		public DataView BSelectDataView(string _SqlStr,string[] _strField,int[] _intLength)
		{
			string value="";
			DataView ResValue;
			DataSet ds;
			
			try
			{
				ds = BExectueDataSet(_SqlStr);
				ResValue=ds.Tables.Count>0 ? ds.Tables[0].DefaultView : new DataTable().DefaultView;							
				
				
				for(int i=0;i<ResValue.Count;i++)
				{
				
					for (int j=0;j<_strField.Length;j++)
					{
						// _intLength needs at least as many entries as _strField; blank names or
						// non-positive lengths are skipped.
						if (_strField[j]!="" && _intLength[j]>0)
						{
							// Asks for three less than the limit and appends "..." only when the
							// value changed, so a limit of 10 leaves room for the dots. The edits
							// land in the rows of the returned view's table.
							value =BFunction.BToShortString(ResValue[i][_strField[j]].ToString(),_intLength[j]-3,1);
							if (value != ResValue[i][_strField[j]].ToString())
							{
								ResValue[i][_strField[j]] = value + "...";
							}
						}
					}			
				}				
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				ds = BExectueDataSet(_SqlStr);
				ResValue=ds.Tables[0].DefaultView;
			}
			
			
			return ResValue;
		}


		/// <summary>
		/// 返回DataSet
		/// </summary>
		public DataSet BSelectDataSet(string _SqlStr)
		{			
			try
			{
				return BExectueDataSet(_SqlStr);			
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				return BExectueDataSet(_SqlStr);			
			}
		}
		/// <summary>
		/// 根据命名返回DataSet
		/// </summary>
		/// <param name="_SqlStr">SQL语句</param>
		/// <param name="_tabName">命名</param>
		public DataSet BSelectDataSet(string _SqlStr,string _tabName)
		{			
			try
			{
				return BExectueDataSet(_SqlStr,_tabName);			
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				return BExectueDataSet(_SqlStr,_tabName);			
			}
		}
		/// <summary>
		/// 返回指定起点与终点的DataSet
		/// </summary>
		public DataSet BSelectDataSet(string _SqlStr,int _Start,int _End)
		{			
			try
			{
				return BExectueDataSet(_SqlStr,_Start,_End);			
			}
			catch (OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				return BExectueDataSet(_SqlStr,_Start,_End);			
			}

		}

		public int BInsertData(string _strSql)
		{
			int count=0;
			try
			{
				 count=BExecuteNoQuery(_strSql);
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}
			return count;
		}

		public int BInsertData(string _strSql,string _strSqlValidate)
		{
			
			int count=-1;
			try
			{
				// A non-numeric or empty validation result parses to 0, so the insert goes ahead.
				// Any count above 0 is treated as a duplicate and returns -1 without inserting.
				int.TryParse(BExectueSqlScalar(_strSqlValidate),out count);
				if (count>0)
				{					
					BFunction.BJSMsg("数据库中已存在重复数据！",2);					
					count=-1;
					return count;
				}
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}

			 
			try
			{
				count=BExecuteNoQuery(_strSql);
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}
			return count;
		}

		public int BDelData(string _strSql)
		{
			int count=0;
			try
			{
				count =BExecuteNoQuery(_strSql);
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}
			return count;
		}

		public int BUpdata(string _strSql)
		{
			
			int count=0;
			try
			{
				count =BExecuteNoQuery(_strSql);
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}
			return count;
		}

		public bool BConnectionTest(string _StrConnString)
		{
			
			bool bResult=true;
			try
			{
				// Tests the given connection string directly, without changing the stored one.
				bResult = BconnectionTest(_StrConnString);
			}
			catch(OleDbException er)
			{
				BFunction.BJSMsg(er.Message,2);
				
			}
			return bResult;
		}

	}
}
