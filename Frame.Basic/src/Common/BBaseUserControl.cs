/*
 * Base class for user controls: OnInit sends any request whose session has no LoginUser entry to
 * the login page. Otherwise it records the client's remote address and its DNS host name in plain
 * fields that derived controls read through BUserIP and BUserHostName.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Net;

namespace Frame.Basic.Common
{
	/// <summary>
	/// 用户自定义控件的基础类。正常应该继承这个类型
	/// </summary>
	public class BBaseUserControl: System.Web.UI.UserControl
	{

        private string _BUserIP = "";
        private string _BUserHostName = "";


        /// <summary>
        /// 用户IP
        /// </summary>
        public string BUserIP
        {
            get
            {
                return _BUserIP;
            }
            set
            {

               _BUserIP=value;
            }
        }

        /// <summary>
        /// 用户主机名
        /// </summary>
        public string BUserHostName
        {
            get
            {
                return _BUserHostName;
            }
            set
            {

                _BUserHostName=value;
            }
        }


        public BBaseUserControl()
		{
		}

      
        /// <summary>
        /// 基类对于OnInit的方法主要用于获取当前用户的信息方便其它程序使用
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            // Response.Redirect with one argument already ends the response, and Response.End
            // stops the request in any case, so the address lookup below runs only for a logged-in
            // session.
            if (Session["LoginUser"] == null)
            {
                Response.Redirect("../User/Login.aspx");
                Response.End();
            }
            
            BUserIP = this.Request.ServerVariables.GetValues("REMOTE_ADDR")[0].ToString();
            // Unlike the page base class nothing is cached here, so the DNS lookup repeats each
            // time a control initializes.
            BUserHostName = System.Net.Dns.Resolve(BUserIP).HostName;
        }

    }
}
