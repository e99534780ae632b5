/*
 * Extends the ASP.NET TextBox with a hidden string value, Enter-key handling, and mouse-over focus
 * or text selection, plus a design-time converter for picking the Enter target. Each custom
 * property is kept in ViewState under the control's UniqueID plus a suffix, so the values survive
 * postbacks; an unset key falls back to the getter's default. At render time AddAttributesToRender
 * reads these properties and writes client-side onkeydown and onmouseover script attributes.
 * SubmitableControlConvertor gives the designer a sorted list of button IDs for BSubmitControl but
 * still accepts typed text.
 */
using System;
using System.Collections; 
using System.ComponentModel; 
using System.Web; 
using System.Web.UI;  
using System.Web.UI.WebControls; 
namespace Frame.Basic.Control
{
	/// <summary>
	/// 自定义TextBox控件2003-12-5
	/// </summary>
	public class BMendTextBox:System.Web.UI.WebControls.TextBox
	{
		/// <summary>
		/// Scratch slot that every property getter reuses to hold the raw ViewState entry before
		/// the null check; it carries nothing between calls.
		/// </summary>
		private object _obj;

		/// <summary>
		/// 获取或设置特定的值情况
		/// </summary>
		[System.ComponentModel.Description("存储不显示的ID值")]
		[System.ComponentModel.Category("自定义属性")]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Browsable(true)]
		public string BValue
		{
			get
			{
				// The key is prefixed with UniqueID: a control whose UniqueID is "txtName" stores
				// this value under "txtName:BValue". A missing entry reads as an empty string.
				_obj=ViewState[this.UniqueID+":BValue"];
				if(_obj==null)
				{
					return "";
				}
				else
				{
					return (string)_obj;
				}
			}
			set
			{
				ViewState[this.UniqueID+":BValue"]=value;
			}
		}

		/// <summary>
		/// 鼠标移动到控件上，控件是否自动获得焦点
		/// </summary>
		[System.ComponentModel.Description("鼠标移动到控件上，控件是否自动获得焦点")]
		[System.ComponentModel.Category("自定义属性")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Browsable(true)]
		public bool BAutoFocus
		{
			get
			{
				_obj=ViewState[this.UniqueID+":BAutoFocus"];
				if(_obj==null)
				{
					// When nothing has been stored, the value is true, so mouse-over focus stays
					// on unless it is explicitly set to false.
					return true;
				}
				else
				{
					return (bool)_obj;
				}
			}
			set
			{
				ViewState[this.UniqueID+":BAutoFocus"]=value;
			}
		}

