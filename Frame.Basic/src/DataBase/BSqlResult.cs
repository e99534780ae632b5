/*
 * Holds a result value, a Hashtable of outputs and a DataSet, all initialised so a new instance
 * has no null fields.
 */
using System.Data;
using System.Collections;

namespace Frame.Basic.DataBase
{
	/// <summary>
	/// BSqlResult 的摘要说明。
	/// </summary>
	public class BSqlResult
	{
		public int    BValue;  
		public Hashtable   BOutput;
		public DataSet BDataSet;	

	   public 	BSqlResult()
		{
			BValue=0;
			BOutput=new Hashtable();
			BDataSet=new DataSet() ;
		}
	}
}
