/*
 * Returns the last path segment of a URL with its query string cut off. For example,
 * "/a/b/page.aspx?id=1" gives "page.aspx".
 */
using System;

namespace Frame.Basic.Common
{
    public class BOptUrl
    {
        /// <summary>
        /// 从URL字符串中，截取文件名
        /// </summary>
        /// <param name="__Url">Url</param>
        /// <returns>文件名</returns>
        public static string BGetFileName(string __Url)
        {
            string strFileName = __Url;
            if (strFileName.IndexOf('/') != -1)
            {
                strFileName = strFileName.Substring(strFileName.LastIndexOf('/') + 1);
            }
            if (strFileName.IndexOf('?') != -1)
            {
                // This cuts at the last '?', so "p.aspx?a=1?b=2" keeps "p.aspx?a=1".
                strFileName = strFileName.Substring(0, strFileName.LastIndexOf('?'));
            }
            return strFileName;
        }
    }
}
