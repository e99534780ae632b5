/*
 * Builds client-side JavaScript form validation for an ASP.NET page from a table of registered
 * fields. Callers add rows with BAddControl, each holding a field name, a control-type code, a
 * check code, an alert message, a focus flag and an extra argument, then call BMakeValidateStr to
 * emit the script. For each usable row, GetFunctionStr supplies the JavaScript helper that
 * performs that check, once per helper per instance as tracked in _FunState. MakeMainValidateStr
 * then writes a call to that helper inside a FormValidate function, which alerts and returns false
 * at the first failing field. Both builders branch on the same code pairs, so a new check must be
 * added to both.
 */
using System;

namespace Frame.Basic.Common
{
	/// <summary>
	/// BCDataValidate 的摘要说明。
	/// </summary>
	public class BCDataValidate : System.Web.UI.Page
	{
		public BCDataValidate()
		{
		}

		#region 外部方法
		/// <summary>
		/// Appends one row after the last used one, growing the table when the next index would
		/// reach capacity. Single quotes in the name and message are escaped with a backslash
		/// because both are later placed inside single-quoted JavaScript literals. The bool becomes
		/// "True" or "False", and the emitted helpers compare it with "True" to decide whether to
		/// focus the field. _strOther goes to column 5, which only check code 6 reads, as the
		/// required length.
		/// </summary>
		public virtual void BAddControl(string _ControlName,string _ControlType,string _FunctionType,string _strMsg,bool _bSetFocus,string _strOther)
		{
			// Growth example: with _intCount 799 and capacity 800, 799+1 >= 800, so capacity
			// becomes 820 and the 4800 existing cells are copied into a new 820-by-6 array. The
			// column count stays 6, so the flattened copy keeps every row in place.
			if(_intCount+1>=_intControlsMax)
			{
				_intControlsMax += 20;
				string[,] tmpControls = new string[_intControlsMax,6];
				Array.Copy(_Controls,tmpControls,_Controls.Length); 
				_Controls = new string[_intControlsMax,6];
				Array.Copy(tmpControls,_Controls,tmpControls.Length);
			}
			// The index is advanced before writing, so row 0 is never filled and stays null; the
			// null test in both builders skips it.
			_intCount ++;
			_Controls[_intCount,0]=_ControlName.Replace("'","\\'");
			_Controls[_intCount,1]=_ControlType;
			_Controls[_intCount,2]=_FunctionType;
			_Controls[_intCount,3]=_strMsg.Replace("'","\\'");
			_Controls[_intCount,4]=_bSetFocus.ToString();
			_Controls[_intCount,5]=_strOther;
		}

		/// <summary>
		/// Works like the six-argument overload, but always asks for focus on failure and leaves
		/// the extra argument empty. A length check (code 6) added through it therefore emits '' as
		/// its length.
		/// </summary>
		public virtual void BAddControl(string _ControlName,string _ControlType,string _FunctionType,string _strMsg)
		{
			if(_intCount+1>=_intControlsMax)
			{
				_intControlsMax += 20;
				string[,] tmpControls = new string[_intControlsMax,6];
				Array.Copy(_Controls,tmpControls,_Controls.Length); 
				_Controls = new string[_intControlsMax,6];
				Array.Copy(tmpControls,_Controls,tmpControls.Length);
			}
			_intCount ++;
			_Controls[_intCount,0]=_ControlName.Replace("'","\\'");
			_Controls[_intCount,1]=_ControlType;
			_Controls[_intCount,2]=_FunctionType;
			_Controls[_intCount,3]=_strMsg.Replace("'","\\'");
			_Controls[_intCount,4]="True";
			_Controls[_intCount,5]="";
		}

