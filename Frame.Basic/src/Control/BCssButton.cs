using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Frame.Basic.Control
{
	/// <summary>
	/// BCssButton 的摘要说明。
	/// </summary>
	public class BCssButton:Button
	{
		private string _BCssMouseOver="";
		private string _BCssMouseOut="";
		private int _BButtonWidth=56;
		private int _BButtonHeight=21;
		private bool _BOnePost=true;
		public string BCssMouseOver
		{
			get{return _BCssMouseOver;}
			set{_BCssMouseOver=value;this.Attributes["onMouseOver"]="this.className='" + value + "'";}
		}
		public string BCssMouseOut
		{
			get{return _BCssMouseOut;}
			set{_BCssMouseOut=value;this.Attributes["onMouseOut"]="this.className='" + value + "'";if(this.CssClass=="IBDefault"){this.CssClass=value;}}
		}
		public int BButtonWidth
		{
			get{return _BButtonWidth;}
			set{_BButtonWidth=value;this.Width=value;}
		}
		public int BButtonHeight
		{
			get{return _BButtonHeight;}
			set{_BButtonHeight=value;this.Height=value;}
		}
		public bool BOnePost
		{
			get{return _BOnePost;}
			set{_BOnePost=value;}
		}
		public BCssButton()
		{
			
			if(BCssMouseOver!="")
			{
				this.Attributes.Add("onMouseOver","this.className='" + BCssMouseOver + "'");
			}
			if(BCssMouseOut!="")
			{		
				this.Attributes.Add("onMouseOut","this.className='" + BCssMouseOut + "'");	
			}
			this.Width=BButtonWidth;
			this.Height=BButtonHeight;
			
			if (this.CssClass=="")
			{
				if (BCssMouseOut!="")
				{
					this.CssClass=BCssMouseOut;
				}
				else
				{
					this.CssClass="IBDefault";
				}				
			}
			if (this.BorderStyle ==BorderStyle.NotSet)
			{
				this.BorderStyle= BorderStyle.None;
			}
			this.BackColor=Color.Transparent;
			this.BorderColor=Color.Transparent;
		}
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (!BOnePost)
			{
				return;
			}
			System.Collections.IEnumerator myEnumerator;
			string DecodeName="";
			string DecodeValue="";
			string postTypeScript="";
			myEnumerator = this.Attributes.Keys.GetEnumerator();

			while ( myEnumerator.MoveNext() )
			{
				DecodeName=(String) myEnumerator.Current ;	

				if (DecodeName.ToLower()=="onclick")
				{
					int iTemp1 = 0,iTemp2 = 0,iTemp3 = 0,iTemp4 = 0;
					string sTemp1 = "";
					string sTemp2 = "";
					DecodeValue=this.Attributes[DecodeName].ToString();


					for (int i = 0; i < DecodeValue.Length; i++)
					{
						if (iTemp1 == -1) 
							break;						
						iTemp1 = DecodeValue.IndexOf("return ",iTemp1);
						if (iTemp1 != -1)
						{	
							iTemp2 = DecodeValue.IndexOf("(",iTemp1);
							iTemp3 = DecodeValue.IndexOf(")",iTemp1);
							iTemp4 = DecodeValue.IndexOf(";",iTemp1);
							
							if(
								iTemp2 == -1 ||
								iTemp3 == -1 ||
								iTemp4 == -1 ||
								iTemp4<=iTemp3 ||
								iTemp4<=iTemp2  ||
								iTemp3<=iTemp2
								) 
							{
								continue;
							} 
							else
							{
								sTemp1 = DecodeValue.Substring(iTemp1,iTemp4-iTemp1);
								sTemp2 = "if(" + sTemp1.Replace("return ","") + "==false){return false;} else {this.disabled=true;" +this.Page.ClientScript.GetPostBackEventReference(this,"")+ "}" ;		
							}
							postTypeScript = DecodeValue.Replace(sTemp1,sTemp2);
							break;
						}
					}
					break;
				}
			}
			if (postTypeScript=="")
			{
				if (DecodeValue.Trim()=="")
				{
					string Temp = "this.disabled=true;"  + this.Page.ClientScript.GetPostBackEventReference(this,"")+ ";";
					postTypeScript=Temp + DecodeValue.Replace(Temp,"");
					DecodeName="onclick";
					
					this.Attributes.Add(DecodeName,postTypeScript);							
					return;
				}
			}
			else
			{
				DecodeName="onclick";
				
				this.Attributes.Add(DecodeName,postTypeScript);					
			}
		}
	}
}
