/*
 * A web button that swaps CSS classes on mouse-over and mouse-out through client-side className
 * attributes. When BOnePost is true, it rewrites its onclick script before render so the button
 * disables itself and posts back once. The size and hover properties write straight to the
 * control's Width, Height and Attributes as they are set, and OnPreRender then patches the onclick
 * attribute.
 */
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
			// If CssClass still holds the constructor's placeholder IBDefault, the mouse-out class
			// also becomes the resting class.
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
		/// <summary>
		/// Field initializers run first, so both hover classes are empty here and the button gets
		/// 56x21, CssClass IBDefault, no border and transparent colours.
		/// </summary>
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
					int iReturnPos = 0,iOpenPos = 0,iClosePos = 0,iEndPos = 0;
					string sOldCode = "";
					string sNewCode = "";
					DecodeValue=this.Attributes[DecodeName].ToString();


					// Finds the first "return " followed by (, ) and ; in that order. For example,
					// "return check();" becomes "if(check()==false){return false;} else
					// {this.disabled=true;<postback call>};", so client validation can still
					// cancel the click.
					for (int i = 0; i < DecodeValue.Length; i++)
					{
						if (iReturnPos == -1) 
							break;						
						iReturnPos = DecodeValue.IndexOf("return ",iReturnPos);
						if (iReturnPos != -1)
						{	
							iOpenPos = DecodeValue.IndexOf("(",iReturnPos);
							iClosePos = DecodeValue.IndexOf(")",iReturnPos);
							iEndPos = DecodeValue.IndexOf(";",iReturnPos);
							
							if(
								iOpenPos == -1 ||
								iClosePos == -1 ||
								iEndPos == -1 ||
								iEndPos<=iClosePos ||
								iEndPos<=iOpenPos  ||
								iClosePos<=iOpenPos
								) 
							{
								continue;
							} 
							else
							{
								sOldCode = DecodeValue.Substring(iReturnPos,iEndPos-iReturnPos);
								// The postback is issued explicitly because a disabled button no
								// longer submits the form on its own.
								sNewCode = "if(" + sOldCode.Replace("return ","") + "==false){return false;} else {this.disabled=true;" +this.Page.ClientScript.GetPostBackEventReference(this,"")+ "}" ;		
							}
							postTypeScript = DecodeValue.Replace(sOldCode,sNewCode);
							break;
						}
					}
					// Only the first onclick key is handled, and the attribute is written after
					// the enumeration ends, so the collection is not changed while it is being
					// walked.
					break;
				}
			}
			if (postTypeScript=="")
			{
				// With no onclick, or a blank one, the script only disables the button and posts
				// back; an onclick without a matching return pattern is left unchanged.
				if (DecodeValue.Trim()=="")
				{
					string sPostCode = "this.disabled=true;"  + this.Page.ClientScript.GetPostBackEventReference(this,"")+ ";";
					postTypeScript=sPostCode + DecodeValue.Replace(sPostCode,"");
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