		/// <summary>
		/// Emits helper definitions first, then FormValidate plus _strFunctionPostfix, whose body
		/// holds one check per row in row order, followed by _strOther. Helpers are remembered per
		/// instance, so a second call on the same instance emits only helpers not yet emitted, and
		/// its block relies on those already on the page. The key is "FormValidate" plus the
		/// postfix, and ASP.NET ignores a second block registered under the same key on one page,
		/// so several validators need different postfixes.
		/// </summary>
		public virtual void BMakeValidateStr(System.Web.UI.Page _Page,string _strFunctionPostfix,string _strOther)
		{
			string strScriptStr = "\n";
			// Scans every row up to capacity, not only up to _intCount. Row 0, never-used rows
			// (null) and cleared rows (empty name) fail the test and are skipped.
			for(int i=0;i<_Controls.Length/6;i++)
			{
				// The name is tested for null before the other columns are trimmed, and the &&
				// short-circuit keeps null rows from reaching ToString.
				if(_Controls[i,0]!=null && _Controls[i,0].ToString().Trim()!="" && _Controls[i,1].ToString().Trim()!="" && _Controls[i,2].ToString().Trim()!="")
				{
					strScriptStr += GetFunctionStr(_Controls[i,1],_Controls[i,2],_Controls[i,4]);
				}
			}
			strScriptStr += "<script language='Javascript'>\n";
			strScriptStr += "\t<!-- 验证使用的总函数 -->\n";
			strScriptStr += "\tfunction FormValidate" + _strFunctionPostfix + "()\n";
			strScriptStr += "\t{\n";
			// Appends the per-row if blocks to the string built so far, so this call must sit
			// after the function header and before _strOther and the closing brace.
			strScriptStr = MakeMainValidateStr(strScriptStr);
			// Code placed here runs only when every check passed, since each failing check has
			// already returned false.
			strScriptStr += _strOther + "\n";
			strScriptStr += "\t}\n";
			strScriptStr += "</Script>\n";
			_Page.RegisterClientScriptBlock("FormValidate" + _strFunctionPostfix,strScriptStr );

		}

