/*
 * Stores and reads named cookies through the page's current HTTP context. On write, each semicolon
 * in the value is swapped for "~!~" and the result is URL-encoded. On read, the value is
 * URL-decoded and "~!~" is turned back into semicolons. A missing cookie reads back as an empty
 * string.
 */
using System;
using System.Web;
using System.Web.UI;

namespace Frame.Basic.Common
{
    public class BOptCookie : Page
    {
        /// <summary>
        /// Shared by all three methods. It holds whichever cookie was last created or read.
        /// </summary>
        private HttpCookie _HttpCookie;
        /// <summary>
        /// 存储Cookie
        /// </summary>
        /// <param name="_CookieName"></param>
        /// <param name="_CookieValue"></param>
        public void BSetCookie(string _CookieName, string _CookieValue)
        {
            string strCookValue = "";
            _HttpCookie = new HttpCookie(_CookieName);

            // The order matters: replace first, then encode. BGetCookie undoes the steps in
            // reverse order, decoding before it restores the semicolons.
            strCookValue = HttpUtility.UrlEncode(_CookieValue.Replace(";", "~!~"));
            _HttpCookie.Value = strCookValue;

            this.Context.Response.Cookies.Add(_HttpCookie);
        }
        /// <summary>
        /// 存储Cookie
        /// </summary>
        /// <param name="_CookieName"></param>
        /// <param name="_CookieValue"></param>
        /// <param name="_dateTime"></param>
        public void BSetCookie(string _CookieName, string _CookieValue, DateTime _dateTime)
        {
            string strCookValue = "";
            _HttpCookie = new HttpCookie(_CookieName);

            strCookValue = HttpUtility.UrlEncode(_CookieValue.Replace(";", "~!~"));
            _HttpCookie.Value = strCookValue;
            // With Expires set, the browser keeps the cookie until that time. The two-argument
            // overload leaves Expires unset, which gives a session cookie.
            _HttpCookie.Expires = _dateTime;

            this.Context.Response.Cookies.Add(_HttpCookie);
        }
        /// <summary>
        /// 得到Cookie
        /// </summary>
        /// <param name="_CookieName"></param>
        /// <returns></returns>
        public string BGetCookie(string _CookieName)
        {
            string strCookValue = "";
            string strReturn = "";
            _HttpCookie = this.Context.Request.Cookies.Get(_CookieName);
            // The cookie comes from the request, so a value added with BSetCookie in this same
            // request is not found here.
            if (_HttpCookie != null)
            {
                strCookValue = HttpUtility.UrlDecode(_HttpCookie.Value);
                strReturn = strCookValue.Replace("~!~", ";");
            }
            else
            {
                strReturn = "";
            }

            return strReturn;
        }
    }
}