		#region SubmitControl
		/// <summary>
		/// 获取或设置按下回车时激活的[Button]事件
		/// </summary>
		[System.ComponentModel.Description("获取或设置按下回车时激活的[Button]事件")]
		[System.ComponentModel.TypeConverterAttribute(typeof(SubmitableControlConvertor))]
		[System.ComponentModel.Category("自定义属性")]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Browsable(true)]
		public string BSubmitControl
		{
			get
			{
				// Holds the server ID of the control to click on Enter; it is resolved with
				// FindControl during rendering, not here.
				_obj=ViewState[this.UniqueID+":BSubmitControl"];
				if(_obj==null)
				{
					return "";
				}
				else
				{
					return (string)_obj;
				}
			}
			set
			{
				ViewState[this.UniqueID+":BSubmitControl"]=value;
			}
		}
		#endregion

		/// <summary>
		/// 鼠标按下回车时，form是否自动移动到指定的控件上
		/// </summary>
		[System.ComponentModel.Description("鼠标按下回车时，form是否自动移动到指定的控件上")]
		[System.ComponentModel.Category("自定义属性")]
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.Browsable(true)]
		public string BFocusToControl
		{
			get
			{
				_obj=ViewState[this.UniqueID+":BFocusToControl"];
				if(_obj==null)
				{
					return "";
				}
				else
				{
					return (string)_obj;
				}
			}
			set
			{
				ViewState[this.UniqueID+":BFocusToControl"]=value;
			}
		}
		
		/// <summary>
		/// 控件获得焦点时，是否自动选中其中的文本
		/// </summary>
		[System.ComponentModel.Description("控件获得焦点时，是否自动选中其中的文本")]
		[System.ComponentModel.Category("自定义属性")]
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Browsable(true)]
		public bool BAutoSelectText
		{
			get
			{
				_obj=ViewState[this.UniqueID+":BAutoSelectText"];
				if(_obj==null)
				{
					return true;
				}
				else
				{
					return (bool)_obj;
				}
			}
			set
			{
				ViewState[this.UniqueID+":BAutoSelectText"]=value;
			}
		}

		#region SubmitControl用到的重写函数
		/// <summary>
		/// 将指定的TextBox控件中的属性添加到绘制的标记中
		/// </summary>
		/// <param name="writer"></param>
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			string _script="";
			// The base attributes are written first, so the script attributes below are added
			// after the TextBox's own attributes.
			base.AddAttributesToRender (writer);
			#region 按回车键时对应" Enter="动作的执行
			if(BSubmitControl.Length>0)
			{
				// FindControl searches this control's naming container; if the ID is not found, no
				// onkeydown script is written. The script uses ClientID because the rendered id
				// can differ from the server ID inside naming containers.
				System.Web.UI.Control _button=FindControl(BSubmitControl);			
				if(_button != null)
				{
					// Key code 13 is Enter; setting event.returnValue to false cancels the
					// browser's default handling of that key.
					_script="if(event.keyCode == 13){document.getElementById('"+_button.ClientID+"').click();event.returnValue=false;}"; 
					writer.AddAttribute("onkeydown",_script);
				}
			}
			#endregion

			#region 其他事件
			// The two onmouseover branches never both apply. With BAutoSelectText true, the
			// handler selects the text and also focuses when BAutoFocus is true. With
			// BAutoSelectText false and BAutoFocus true, it only focuses. With both false, no
			// onmouseover is written.
			if(BAutoFocus && !BAutoSelectText)
			{
				writer.AddAttribute("onmouseover","javascript:this.focus()");
			}
			if(BFocusToControl!="")
			{
				// Unlike the submit target, BFocusToControl goes straight into getElementById, so
				// it must already be the rendered client id.
				_script="if(event.keyCode == 13){document.getElementById('"+BFocusToControl+"').focus();event.returnValue=false;}"; 
				writer.AddAttribute("onkeydown",_script);
			}
			if(BAutoSelectText)
			{
				writer.AddAttribute("onmouseover",BAutoFocus ? "javascript:this.focus();this.select()" : "javascript:this.select()");
			}
			#endregion

		}
		#endregion

	} 
	#region 相关参考类
	/// <summary>
	/// 某控件的EditBox获得焦点的UI帮助
	/// </summary>
	public class SubmitableControlConvertor : StringConverter
	{
		//下面三个函数是 UI帮助方法
		private object[] GetControls(System.ComponentModel.IContainer container)
		{
			ComponentCollection _components=container.Components;
			ArrayList _ret = new ArrayList();
			
			foreach(IComponent _component in _components)
			{
				// Only Button, LinkButton and ImageButton components with a non-empty ID are
				// offered; the list is sorted with the default comparer.
				if(_component is Button || _component is LinkButton || _component is ImageButton)
				{
					System.Web.UI.Control _ctrl = (System.Web.UI.Control)_component;
					if(_ctrl.ID != null && _ctrl.ID.Length != 0)
					{
						_ret.Add(string.Copy(_ctrl.ID));          
					}
				}
			}
			_ret.Sort(Comparer.Default);
			return _ret.ToArray();
		}

		public override StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
		{
			if(context != null && context.Container != null)
			{
				object[] _objs = GetControls(context.Container);
				if(_objs != null)
				{
					return new StandardValuesCollection(_objs);
				}
			}
			// Returns null when there is no design-time context or container, so no drop-down list
			// is shown.
			return null;
		}

		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Returning false lets the property grid accept typed IDs that are not in the list.
			return false;
		}

		public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}
	}
	#endregion
}