		/// <summary>
		/// Blanks every cell up to capacity, so each row fails the non-empty name test. _intCount
		/// and _FunState are left as they are: later additions go after the former last row, and
		/// helpers already emitted are not emitted again.
		/// </summary>
		public virtual void ClearControls()
		{
			for(int i=0;i<this._intControlsMax;i++)
			{
				_Controls[i,0] = "";
				_Controls[i,1] = "";
				_Controls[i,2] = "";
				_Controls[i,3] = "";
				_Controls[i,4] = "";
				_Controls[i,5] = "";
			}
		}
		#endregion
		#region 内部方法
		/// <summary>
		/// 生成调用的脚本函数
		/// </summary>
		/// <param name="_strReturn">生成的字符串</param>
		/// <returns></returns>
		private string MakeMainValidateStr(string _strReturn)
		{
			// Uses the same row filter as BMakeValidateStr, so each row that received a helper
			// also receives a call. Each emitted block runs the helper on the field, and on
			// failure shows the row's message and returns false, which stops the remaining checks.
			for(int i=0;i<_Controls.Length/6;i++)
			{
				if(_Controls[i,0]!=null && _Controls[i,0].ToString().Trim()!="" && _Controls[i,1].ToString().Trim()!="" && _Controls[i,2].ToString().Trim()!="")
				{
					// Control type "1" takes check codes 0 to 7, type "2" only code 2 and type "3"
					// only code 3. Any other pair is skipped both here and in GetFunctionStr.
					if(_Controls[i,1].ToString()=="1")
					{
						if(_Controls[i,2].ToString()=="0")
						{
							_strReturn += "\t\tif(!funCheckNum('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if(_Controls[i,2].ToString()=="1")
						{
							_strReturn += "\t\tif(!funCheckInt('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if(_Controls[i,2].ToString()=="2")
						{
							_strReturn += "\t\tif(!IsPositiveInterger('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if(_Controls[i,2].ToString()=="3")
						{
							_strReturn += "\t\tif(!fnCheckNull('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if(_Controls[i,2].ToString()=="4")
						{
							_strReturn += "\t\tif(!IsPositiveIntergerZero('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if(_Controls[i,2].ToString()=="5")
						{
							_strReturn += "\t\tif(!IsDate('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if(_Controls[i,2].ToString()=="6")
						{
							// Only check code 6 passes column 5, as the length the field must
							// have.
							_strReturn += "\t\tif(!fnCheckLen('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"','"+_Controls[i,5].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
						else if (_Controls[i, 2].ToString() == "7")
						{
							_strReturn += "\t\tif(!IsBiggishZero('" + _Controls[i, 0].ToString() + "','" + _Controls[i, 4].ToString() + "'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('" + _Controls[i, 3].ToString() + "');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
					}
					else if(_Controls[i,1].ToString()=="2")
					{
						if(_Controls[i,2].ToString()=="2")
						{
							_strReturn += "\t\tif(!fnCheckSelect('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
					}
					else if(_Controls[i,1].ToString()=="3")
					{
						if(_Controls[i,2].ToString()=="3")
						{
							// fnCheckSelect_lb is declared with a single parameter, so JavaScript
							// ignores the focus flag passed here.
							_strReturn += "\t\tif(!fnCheckSelect_lb('"+_Controls[i,0].ToString()+"','"+_Controls[i,4].ToString()+"'))\n";
							_strReturn += "\t\t{\n";
							_strReturn += "\t\t\talert('"+_Controls[i,3].ToString()+"');\n";
							_strReturn += "\t\t\treturn false;\n";
							_strReturn += "\t\t}\n";
						}
					}
				}
			}
			return _strReturn;
		}
		/// <summary>
		/// 根据控件类型和检查类型获取
		/// </summary>
		/// <param name="_ControlType">1 为TextBox 2为DropDownlist 3为ListBox</param>
		/// <param name="_FunctionFlag">0数字类型 1整数类型 2正整数类型 3不为空类型 4正整数及0类型 5为日期类型</param>
		/// <returns></returns>
		private string GetFunctionStr(string _ControlType,string _FunctionFlag,string _FocusFlag)
		{
			// Returns the JavaScript definition one row needs, or an empty string when that helper
			// was already emitted or the pair has no helper. Each helper owns a fixed _FunState
			// slot: 0 to 7 for text-box checks, 8 for the drop-down check, 9 for the list-box
			// check and 30 for the trim prototypes. A slot is set to "true" once its helper is
			// written.
			string _strRetuen = "";
			// The Trim prototypes go out with the first usable row of any kind, ahead of every
			// helper, because fnCheckNull calls value.Trim(), which plain JavaScript strings do
			// not provide.
			if(_FunState[30]!="true")
			{
				_strRetuen += "<script language='Javascript'>\n";
				_strRetuen += "\tString.prototype.Trim = function() { return this.replace(/(^\\s*)|(\\s*$)/g, \"\"); }\n";
				_strRetuen += "\tString.prototype.LTrim = function() { return this.replace(/(^\\s*)/g, \"\"); }\n";
				_strRetuen += "\tString.prototype.RTrim = function() { return this.replace(/(\\s*$)/g, \"\"); }\n";
				_strRetuen += "</script>\n\n";
				_FunState[30]="true";
			}
			switch (_ControlType)
			{
				case "1":
					if(_FunctionFlag=="0")
					{
						if(_FunState[0]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							_strRetuen += "\t<!-- 数据验证函数 -->\n";
							_strRetuen += "\t//判断是否为数字类型\n";
							// Check code 0 accepts only digits and dots and tests each character
							// on its own, so "12.5" and "1.2.3" pass while "-3" and "1e5" fail. An
							// empty field passes; a failing field is cleared and focused when
							// asked.
							_strRetuen += "\tfunction funCheckNum(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj=document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tvar Num=obj[0].value;\n";
							_strRetuen += "\t\tif(Num=='') return true;\n";
							_strRetuen += "\t\tvar i,j,strTemp;\n";
							_strRetuen += "\t\tstrTemp=\"0123456789.\";\n";
							_strRetuen += "\t\tif ( Num.length== 0)\n";
							_strRetuen += "\t\t\treturn true\n";
							_strRetuen += "\t\tfor (i=0;i<Num.length;i++)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tj=strTemp.indexOf(Num.charAt(i));\n";
							_strRetuen += "\t\t\tif (j==-1)\n";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\t\treturn false;\n";
							_strRetuen += "\t\t\t}\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[0]="true";
						}
					}
					else if(_FunctionFlag=="1")
					{
						if(_FunState[1]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							_strRetuen += "\t<!-- 数据验证函数 -->\n";
							_strRetuen += "\t//判断是否为数字类型\n";
							// Check code 1 uses the same loop as code 0 without the dot, so "12"
							// passes and "12.0" fails.
							_strRetuen += "\tfunction funCheckInt(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj=document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tvar Num=obj[0].value;\n";
							_strRetuen += "\t\tif(Num=='') return true;\n";
							_strRetuen += "\t\tvar i,j,strTemp;\n";
							_strRetuen += "\t\tstrTemp=\"0123456789\";\n";
							_strRetuen += "\t\tif ( Num.length== 0)\n";
							_strRetuen += "\t\t\treturn true\n";
							_strRetuen += "\t\tfor (i=0;i<Num.length;i++)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tj=strTemp.indexOf(Num.charAt(i));\n";
							_strRetuen += "\t\t\tif (j==-1)\n";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\t\treturn false;\n";
							_strRetuen += "\t\t\t}\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[1]="true";
						}
					}
					else if(_FunctionFlag=="2")
					{
						if(_FunState[2]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							// Check code 2 requires digits only through the regex. The loose
							// comparison value==0 then rejects all-zero strings such as "0" or
							// "000", while "007" passes. A missing field shows an alert and fails.
							_strRetuen += "\tfunction IsPositiveInterger(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj.length==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\talert('缺少对象:'+strControlName);\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(obj[0].value=='') return true;\n";
							_strRetuen += "\t\tif( /^\\d+$/.test(obj[0].value))\n";
							_strRetuen += "\t\t{}\n";
							_strRetuen += "\t\telse \n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(obj[0].value==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[2]="true";
						}
					}
					else if(_FunctionFlag=="3")
					{
						if(_FunState[3]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							// Check code 3 is the only text-box check that rejects an empty field.
							// Whitespace-only input fails too, because Trim strips it, and the
							// field is then cleared.
							_strRetuen += "\tfunction fnCheckNull(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj.length==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\talert('缺少对象:'+strControlName);\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(obj[0].value.Trim()=='')\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[3]="true";
						}
					}
					else if(_FunctionFlag=="4")
					{
						if(_FunState[4]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							// Check code 4 uses the same regex as code 2 without the zero test, so
							// "0" passes.
							_strRetuen += "\tfunction IsPositiveIntergerZero(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj.length==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\talert('缺少对象:'+strControlName);\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(obj[0].value=='') return true;\n";
							_strRetuen += "\t\tif( /^\\d+$/.test(obj[0].value))\n";
							_strRetuen += "\t\t{}\n";
							_strRetuen += "\t\telse \n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[4]="true";
						}
					}
					else if(_FunctionFlag=="5")
					{
						if(_FunState[5]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							// Check code 5 expects year, month and day joined by "-". Each part
							// goes through parseInt with base 10, which reads leading digits and
							// ignores the rest, so a part such as "5x" counts as 5. The month must
							// be 1 to 12, and the day 1 to 31 or 1 to 30 depending on the month.
							_strRetuen += "\tfunction IsDate(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj.length==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\talert('缺少对象:'+strControlName);\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tvar strDate=obj[0].value;\n";
							_strRetuen += "\t\tif(obj[0].value=='') return true;\n";
							_strRetuen += "\t\tvar strSeparator = \"-\";\n";
							_strRetuen += "\t\tvar strDateArray;\n";
							_strRetuen += "\t\tvar intYear;\n";
							_strRetuen += "\t\tvar intMonth;\n";
							_strRetuen += "\t\tvar intDay;\n";
							_strRetuen += "\t\tvar boolLeapYear;\n";
							_strRetuen += "\t\tstrDateArray = strDate.split(strSeparator);\n";
							_strRetuen += "\t\tif(strDateArray.length!=3)";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tintYear = parseInt(strDateArray[0],10);\n";
							_strRetuen += "\t\tintMonth = parseInt(strDateArray[1],10);\n";
							_strRetuen += "\t\tintDay = parseInt(strDateArray[2],10);\n";
							_strRetuen += "\t\tif(isNaN(intYear)||isNaN(intMonth)||isNaN(intDay))";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(intMonth>12||intMonth<1)";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif((intMonth==1||intMonth==3||intMonth==5||intMonth==7||intMonth==8||intMonth==10||intMonth==12)&&(intDay>31||intDay<1))";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif((intMonth==4||intMonth==6||intMonth==9||intMonth==11)&&(intDay>30||intDay<1))\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(intMonth==2)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tif(intDay<1)";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \t\treturn false;\n";
							_strRetuen += "\t\t\t}\n";
							// For February, a year divisible by 100 is leap only if it is also
							// divisible by 400; other years are leap when divisible by 4. For
							// example, year 300 allows 28 days and year 400 allows 29.
							_strRetuen += "\t\t\tboolLeapYear = false\n";
							_strRetuen += "\t\t\tif((intYear%100)==0)\n";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tif((intYear%400)==0) boolLeapYear = true\n";
							_strRetuen += "\t\t\t}\n";
							_strRetuen += "\t\t\telse\n";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tif((intYear%4)==0) boolLeapYear = true\n";
							_strRetuen += "\t\t\t}\n";
							_strRetuen += "\t\t\tif(boolLeapYear)\n";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tif(intDay>29)\n";
							_strRetuen += "\t\t\t\t{\n";
							_strRetuen += "\t\t\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \t\t\treturn false;\n";
							_strRetuen += "\t\t\t\t}\n";
							_strRetuen += "\t\t\t}\n";
							_strRetuen += "\t\t\telse\n";
							_strRetuen += "\t\t\t{\n";
							_strRetuen += "\t\t\t\tif(intDay>28)\n";
							_strRetuen += "\t\t\t\t{\n";
							_strRetuen += "\t\t\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t \t\t\treturn false;\n";
							_strRetuen += "\t\t\t\t}\n";
							_strRetuen += "\t\t\t}\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[5]="true";
						}
					}
					else if (_FunctionFlag == "6")
					{
						if (_FunState[6] != "true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							// Check code 6 requires an exact length. strLen is a string from
							// column 5 and != converts it to a number, so with '6' the value
							// "12345" (length 5) fails and is cleared. Unlike the other checks, an
							// empty field does not pass automatically.
							_strRetuen += "\tfunction fnCheckLen(strControlName, strFocusFlag, strLen)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj.length==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\talert('缺少对象:'+strControlName);\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(obj[0].value.length != strLen)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[6]="true";
						}
					}
					else if (_FunctionFlag == "7")
					{
						if (_FunState[7] != "true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							// Check code 7 compares value>0, which converts the text to a number.
							// "0.5" passes, "0" and "-1" fail, and non-numeric text becomes NaN
							// and fails.
							_strRetuen += "\tfunction IsBiggishZero(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj.length==0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\talert('缺少对象:'+strControlName);\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\tif(obj[0].value=='') return true;\n";
							_strRetuen += "\t\tif(obj[0].value>0)\n";
							_strRetuen += "\t\t{}\n";
							_strRetuen += "\t\telse \n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tobj[0].value='';\n";
							_strRetuen += "\t\t\tif(strFocusFlag == \"True\")";
							_strRetuen += "\t\t\t{    obj[0].focus(); }\n";
							_strRetuen += "\t\t\treturn false;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn true;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[7]="true";
						}
					}
					break;
				case "2":
					// The drop-down helper uses slot 8 even though its check code is 2, so slots
					// follow helpers, not codes.
					if(_FunctionFlag=="2")
					{
						if(_FunState[8]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							_strRetuen += "\t<!-- 数据验证函数 -->\n";
							_strRetuen += "\t//判断是否空\n";
							_strRetuen += "\tfunction fnCheckSelect(strControlName,strFocusFlag)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							// Passes when any element sharing the name is checked, as in a radio
							// button group, or is a drop-down list with a value selected.
							_strRetuen += "\t\tfor(var i=0;i<obj.length;i++)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\tif(obj[i].checked || obj[i].tagName=='SELECT' && obj[i].value!='') \n";
							_strRetuen += "\t\t\treturn true;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn false;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[8]="true";
						}
					}
					break;
				case "3":
					if(_FunctionFlag=="3")
					{
						if(_FunState[9]!="true")
						{
							_strRetuen += "<script language='Javascript'>\n";
							_strRetuen += "\t<!-- 数据验证函数 -->\n";
							_strRetuen += "\t//判断ListBox是否有选中值\n";
							// Passes when the list holds at least one option, whether or not any
							// option is selected. It reads obj[0] without first checking that an
							// element with that name exists.
							_strRetuen += "\tfunction fnCheckSelect_lb(strControlName)\n";
							_strRetuen += "\t{\n";
							_strRetuen += "\t\tvar obj = document.getElementsByName(strControlName);\n";
							_strRetuen += "\t\tif(obj[0].options.length!=0)\n";
							_strRetuen += "\t\t{\n";
							_strRetuen += "\t\t\treturn true;\n";
							_strRetuen += "\t\t}\n";
							_strRetuen += "\t\treturn false;\n";
							_strRetuen += "\t}\n";
							_strRetuen += "</script>\n\n";
							_FunState[9]="true";
						}
					}
					break;
			}
			return _strRetuen;
		}
		#endregion

		#region 内部变量
		/// <summary>
		/// Rows of six strings: 0 field name, 1 control-type code, 2 check code, 3 alert message, 4
		/// focus flag, 5 extra argument. The table starts with 800 rows and BAddControl grows it by
		/// 20 at a time.
		/// </summary>
		private string[,] _Controls = new string[800,6];
		/// <summary>
		/// Current row capacity, kept equal to the first dimension of _Controls.
		/// </summary>
		private int _intControlsMax = 800;
		/// <summary>
		/// Index of the last filled row; 0 means none, since filling starts at row 1.
		/// </summary>
		private int _intCount = 0;
		/// <summary>
		/// A slot holding "true" means this instance has already emitted that helper's script; only
		/// slots 0 to 9 and 30 are used.
		/// </summary>
		private string[] _FunState = new string[800];
		#endregion
	}
}
