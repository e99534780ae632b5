/*
 * A Button that registers page scripts so that pressing Enter anywhere in the document (keyCode
 * 13, read through window.event) clicks it by its ClientID.
 */
using System;
using System.Web.UI.WebControls;

namespace Frame.Basic.Control
{
    /// <summary>
    ///默认按钮：按回车键后自动触发此按钮的OnClick事件。
    ///注：不能caption使用空格。
    ///页面中注册：<%@ Register Assembly="Frame.Basic" Namespace="Frame.Basic.Control" TagPrefix="cc1" %>
    /// </summary>
    public class BDefaultButton : Button
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Both scripts use fixed keys, so with several of these buttons on a page only the
            // first one registered takes effect.
            this.Page.RegisterStartupScript("event_handler", "<script>document.body.onkeypress = keyPressed;</script>");

            this.Page.RegisterClientScriptBlock(
                                  "default_button",
                                  "<script> function keyPressed() {"
                                + " if(window.event.keyCode == 13) {"
                                + " document.getElementById(\"" + ClientID + "\").click(); } } </script>");
        }
    }
}
