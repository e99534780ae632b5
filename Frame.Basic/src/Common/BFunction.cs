/*
 * Static helpers for ASP.NET pages. They build client-side script for alerts, focus and tip
 * messages, round and truncate numbers, and trim or pad strings by display width. They also format
 * dates, parse values leniently, edit comma-separated ID lists, read and set control state, and
 * stream a file to the browser as a download. Text that goes inside a JavaScript string literal is
 * passed through BEscapeScriptString or BEscapeScriptTags first. The lenient parsers BCInt,
 * BCDateTime, BCFloat, BCDecimal and BFormatFloat report a parse failure through BJSMsg mode 2, so
 * they need HttpContext.Current. BCDateTime returns 1900-01-01 for empty input, and
 * BFormatDateTime mode 1 shows that same date as an empty string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.IO;

namespace Frame.Basic.Common
{
	/// <summary>
	/// 页面功能函数类
	/// </summary>
	public class BFunction : System.Web.UI.Page
	{
		/// <summary>
		/// 设置焦点
		/// </summary>
		public static void BSetControlFocus(System.Web.UI.Page _page,string _sControlName)
		{
			// The key is fixed, and a page emits only one script block per key, so a second focus
			// request in the same request is ignored and the first control keeps focus.
			string sInitString = "JS_SetControlFocus";

			// The control name sits inside a double-quoted literal passed to document.all, so its
			// quotes, backslashes, line breaks and angle brackets are escaped before
			// concatenation.
			string sFocusString = "<script language='javascript'>document.all(\"" + BEscapeScriptString(_sControlName) + "\").focus();</script>";

			_page.RegisterClientScriptBlock(sInitString,sFocusString);
		}

		/// <summary>
		/// 将文本中的尖括号转义为脚本字符串中的等价写法
		/// </summary>
		private static string BEscapeScriptTags(string _sText)
		{
			// Null yields an empty string so callers can concatenate the result without checking.
			if (_sText == null)
			{
				return "";
			}
			// The browser reads \x3c and \x3e back as the same characters inside a string literal,
			// but the escaped text can no longer form a closing script tag in the surrounding
			// HTML.
			return _sText.Replace("<", "\\x3c").Replace(">", "\\x3e");
		}

		/// <summary>
		/// 将文本转义为可放入脚本字符串字面量的形式
		/// </summary>
		private static string BEscapeScriptString(string _sText)
		{
			if (_sText == null)
			{
				return "";
			}
			// Backslashes must be doubled first; doing it later would also double the backslashes
			// just added for quotes and line breaks. Example: a'b followed by a newline becomes
			// a\'b\n as literal text.
			return BEscapeScriptTags(_sText.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n"));
		}

		#region 提示框处理
		/// <summary>
		/// 弹出信息,i的值定义: 2:先alert，再返回上一页 3:弹出alert 4:直接执行传入的脚本 5:弹出后关闭当前窗口 6:弹出后刷新当前页 其他:输出错误信息
		/// </summary>
		/// <param name="ex">传入的提示信息描述</param>
		/// <param name="i">提示类型(详细请看方法说明)</param>
		public static void BJSMsg(string ex,int i)
		{
            // Preprocessing runs only for non-blank text, and a null message throws here because
            // Trim is called on it.
            if (ex.Trim() != "")
            {
                // Each CR is dropped and each LF becomes the two escapes \r\n, so a CRLF break
                // becomes one line break inside the alert. Double quotes turn into single quotes
                // because the alert literal is double-quoted and quotes are not escaped here.
                ex = ex.Replace("\r", "");
                ex = ex.Replace("\n", "\\r\\n");
                ex = ex.Replace("\"", "'");

                // When both phrases of the database connection error appear (the shared-memory
                // provider and no process on the other end of the pipe), the text is replaced by a
                // fixed notice about the first login after a database restore.
                if (ex.IndexOf("共享内存提供程序") != -1 && ex.IndexOf("管道的另一端上无任何进程") != -1)
                {
                    ex = "您是恢复数据库后首次登录系统！\\r\\n\\r\\n若出现问题请单击 IE 工具栏上的[刷新]按钮 或 菜单[查看]-[刷新]刷新本页面";
                }
            }

			HttpContext current = System.Web.HttpContext.Current;
			string jsString = string.Empty;
			// Mode 2 alerts and then goes back one history entry, and mode 3 only alerts. Mode 4
			// emits the text itself as script, unescaped. Mode 5 alerts, sets window.opener and
			// closes the window, and mode 6 alerts and then reloads by reassigning
			// window.location. Any other value writes an HTML-encoded error page showing the
			// request path.
			switch (i)
			{
				case 2:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");history.back(1);</script>";
					break;
				case 3:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");</script>";
					break;
				case 4:
					jsString = "<script>" + ex + "</script>";
					break;
				case 5:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");window.opener='x';window.close();</script>";
					break;
				case 6:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");window.location = window.location;</script>";
					break;
				default:
					jsString = "页面地址：" + System.Web.HttpUtility.HtmlEncode(current.Request.Url.AbsolutePath.ToString()) + "<br>" + System.Web.HttpUtility.HtmlEncode(ex) + "<br>请复制以上错误信息发到网站管理员邮箱：webmaster@example.com,标题注明：“协同资产管理系统”，谢谢！";
					break;
			}
			// Response.End stops the page after the script is written; any exception raised by
			// Write or End is caught and ignored here.
			try
			{
				current.Response.Write(jsString);
				current.Response.End();
			}
			catch
			{
			}
		}

		/// <summary>
		/// 弹出信息,2007/02/14
		/// </summary>
		/// <param name="page">页面控件名称</param>
		/// <param name="ex">传入的提示信息描述</param>
		/// <param name="i">提示类型(详细请看BJSMsg(string ex,int i)的i定义说明)</param>
		public static void BJSMsg(System.Web.UI.Page page,string ex,int i)
		{
            if (ex.Trim() != "")
            {
                ex = ex.Replace("\n", "\\r\\n");
                ex = ex.Replace("\"", "'");

                if (ex.IndexOf("共享内存提供程序") != -1 && ex.IndexOf("管道的另一端上无任何进程") != -1)
                {
                    ex = "您是恢复数据库后首次登录系统！\\r\\n\\r\\n若出现问题请单击 IE 工具栏上的[刷新]按钮 或 菜单[查看]-[刷新]刷新本页面";
                }
            }

			HttpContext current = System.Web.HttpContext.Current;
			string jsString = string.Empty;
			switch (i)
			{
				case 2:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");history.back(1);</script>";
					break;
				case 3:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");</script>";
					break;
				case 4:
					jsString = "<script>" + ex + "</script>";
					break;
				case 5:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");window.opener='x';window.close();</script>";
					break;
				case 6:
					jsString = "<script>alert(\"" + BEscapeScriptTags(ex) + "\");window.location = window.location;</script>";
					break;
				// Only the default mode writes to the response directly and ends it. The other
				// modes hand their script to the page through the registration below.
				default:
					jsString = "页面地址：" + System.Web.HttpUtility.HtmlEncode(current.Request.Url.AbsolutePath.ToString()) + "<br>" + System.Web.HttpUtility.HtmlEncode(ex) + "<br>请复制以上错误信息发到网站管理员邮箱：webmaster@example.com,标题注明：“协同资产管理系统”，谢谢！";
					current.Response.Write(jsString);
					current.Response.End();
					break;
			}
			// The script is registered under the key msg, so only the first message registered on
			// a page in a request is emitted, and it appears when the page renders rather than
			// immediately.
			page.RegisterClientScriptBlock("msg",jsString);
		}

		/// <summary>
		/// ShowTipInfo处理返回的ShowTipInfo参数
		/// 如：BShowTipMsg("数据有误！",0);
		/// </summary>
		/// <param name="strMsg">提示信息</param>
		/// <param name="ActionFlag">0：展示后消失 1：一直展示在最顶部</param>
		public static string BShowTipMsg(string strMsg,int ActionFlag)
		{
			// Builds a script but does not emit it; the caller must write the returned text into
			// the page. The script calls the client function ShowTipInfo with the escaped message
			// and the flag, both passed as strings.
			string sMsg = "";
			sMsg = "<script language='javascript'>\n";
			// If the document has already finished loading, the tip is shown at once; otherwise a
			// readystatechange handler waits for the complete state. Assigning onreadystatechange
			// replaces any handler set there before.
			sMsg = sMsg+"if (document.readyState=='complete')\n";
			sMsg = sMsg+"\t{\n";
			sMsg = sMsg + "\t\tShowTipInfo('" + BEscapeScriptString(strMsg) + "','" + ActionFlag.ToString() + "');\n";
			sMsg = sMsg+"\t}\n";
			sMsg = sMsg+"\telse\n";
			sMsg = sMsg+"\t{\n";
			sMsg = sMsg+"\t\tdocument.onreadystatechange = function()\n";
			sMsg = sMsg+"\t\t{\n";
			sMsg = sMsg+"\t\t\tif (document.readyState == 'complete')\n";
			sMsg = sMsg+"\t\t\t{\n";
			// This call uses double quotes and the first uses single quotes; both work because
			// BEscapeScriptString escapes both quote characters.
			sMsg = sMsg + "\t\t\t\tShowTipInfo(\"" + BEscapeScriptString(strMsg) + "\",\"" + ActionFlag.ToString() + "\");\n";
			sMsg = sMsg+"\t\t\t}\n";
			sMsg = sMsg+"\t\t}\n";
			sMsg = sMsg+"\t}\n";
			sMsg = sMsg+"</script>\n";

			return sMsg;
		}
		#endregion

		#region 数据转换处理
		#region 数字相关
		/// <summary>
		/// 金额小数四舍五入函数
		/// </summary>
		/// <param name="_Value">传入值</param>
		/// <param name="_Point">小数点后保留位数</param>
		/// <returns></returns>
		public static float BRound(float _Value, int _Point)
		{
			float f;

			string strFormat = "";

			// Builds a custom format with _Point zeros after the point, so 2 gives 0.00, while 0
			// or a negative value gives 0 and rounds to a whole number.
			for (int i=1; i<= _Point; i++)
			{
				strFormat = strFormat + "0";
			}

			if (strFormat == "")
			{
				strFormat = "0";

			}
			else
			{
				strFormat = "0." + strFormat;
			}

			// Formatting rounds the value and parsing turns the text back into a number, both in
			// the current culture. Example: 3.14159 with 2 formats as 3.14 and returns 3.14.
			f =  float.Parse(_Value.ToString(strFormat));

			return f;
		}

		/// <summary>
		/// 金额小数四舍五入函数
		/// </summary>
		/// <param name="_Value">传入值</param>
		/// <param name="_Point">小数点后保留位数</param>
		/// <returns></returns>
		public static double BRound(double _Value, int _Point)
		{
			double f;

			string strFormat = "";

			for (int i=1; i<= _Point; i++)
			{
				strFormat = strFormat + "0";
			}

			if (strFormat == "")
			{
				strFormat = "0";
			}
			else
			{
				strFormat = "0." +  strFormat;
			}

			// The same format-and-parse round trip as the float overload, applied to a double.
			f =  double.Parse(_Value.ToString(strFormat));

			return f;
		}

		/// <summary>
		/// Decimal version of the format-and-parse rounding; for example, 12.3456 with 2 formats as
		/// 12.35 and is parsed back.
		/// </summary>
		public static decimal BRound(decimal _Value, int _Point)
		{
			decimal f;

			string strFormat = "";

			for (int i=1; i<= _Point; i++)
			{
				strFormat = strFormat + "0";
			}

			if (strFormat == "")
			{
				strFormat = "0";
			}
			else
			{
				strFormat = "0." + strFormat;
			}

			f =  decimal.Parse(_Value.ToString(strFormat));

			return f;
		}
		#endregion

		#region 字符串相关
		/// <summary>
		/// 清除Html标记
		/// </summary>
		/// <param name="_fullStr">包含Html的源码</param>
		/// <returns>已经去除后的文字</returns>
		public static string BClearHtml(string _fullStr)
		{
			// 将所有Html标记替换成空字符串
			return Regex.Replace(_fullStr, @"<[\s\S]*?>", "", RegexOptions.IgnoreCase);
		}
		/// <summary>
		/// 返回传入字符串指定长度的字符串，不补齐到相应的长度
		/// </summary>
		/// <param name="_fullStr">待转换的字符串</param>
		/// <param name="_iLength">要求长度值</param>
		/// <param name="_iType">0:不加"...";1:加上"..."</param>
		/// <returns>处理后的字符串</returns>
		public static string BToShortString(string _fullStr,int _iLength,int _iType)
		{
			string sResult = _fullStr;
			int iCurLength = 0;
			int i;
			bool bLengthOver = false;

			// Characters above code 128 count as width 2 and all others as width 1. The limit is
			// tested before each character is added, so the kept text can exceed _iLength.
			// Example: abcdef with limit 3 reaches width 4 before the test trips at index 4,
			// keeping abcd; 中文字 with limit 3 keeps 中文 at width 4.
			for (i=0;i<sResult.Length;i++)
			{
				if (iCurLength > _iLength)
				{
					bLengthOver = true;
					break;
				}

				//汉字长度占2个字节
				if (sResult[i] > 128) 
				{
					iCurLength = iCurLength +2;
				}
				else
				{
					iCurLength++;
				}
			}

			try
			{
				// When the loop ends without tripping, i equals the length and the whole string is
				// kept. With _iType 1 the ellipsis is added only when text was cut.
				sResult = sResult.Substring(0,i);

				if (bLengthOver & _iType == 1)
				{
					sResult = sResult + "...";
				}
			}
			catch
			{
				// Any exception inside this block replaces the result with a fixed failure
				// message.
				sResult = "字符串转换失败！";
			}
			
			return sResult;
		}
		/// <summary>
		/// 返回传入字符串指定长度的字符串，强制补齐
		/// </summary>
		/// <param name="_fullStr">待转换的字符串</param>
		/// <param name="_iLength">要求长度值</param>
		/// <param name="_bReinforce">true:强制补空格,false:不补空格</param>
		/// <returns>处理后的字符串</returns>
		public static string BToShortString(string _fullStr,int _iLength,bool _bReinforce)
		{
			string sResult = _fullStr;
			int iCurLength = 0;
			int iCheckLen=0;
			int i;
			bool bLengthOver = false;

			// Each character's width is checked before it is added, so the kept prefix never
			// exceeds _iLength. Example: limit 3 with 中文字 keeps only 中 (width 2), because adding 文
			// would make 4.
			for (i=0;i<sResult.Length;i++)
			{
				if (sResult[i] > 128)
				{
					//汉字长度占2个字节
					iCheckLen = 2;
				}
				else
				{
					iCheckLen = 1;
				}

				// This stops as soon as the width is already full; for example, abcd with limit 3
				// stops at index 3.
				if (iCurLength >= _iLength)
				{
					bLengthOver = true;
					break;
				}

				if (iCurLength+iCheckLen > _iLength)
				{
					bLengthOver = true;
					break;
				}
				iCurLength = iCurLength + iCheckLen;
			}

			try
			{
				if (bLengthOver)
				{
					sResult = sResult.Substring(0,i);
				}

				// The kept text is measured again to learn how many spaces are missing. In the 中
				// example the width is 2, so padding adds one space to reach 3.
				iCurLength = 0;
				for (i=0;i<sResult.Length;i++)
				{
					if (sResult[i] > 128)
					{
						//汉字长度占2个字节
						iCurLength = iCurLength +2;
					}
					else
					{
						iCurLength++;
					}
				}

				if (_bReinforce)
				{
					// No spaces are added when the text already fills or exceeds the limit,
					// because the loop bound is then zero or negative.
					for (int j=0;j<_iLength-iCurLength;j++)
					{
						sResult = sResult + " ";
					}
				}
			}
			catch
			{
				sResult = "字符串转换失败！";
			}
			
			return sResult;
		}
		/// <summary>
		/// 返回传入字符串指定长度的字符串，强制补齐
		/// </summary>
		/// <param name="_fullStr">待转换的字符串</param>
		/// <param name="_iLength">要求长度值</param>
		/// <param name="_bReinforce">true:强制补空格,false:不补空格</param>
		/// <param name="_LorR">"L":补到左边;"R":补到右边</param>
		/// <returns>处理后的字符串</returns>
		public static string BToShortString(string _fullStr,int _iLength,bool _bReinforce,string _LorR)
		{
			// The cut works exactly as in the three-argument overload; only the side chosen for
			// padding differs.
			string sResult = _fullStr;
			int iCurLength = 0;
			int iCheckLen=0;
			int i;
			bool bLengthOver = false;

			for (i=0;i<sResult.Length;i++)
			{
				if (sResult[i] > 128)
				{
					//汉字长度占2个字节
					iCheckLen = 2;
				}
				else
				{
					iCheckLen = 1;
				}

				if (iCurLength >= _iLength)
				{
					bLengthOver = true;
					break;
				}

				if (iCurLength+iCheckLen > _iLength)
				{
					bLengthOver = true;
					break;
				}
				iCurLength = iCurLength + iCheckLen;
			}

			try
			{
				if (bLengthOver)
				{
					sResult = sResult.Substring(0,i);
				}

				iCurLength = 0;
				for (i=0;i<sResult.Length;i++)
				{
					if (sResult[i] > 128)
					{
						//汉字长度占2个字节
						iCurLength = iCurLength +2;
					}
					else
					{
						iCurLength++;
					}
				}

				if (_bReinforce)
				{
					// R or r pads after the text. Any other value, including null, pads before it,
					// which right-aligns the text.
					if (_LorR == "R" || _LorR == "r")
					{
						for (int j=0;j<_iLength-iCurLength;j++)
						{
							sResult = sResult + " ";
						}
					}
					else
					{
						for (int j=0;j<_iLength-iCurLength;j++)
						{
							sResult = " " + sResult;
						}
					}
				}
			}
			catch
			{
				sResult = "字符串转换失败！";
			}
			
			return sResult;
		}
		/// <summary>
		/// 返回字符串长度，系统自动识别处理汉字长度
		/// </summary>
		/// <param name="_fullStr">要识别的字符串</param>
		/// <returns></returns>
		public static int BGetStringLen(string _fullStr)
		{
			// Counts bytes in the system default ANSI code page, so the result depends on the
			// server's code page. Under a double-byte code page a Chinese character counts as 2.
			System.Text.Encoding encoding = System.Text.Encoding.Default;
			byte[] byteArray = encoding.GetBytes(_fullStr);
			return byteArray.Length;
		}
		/// <summary>
		/// 处理数值类型数据的小数点后的位数，舍弃后面的数
		/// </summary>
		/// <param name="myNum">待处理的字符串</param>
		/// <param name="iLength">指定小数点后的位数</param>
		/// <returns></returns>
		public static string BFormatDecimal(string myNum,int iLength)
		{
			// Truncates by cutting the text rather than rounding. Example: 12.3456 with 2 gives
			// 12.34, and with 0 gives 12. with the point kept. Text without a point, or with no
			// more than iLength decimals, is returned unchanged.
			string tempString = myNum;
			string resultString = tempString;
			int ipos = tempString.IndexOf(".");

			if (ipos == -1)
			{
				return resultString;
			}

			int jpos = tempString.Substring(ipos+1).Length;

			if (jpos <= iLength)
			{
				return resultString;
			}

			resultString = tempString.Substring(0,ipos+1+iLength);

			return resultString;
		}
		/// <summary>
		/// 对二进制字符串进行 逻辑 运算 左对齐
		/// </summary>
		/// <param name="_str1">原始字符串</param>
		/// <param name="_str2">比较字符串</param>
		/// <param name="_OptType">"|" or "&"</param>
		/// <returns></returns>
		public static string BStrLogicOperation(string _str1,string _str2,string _OptType)
		{
			// The strings are swapped so that _str1 is the longer one. Positions are compared from
			// the left over the shorter length, and the rest of the longer string is appended
			// unchanged. Example: 1010 | 11 compares 10 with 11 to give 11 and appends 10, giving
			// 1110.
			string strTmp = "";
			string strResult = "";

			//最长的字符串
			if (_str1.Length < _str2.Length)
			{
				strTmp = _str1;
				_str1 = _str2;
				_str2 = strTmp;
			}

			for (int i = 0; i < _str2.Length; i++)
			{
				// For |, only two 0s give 0; for &, only two 1s give 1, so other characters never
				// count as set for &. Any other operator produces no compared part and returns
				// only the tail.
				if (_OptType == "|")
				{
					if (_str1[i] == '0' && _str2[i] == '0')
					{
						strResult = strResult + "0";
					}
					else
					{
						strResult = strResult + "1";
					}
				}
				if (_OptType == "&")
				{
					if (_str1[i] == '1' && _str2[i] == '1')
					{
						strResult = strResult + "1";
					}
					else
					{
						strResult = strResult + "0";
					}
				}
			}

			if (_str1.Length != _str2.Length)
			{
				strResult = strResult + _str1.Remove(0,_str2.Length);
			}

			return strResult;
		}
		/// <summary>
		/// 文本转换成label格式
		/// </summary>
		/// <param name="_strText">原始字符</param>
		/// <param name="_iRule">1.替换换行 and 空格</param>
		/// <returns></returns>
		public static string BTextToLabel(string _strText,int _iRule)
		{
			string strTmp = "";
			string strTarget = "";
			string strResult = _strText;

			// Rule 1 turns each LF into <BR> and each pair of spaces into two &nbsp;, leaving CR
			// characters and single spaces alone, so three spaces become two &nbsp; and one space.
			// Any other rule returns the text unchanged, and nothing is HTML-encoded.
			if (_iRule == 1)
			{
				strTmp = string.Concat("" + '\n');
				strTarget = "<BR>";
				strResult = strResult.Replace(strTmp,strTarget);
				strTmp = "  ";
				strTarget = "&nbsp;&nbsp;";
				strResult = strResult.Replace(strTmp,strTarget);
			}

			return strResult;
		}
		#endregion

		#region 文件相关
		/// <summary>
		/// 浏览器弹出下载窗口
		/// 如果下载失败可能原因是：http://support.microsoft.com/default.aspx?scid=kb;en-us;812406
		/// 
		/// </summary>
		/// <param name="fileName">下载文件路径</param>
		/// <param name="page">页面</param>
		/// <param name="IsDelete">下载后是否删除原文件</param>
		/// <returns></returns>
		public string BDownloadFile(string fileName, System.Web.UI.Page page,bool IsDelete)   
		{   
			// Returns an empty string on success and an error message otherwise. This is an
			// instance method, so callers need a BFunction instance even though only the passed
			// page is used.
			string strError="";
			System.IO.FileInfo file = new System.IO.FileInfo(fileName);
			if(!file.Exists)   
			{   
				strError = "文件不存在";   
			}
			try
			{   
				// FileMode.Open fails when the file is missing, which sends control to the catch
				// block below.
				System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);   
 
				// With buffering off, each chunk goes out as it is written instead of the whole
				// file being held in memory. Content-Length lets the browser show progress, and
				// the file name is URL-encoded for the Content-Disposition header.
				page.Response.Buffer=false; 
				page.Response.AddHeader("Connection", "Keep-Alive"); 
				page.Response.ContentType = "application/octet-stream"; 
				page.Response.ContentEncoding = System.Text.Encoding.Default; 
				page.Response.Charset="GB2312";  
				page.Response.AddHeader("Content-Disposition","attachment;filename="+System.Web.HttpUtility.UrlEncode(System.IO.Path.GetFileName(fileName)));   
				page.Response.AddHeader("Content-Length",stream.Length.ToString());   
  
				// The file is copied in 1024-byte chunks. A short final read is copied into an
				// array of exactly that length, so no leftover buffer bytes are sent. Example: a
				// 2500-byte file goes out as 1024, 1024 and 452 bytes.
				while(true)
				{
					byte[] buffer=new byte[1024];  
  
					int length=stream.Read(buffer, 0, 1024);  
  
					if(length==0)   
						break;
  
					if (length==1024)
					{
						page.Response.BinaryWrite(buffer);
					}
					else
					{
						byte[] newBuff = new byte[length];
						for (int i=0;i<length;i++)
						{
							newBuff[i] = buffer[i];
						}

						page.Response.BinaryWrite(newBuff);
					}
				}   
 
				// The stream is closed before any deletion, because an open handle would make the
				// delete fail.
				stream.Close(); 

				if(IsDelete)   
				{   
					file.Delete();   
				}   
				// Ending the response keeps page markup from following the file bytes.
				page.Response.End();   
			}   
			catch(Exception ex)   
			{   
				// Whether the message contains the in-use phrase is tested by comparing its length
				// before and after removing that phrase; if it does, a shorter message is
				// returned.
				if(ex.Message.Length!=ex.Message.Replace("正由另一进程使用","").Length)   
				{   
					strError = "文件被其他程序使用";   
				}   
				else   
				{   
					strError = ex.Message;   
				}   
			}   

			return strError;
		}
		/// <summary>
		/// The same chunked download as the overload above, without the option to delete the file
		/// afterwards.
		/// </summary>
		public string BDownloadFile(string fileName, System.Web.UI.Page page)   
		{   
			string strError="";
			System.IO.FileInfo file = new System.IO.FileInfo(fileName);
			if(!file.Exists)   
			{   
				strError = "文件不存在";   
			}
			try
			{   
				System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open);   
 
				page.Response.Buffer=false; 
				page.Response.AddHeader("Connection", "Keep-Alive"); 
				page.Response.ContentType = "application/octet-stream"; 
				page.Response.ContentEncoding = System.Text.Encoding.Default; 
				page.Response.Charset="GB2312";  
				page.Response.AddHeader("Content-Disposition","attachment;filename="+System.Web.HttpUtility.UrlEncode(System.IO.Path.GetFileName(fileName)));   
				page.Response.AddHeader("Content-Length",stream.Length.ToString());   
  
				while(true)
				{
					byte[] buffer=new byte[1024];  
  
					int length=stream.Read(buffer, 0, 1024);  
  
					if(length==0)   
						break;
  
					if (length==1024)
					{
						page.Response.BinaryWrite(buffer);
					}
					else
					{
						byte[] newBuff = new byte[length];
						for (int i=0;i<length;i++)
						{
							newBuff[i] = buffer[i];
						}

						page.Response.BinaryWrite(newBuff);
					}
				}   
 
				stream.Close(); 
				page.Response.End();   
			}   
			catch(Exception ex)   
			{   
				if(ex.Message.Length!=ex.Message.Replace("正由另一进程使用","").Length)   
				{   
					strError = "文件被其他程序使用";   
				}   
				else   
				{   
					strError = ex.Message;   
				}   
			}

			return strError;
		}
		#endregion

		#region 日期相关
		/// <summary>
		/// 计算两个时间的天数、小时数、分钟数、秒数
		/// _iType:1-Days天数;2-Hours小时数;3-minutes分钟数;4-秒数
		/// </summary>
		/// <param name="_StartDateTime"></param>
		/// <param name="_EndDateTime"></param>
		/// <param name="_iType"></param>
		/// <returns></returns>
		public static int BGetDateTimeInterval(System.DateTime _StartDateTime, System.DateTime _EndDateTime, int _iType)
		{
			// Any type outside 1 to 4 returns -1. Days and the integer casts truncate toward zero,
			// so 1 day 23 hours gives 1 for type 1 and 47 for type 2. The span is end minus start,
			// so an earlier end gives negative values.
			int iResult = -1;

			System.TimeSpan ResultTime = _EndDateTime.Subtract(_StartDateTime);

			if(_iType == 1)
			{
				iResult = ResultTime.Days;
			}
			else if(_iType == 2)
			{
				iResult = (int)ResultTime.TotalHours;
			}
			else if(_iType == 3)
			{
				iResult = (int)ResultTime.TotalMinutes;
			}
			else if(_iType == 4)
			{
				iResult = (int)ResultTime.TotalSeconds;
			}
	
			return iResult;
		}

		/// <summary>
		/// 获取当天的时间是周几
		/// </summary>
		/// <param name="__Date"></param>
		/// <returns></returns>
		public static string BGetWeekDayName(System.DateTime __Date)
		{
			// Each weekday is tested separately and exactly one test matches for any date, so the
			// empty initial value is never returned.
			string strResult = "";

			if (__Date.DayOfWeek == System.DayOfWeek.Monday)
			{
				strResult = "星期一";
			}

			if (__Date.DayOfWeek == System.DayOfWeek.Tuesday)
			{
				strResult = "星期二";
			}

			if (__Date.DayOfWeek == System.DayOfWeek.Wednesday)
			{
				strResult = "星期三";
			}

			if (__Date.DayOfWeek == System.DayOfWeek.Thursday)
			{
				strResult = "星期四";
			}

			if (__Date.DayOfWeek == System.DayOfWeek.Friday)
			{
				strResult = "星期五";
			}

			if (__Date.DayOfWeek == System.DayOfWeek.Saturday)
			{
				strResult = "星期六";
			}

			if (__Date.DayOfWeek == System.DayOfWeek.Sunday)
			{
				strResult = "星期日";
			}

			return strResult;
		}

		/// <summary>
		/// 处理传入的日期
		/// 如果_iType=1，则返回值如1990-1-1；
		/// 如果_iType=2，则返回值如1999年9月9日；
		/// 如果_iType=3，则返回值如23:08；
		/// 如果_iType=4，则返回值如09-09；
		/// 如果_iType=5，则返回值如20061105；
		/// 如果_iType=6，则返回值如2010-01-01；
		/// </summary>
		/// <param name="_sDate"></param>
		/// <param name="_iType"></param>
		/// <returns></returns>
		public static string BFormatDateTime(string _sDate,int _iType)
		{
			// Parsing uses the current culture. Unparseable input returns an empty string, as does
			// any _iType outside 1 to 6.
			string sTarget = "";

			System.DateTime dtTemp;
			try
			{
				dtTemp = System.DateTime.Parse(_sDate);
			}
			catch
			{
				return sTarget;
			}

			if (_iType == 1)
			{
				// 1900-01-01, the placeholder BCDateTime returns for empty input, is shown as
				// empty. Other dates use the culture's short date pattern, so the output form
				// follows that culture.
				if ("1900-1-1" == dtTemp.Year.ToString()+"-"+dtTemp.Month.ToString()+"-"+dtTemp.Day.ToString())
				{
					sTarget = "";
				}
				else
				{
					sTarget = dtTemp.ToShortDateString();
				}
			}

			if (_iType == 2)
			{
				sTarget = dtTemp.Year.ToString()+"年"+dtTemp.Month.ToString()+"月"+dtTemp.Day.ToString()+"日";
			}

			// Types 3 to 6 pad hour, minute, month and day to two digits by hand. Example:
			// 2006-11-05 09:07 gives 09:07 for type 3, 11-05 for 4, 20061105 for 5 and 2006-11-05
			// for 6, while type 2 gives 2006年11月5日 without padding.
			if (_iType == 3)
			{
				if (dtTemp.Hour < 10)
				{
					sTarget = "0" + dtTemp.Hour.ToString();
				}
				else
				{
					sTarget = dtTemp.Hour.ToString();
				}

				if (dtTemp.Minute < 10)
				{
					sTarget = sTarget + ":0" + dtTemp.Minute.ToString();
				}
				else
				{
					sTarget = sTarget + ":" + dtTemp.Minute.ToString();
				}
				
			}

			if (_iType == 4)
			{
				if (dtTemp.Month < 10)
				{
					sTarget = "0" + dtTemp.Month.ToString();
				}
				else
				{
					sTarget = dtTemp.Month.ToString();
				}

				if (dtTemp.Day < 10)
				{
					sTarget = sTarget + "-0" + dtTemp.Day.ToString();
				}
				else
				{
					sTarget = sTarget + "-" + dtTemp.Day.ToString();
				}
			}

			if (_iType == 5)
			{
				sTarget = dtTemp.Year.ToString();

				if (dtTemp.Month < 10)
				{
					sTarget = sTarget + "0" + dtTemp.Month.ToString();
				}
				else
				{
					sTarget = sTarget + dtTemp.Month.ToString();
				}

				
				if (dtTemp.Day < 10)
				{
					sTarget = sTarget + "0" + dtTemp.Day.ToString();
				}
				else
				{
					sTarget = sTarget + dtTemp.Day.ToString();
				}
			}


			if (_iType == 6)
			{
				sTarget = dtTemp.Year.ToString();

				if (dtTemp.Month < 10)
				{
					sTarget = sTarget + "-0" + dtTemp.Month.ToString();
				}
				else
				{
					sTarget = sTarget + "-" + dtTemp.Month.ToString();
				}

				if (dtTemp.Day < 10)
				{
					sTarget = sTarget + "-0" + dtTemp.Day.ToString();
				}
				else
				{
					sTarget = sTarget + "-" + dtTemp.Day.ToString();
				}
			}
			return sTarget;
		}
		#endregion

		#region 类型转换
		/// <summary>
		/// 隐式转换int
		/// </summary>
		/// <param name="_value"></param>
		/// <returns></returns>
		public static int BCInt(string _value)
		{
			// Blank input yields 0, and a null value throws at Trim. A failed parse calls BJSMsg
			// mode 2, which writes an alert-and-back script and ends the response; if control
			// still returns, the result is 0.
			int iResult = 0;
			if (_value.Trim() != "")
			{
				try
				{
					iResult = int.Parse(_value);
				}
				catch(Exception ex)
				{
					BJSMsg(ex.Message,2);
				}
			}
			return iResult;
		}

		/// <summary>
		/// 隐式转换int
		/// </summary>
		/// <param name="_value"></param>
		/// <param name="_Return"></param>
		/// <returns></returns>
		public static int BCInt(string _value,int _Return)
		{
			// Works like BCInt, except that _Return is the result for blank or unparseable input.
			if (_value.Trim() != "")
			{
				try
				{
					_Return = int.Parse(_value);
				}
				catch(Exception ex)
				{
					BJSMsg(ex.Message,2);
				}
			}
			return _Return;
		}

		/// <summary>
		/// 隐式转换DateTime
		/// </summary>
		/// <param name="_value"></param>
		/// <returns></returns>
		public static DateTime BCDateTime(string _value)
		{
			DateTime dtResult = new DateTime(1900,1,1);
			// Only the exact empty string takes the 1900-01-01 default; whitespace goes to Parse,
			// fails, and triggers the mode 2 message.
			if (_value != "")
			{
				try
				{
					dtResult = DateTime.Parse(_value);
				}
				catch(Exception ex)
				{
					BJSMsg(ex.Message,2);
				}
			}
			return dtResult;
		}

		/// <summary>
		/// 隐式转换DateTime
		/// </summary>
		/// <param name="_value"></param>
		/// <param name="_Return"></param>
		/// <returns></returns>
		public static DateTime BCDateTime(string _value,string _Return)
		{
			// The fallback text is parsed first and outside the try, so an unparseable fallback
			// throws whatever _value holds.
			DateTime dtResult = DateTime.Parse(_Return);
			if (_value != "")
			{
				try
				{
					dtResult = DateTime.Parse(_value);
				}
				catch(Exception ex)
				{
					BJSMsg(ex.Message,2);
				}
			}
			return dtResult;
		}

		/// <summary>
		/// 隐式转换string
		/// </summary>
		/// <param name="_value"></param>
		/// <returns></returns>
		public static string BCString(string _value)
		{
			string strResult = _value;

			// Whitespace-only input becomes empty, and anything else is returned untrimmed. A null
			// value throws at Trim.
			if (_value.Trim() == "")
			{
				strResult = "";
			}

			return strResult;
		}


		/// <summary>
		/// 隐式转换成百分比的数据
		/// </summary>
		/// <param name="_value">0.35</param>
		/// <returns>sResult = "35.00%"</returns>
		public static string BCParcent(string _value)
		{
			string sResult = "";

			// decimal.Round rounds midpoints to even and adds no trailing zeros, so the decimals
			// follow the input. Examples: 0.35 gives 35.00%, 0.5 gives 50.0% and 0.12345 gives
			// 12.34%. Unparseable input throws without a message.
			decimal dcTemp = decimal.Parse(_value) * 100;
			sResult = decimal.Round(dcTemp,2).ToString() + "%";

			return sResult;
		}

		/// <summary>
		/// 隐式转换成百分比的数据
		/// </summary>
		/// <param name="_value">0.35</param>
		/// <param name="_Point">2</param>
		/// <returns>sResult = "35.00%"</returns>
		public static string BCParcent(string _value,int _Point)
		{
			string sResult = "";

			// _Point must lie in the range decimal.Round accepts, 0 to 28; otherwise the call
			// throws.
			decimal dcTemp = decimal.Parse(_value) * 100;
			sResult = decimal.Round(dcTemp,_Point).ToString() + "%";

			return sResult;
		}

		/// <summary>
		/// 隐式转换float
		/// </summary>
		/// <param name="_value"></param>
		/// <returns></returns>
		public static float BCFloat(string _value)
		{
			float sResult = 0;

			// Empty input gives 0. Unparseable input triggers the mode 2 message and leaves the
			// result at 0.
			if (_value != "")
			{
				try
				{
					sResult = float.Parse(_value);
				}
				catch
				{
					BJSMsg("传入参数无法转换成float",2);
				}
			}
			else
			{
				sResult = 0;
			}

			return sResult;
		}

		/// <summary>
		/// 隐式转换decimal为可以控制小数点位数的string
		/// </summary>
		/// <param name="_value">需要解析的值</param>
		/// <param name="_PointLength">保留的小数点位数</param>
		/// <returns>string</returns>
		public static string BCFloat(string _value,int _PointLength)
		{
			string sResult = "";
			decimal dcValue = decimal.Parse("0");

			// Non-empty input is rounded to _PointLength decimals with midpoint-to-even rounding,
			// so 2.345 with 2 gives 2.34. After a failed parse, the default 0 is rounded instead.
			// Empty input gives an empty string, not 0.
			if (_value != "")
			{
				try
				{
					dcValue = decimal.Parse(_value);
				}
				catch
				{
					BJSMsg("传入参数["+_value+"]无法转换成有效的数字格式",2);
				}
				sResult = decimal.Round(dcValue,_PointLength).ToString();
			}
			else
			{
				sResult = "";
			}

			return sResult;
		}

		/// <summary>
		/// 隐式转换decimal
		/// </summary>
		/// <param name="_value"></param>
		/// <returns></returns>
		public static decimal BCDecimal(string _value)
		{
			decimal sResult = decimal.Parse("0");

			// Empty input gives 0; unparseable input triggers the mode 2 message and leaves 0.
			if (_value != "")
			{
				try
				{
					sResult = decimal.Parse(_value);
				}
				catch
				{
					BJSMsg("传入参数["+_value+"]无法转换成decimal",2);
				}
			}
			else
			{
				sResult = decimal.Parse("0");
			}

			return sResult;
		}

		/// <summary>
		/// 格式化传入参数为指定有效位数的ＣＳＳ显示格式
		/// </summary>
		/// <param name="_value">待处理的数</param>
		/// <param name="_PointLength">指定有效位数</param>
		/// <returns></returns>
		public static string BFormatFloat(string _value,int _PointLength)
		{
			string sResult = "";
			decimal dcValue = decimal.Parse("0");
			// Same as BCFloat with a decimal count: the rounded text, or an empty string for empty
			// input.
			if (_value != "")
			{
				try
				{
					dcValue = decimal.Parse(_value);
				}
				catch
				{
					BJSMsg("传入参数["+_value+"]无法转换成有效的数字格式",2);
				}
				sResult = decimal.Round(dcValue,_PointLength).ToString();
			}
			else
			{
				sResult = "";
			}

			return sResult;
		}

		#region 自定义类型的上下文转换
		/// <summary>
		/// 获取选中的行列表
		/// </summary>
		/// <param name="_GridView"></param>
		/// <param name="_CheckBoxName"></param>
		/// <param name="_CBCellIndex">复选框所在行列</param>
		/// <param name="_ValCellIndex">获取文本值所在列,为-1则返回keyval</param>
		/// <returns>返回选中行的id,逗号分隔</returns>
		public static string BGetGVSelectedItem(System.Web.UI.WebControls.GridView _GridView,string _CheckBoxName,int _CBCellIndex,int _ValCellIndex)
		{
			string sResult = "";
			int i;
			System.Web.UI.WebControls.CheckBox cbTemp;

			// Every row must contain a CheckBox named _CheckBoxName in cell _CBCellIndex, or
			// reading Checked fails with an exception. Checked rows add their data key when the
			// index is -1, which needs DataKeyNames on the grid; otherwise they add the cell text.
			// Example: keys 5 and 9 checked in rows 0 and 2 give 5,9.
			for (i=0;i<_GridView.Rows.Count;i++)
			{
				cbTemp = (System.Web.UI.WebControls.CheckBox)(_GridView.Rows[i].Cells[_CBCellIndex].FindControl(_CheckBoxName));

				if (cbTemp.Checked == true)
				{
					if (_ValCellIndex == -1)
					{
						sResult = sResult + _GridView.DataKeys[i].Value.ToString() +",";
					}
					else
					{
						sResult = sResult + _GridView.Rows[i].Cells[_ValCellIndex].Text +",";
					}
				}
			}

			// Drops the trailing comma; with no checked rows the result is empty.
			if (sResult != "")
			{
				sResult = sResult.Remove(sResult.Length-1);
			}

			return sResult;
		}

		/// <summary>
		/// Appends each ID from the add list that is missing from the old comma-separated list,
		/// keeping the old IDs first. Example: old 1,2 and add 2,3 give 1,2,3. Empty entries are
		/// skipped, and repeats inside the add list are not collapsed, so adding 3,3 appends 3
		/// twice.
		/// </summary>
		public static string BAddFIDList(string _FOldIDList,string _FAddIDList)
		{
			string sResult = "";
			string sTempAddList = "";
			int i;

			sTempAddList = _FAddIDList;

			string[] sTempAddListArray = sTempAddList.Split(',');

			if (_FOldIDList != "")
			{
				sResult = _FOldIDList +",";
			}
			// Wrapping the old list in commas matches whole items only, so 12 is not found inside
			// 112. An ID counts as present when removing its wrapped form shortens the string.
			_FOldIDList = "," + _FOldIDList + ",";

			for(i=0;i<sTempAddListArray.Length;i++)
			{
				if(sTempAddListArray[i] != "")
				{
					string sRemaining = _FOldIDList.Replace(","+sTempAddListArray[i]+",","");

					if (_FOldIDList.Length == sRemaining.Length)
					{
						sResult = sResult + sTempAddListArray[i] +",";
					}
				}
			}

			if (sResult != "")
			{
				sResult = sResult.Remove(sResult.Length-1,1);
			}

			return sResult;
		}

		/// <summary>
		/// Removes each listed ID by replacing ,id, with a single comma in the comma-wrapped old
		/// list. Example: 1,2,3 minus 2 becomes ,1,3, and then 1,3.
		/// </summary>
		public static string BDelFIDLsit(string _FOldIDList,string _FAddIDList)
		{
			string sResult = "";
			string sTempAddList = "";
			int i;

			sTempAddList = _FAddIDList;
			string[] sTempAddListArray = sTempAddList.Split(',');

			sResult = "," + _FOldIDList + ",";

			for(i=0;i<sTempAddListArray.Length;i++)
			{
				if(sTempAddListArray[i] != "")
				{
					sResult = sResult.Replace("," + sTempAddListArray[i] + ",",",");
				}
			}

			// The wrapping commas are stripped here. Removing the only ID 1 leaves a lone comma,
			// whose length below two gives an empty string.
			if (sResult.Length >= 2)
			{
				sResult = sResult.Remove(0,1);
				sResult = sResult.Remove(sResult.Length-1,1);
			}
			else
			{
				sResult = "";
			}

			return sResult;
		}

		/// <summary>
		/// 封装带有Checked属性的值
		/// </summary>
		/// <param name="_VObj"></param>
		/// <returns></returns>
		public static string BGetChecked(object _VObj)
		{
			// Returns 1 or 0 for the Checked state of a CheckBox or RadioButton. The type is
			// matched by exact type name, so subclasses and any other object fall through to the
			// default 1, and a null argument throws at GetType.
			string sResult = "1";

			if (_VObj.GetType().ToString() == "System.Web.UI.WebControls.CheckBox")
			{
				System.Web.UI.WebControls.CheckBox cbTemp = new System.Web.UI.WebControls.CheckBox();
				cbTemp = (System.Web.UI.WebControls.CheckBox)_VObj;
				if (cbTemp.Checked)
				{
					sResult = "1";
				}
				else
				{
					sResult = "0";
				}
			}
			else if (_VObj.GetType().ToString() == "System.Web.UI.WebControls.RadioButton")
			{
				System.Web.UI.WebControls.RadioButton rbTemp = new System.Web.UI.WebControls.RadioButton();
				rbTemp = (System.Web.UI.WebControls.RadioButton)_VObj;
				if (rbTemp.Checked)
				{
					sResult = "1";
				}
				else
				{
					sResult = "0";
				}
			}

			return sResult;
		}


		/// <summary>
		/// A CheckBox or RadioButton is checked only when the value is exactly 1, and any other
		/// value unchecks it. Objects of any other exact type are left untouched.
		/// </summary>
		public static void BSetChecked(object _VObj,string _VCheckedVal)
		{
			if (_VObj.GetType().ToString() == "System.Web.UI.WebControls.CheckBox")
			{
				System.Web.UI.WebControls.CheckBox cbTemp = new System.Web.UI.WebControls.CheckBox();
				cbTemp = (System.Web.UI.WebControls.CheckBox)_VObj;
				if (_VCheckedVal == "1")
				{
					cbTemp.Checked = true;
				}
				else
				{
					cbTemp.Checked = false;
				}
			}
			else if (_VObj.GetType().ToString() == "System.Web.UI.WebControls.RadioButton")
			{
				System.Web.UI.WebControls.RadioButton rbTemp = new System.Web.UI.WebControls.RadioButton();
				rbTemp = (System.Web.UI.WebControls.RadioButton)_VObj;
				if (_VCheckedVal == "1")
				{
					rbTemp.Checked = true;
				}
				else
				{
					rbTemp.Checked = false;
				}
			}
		}

		/// <summary>
		/// Selects by value and ignores any exception from the assignment, such as one for a value
		/// missing from the list.
		/// </summary>
		public static void BSetDropdownSelectedVal(System.Web.UI.WebControls.DropDownList _DropDownList,string _VSelectedVal)
		{
			try
			{
				_DropDownList.SelectedValue = _VSelectedVal;
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// Selects the first item whose text matches exactly; when nothing matches, the selection
		/// stays unchanged.
		/// </summary>
		public static void BSetDropdownSelectedText(System.Web.UI.WebControls.DropDownList _DropDownList,string _VSelectedText)
		{
			for(int i=0;i<_DropDownList.Items.Count;i++)
			{
				if (_DropDownList.Items[i].Text == _VSelectedText)
				{
					_DropDownList.SelectedIndex = i;
					break;
				}
			}
		}
		#endregion
		#endregion
		#endregion
	}
}
