using System;
using System.Web;
using System.Web.UI;
using System.IO;   
using System.Net;
using Frame.Basic.Common;

namespace Frame.Basic
{
	/// <summary>
	/// 将Page进行一层包装，以便对网站的各Web页面进行统一设置
	/// </summary>
    public class BFrameBasePage : Page
    {
        /// <summary>
        /// 用户IP,Cookie中存储
        /// </summary>
        public string BUserIP
        {
            get { return _OptCookie.BGetCookie("BasePage_BUserIP"); }
            set { _OptCookie.BSetCookie("BasePage_BUserIP", value); }
        }

        /// <summary>
        /// 用户主机名，Cookie中存储
        /// </summary>
        public string BUserHostName
        {
            get { return _OptCookie.BGetCookie("BasePage_BUserHostName"); }
            set { _OptCookie.BSetCookie("BasePage_BUserHostName", value); }
        }


        /// <summary>
        /// 是否注册前台JS
        /// </summary>
        private bool _BRegPostBack = true;
        /// <summary>
        /// Read once in OnInit, so a derived page must set it in its constructor or before calling
        /// base.OnInit to skip the registration.
        /// </summary>
        public bool BRegPostBack
        {
            get { return _BRegPostBack; }
            set { _BRegPostBack = value; }
        }


        /// <summary>
        /// Cookie操作类
        /// </summary>
        private BOptCookie _OptCookie = new BOptCookie();
        


        /// <summary>
        /// 构造函数
        /// </summary>
        public BFrameBasePage()
        {

            if (BCommValue.BComName == "")
            {
                BCommValue.BGetRegInfo();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // GetPostBackEventReference makes ASP.NET emit its client-side postback script even
            // when no control on the page needs it.
            if (BRegPostBack)
            {
                GetPostBackEventReference(this);
            }
            BCommValue.BMsgCopyRight = "";

            // Only an empty IP cookie triggers the lookup, so later requests reuse both cookie
            // values; a failed DNS lookup throws out of OnInit.
            if (_OptCookie.BGetCookie("BasePage_BUserIP") == "")
            {
                BUserIP = this.Context.Request.ServerVariables.GetValues("REMOTE_ADDR")[0].ToString();
                BUserHostName = System.Net.Dns.Resolve(BUserIP).HostName;
            }
        }


        /// <summary>
        ///  将页面呈现到内部缓冲区
        /// </summary>
        /// <param name="writer">tyoe:HtmlTextWriter</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // base.Render writes into a StringWriter, so the complete markup exists as one string
            // before anything reaches the real writer.
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            HtmlTextWriter htmlwriter = new HtmlTextWriter(stringWriter);
            base.Render(htmlwriter);
            writer.Write(stringWriter.ToString());
        }



        private static int _WebProgrameEditor = -1;
    }

    

    
}
