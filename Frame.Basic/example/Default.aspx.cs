/*
 * Runs the Frame.Basic helpers on each request and collects one table row per call in _Rows, which
 * becomes the litResults markup at the end of Page_Load. Besides string and number helpers, it
 * registers a client alert, a tip script and a generated form check on the submit button. It also
 * writes Excel exports into the site's Temp folder, a text file in the system temp folder, a
 * cookie, a registry value and an online-user entry, and tries to send a mail.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Frame.Basic;
using Frame.Basic.Common;
using Frame.Basic.Control;
using Frame.Basic.DataBase;

namespace Example
{
    /// <summary>
    /// The example page: calls the Frame.Basic jobs that run on this machine and lists what each gave.
    /// </summary>
    public class DefaultPage : Page
    {
        protected BMendTextBox txtName, txtCount;
        protected BCssButton btnCheck;
        protected Label lblPosted;
        protected GridView gvAssets;
        protected Literal litResults;
        private StringBuilder _Rows = new StringBuilder();

        /// <summary>
        /// Only result is HTML-encoded; job goes in as markup, and every call passes a fixed label.
        /// </summary>
        private void Show(string job, string result)
        {
            _Rows.Append("<tr><th>" + job + "</th><td>" + HttpUtility.HtmlEncode(result) + "</td></tr>\n");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                // __EVENTTARGET names the control that raised the postback, and it is empty for a
                // plain submit button.
                lblPosted.Text = "已回发：" + Request.Form["__EVENTTARGET"] + " 名称=" + txtName.Text + " 数量=" + txtCount.Text;
            }

            Show("BFunction.BClearHtml", BFunction.BClearHtml("<b>协同</b>资产<br/>管理"));
            Show("BFunction.BToShortString", BFunction.BToShortString("协同资产管理系统", 9, 1));
            Show("BFunction.BTextToLabel", BFunction.BTextToLabel("第一行\n  第二行", 1));
            Show("BFunction.BStrLogicOperation", BFunction.BStrLogicOperation("1010", "0110", "|"));
            Show("BFunction.BRound / BFormatDecimal", BFunction.BRound(3.14159, 2) + " / " + BFunction.BFormatDecimal("3.14159", 3));
            Show("BFunction.BCParcent / BFormatFloat", BFunction.BCParcent("0.35") + " / " + BFunction.BFormatFloat("2.456", 2));
            Show("BFunction.BFormatDateTime / BGetWeekDayName", BFunction.BFormatDateTime(DateTime.Now.ToString(), 2) + " " + BFunction.BGetWeekDayName(DateTime.Now));
            Show("BFunction.BGetDateTimeInterval（今天已过小时）", BFunction.BGetDateTimeInterval(DateTime.Today, DateTime.Now, 2).ToString());
            Show("BOptUrl.BGetFileName", BOptUrl.BGetFileName(Request.Url.ToString()));

            // Message helpers: an alert registered on the page, and a tip shown through ShowTipInfo.
            BFunction.BJSMsg(this, IsPostBack ? "已收到提交" : "欢迎使用 Frame.Basic 示例", 3);
            ClientScript.RegisterStartupScript(GetType(), "tip", BFunction.BShowTipMsg("提示：本行由 BFunction.BShowTipMsg 写出", 0));

            // The submit button runs the generated check, then posts back once.
            BCDataValidate validate = new BCDataValidate();
            validate.BAddControl("txtName", "1", "3", "请输入名称");
            validate.BAddControl("txtCount", "1", "2", "数量须为正整数");
            // The suffix Main passed here must match the onclick handler name FormValidateMain
            // below.
            validate.BMakeValidateStr(this, "Main", "return true;");
            btnCheck.Attributes.Add("onclick", "return FormValidateMain();");
            Show("BCDataValidate", "FormValidateMain()：名称不为空，数量为正整数（按“提交”检查）");

            string secret = BEncryptDecrypt.BEncrypt("协同资产管理系统");
            Show("BEncryptDecrypt.BEncrypt", secret);
            Show("BEncryptDecrypt.BDecrypt", BEncryptDecrypt.BDecrypt(secret));
            // Decrypting with a different key shows what BDecrypt returns when the key does not
            // match.
            Show("BEncryptDecrypt.BDecrypt（错误密钥）", BEncryptDecrypt.BDecrypt(secret, "WRONGKEY"));

            BASQLBuilder insert = new BASQLBuilder();
            insert.BTable = "TAsset";
            insert.BSqlType = 0;
            insert.BAddField("FName", "O'Neil 的桌子", "");
            insert.BAddField("FCount", "3", "numeric");
            Show("BASQLBuilder", insert.BGetSql());
            BSSQLBuilder update = new BSSQLBuilder();
            update.BTable = "TAsset";
            update.BSqlType = 1;
            update.BAddField("FName", "投影仪");
            update.BAddField("FCount", "2");
            update.BWhere = "FID=1";
            Show("BSSQLBuilder", update.BGetSql());

            BOptCookie cookie = new BOptCookie();
            // This is read before BSetCookie runs, so the row shows the value stored by the
            // previous visit.
            Show("BOptCookie（上次访问）", cookie.BGetCookie("ExampleLastVisit"));
            cookie.BSetCookie("ExampleLastVisit", DateTime.Now.ToString(), DateTime.Now.AddDays(1));

            // Both exports write <site>\Temp\[date].xls and a script that opens Download.aspx for it.
            DataTable assets = new DataTable();
            assets.Columns.Add("FName");
            assets.Columns.Add("FCount");
            assets.Rows.Add("办公桌", "12");
            assets.Rows.Add("投影仪", "3");
            // Created here because both exports write into it.
            Directory.CreateDirectory(Server.MapPath("Temp"));
            BOptExcel.BGridViewToExcel(gvAssets, assets, "资产.xls");
            Show("BOptExcel.BGridViewToExcel", Exported());
            new BOptExcel().BCreateExcel("资产.xls", assets);
            Show("BOptExcel.BCreateExcel", Exported());

            string path = Path.Combine(Path.GetTempPath(), "frame-basic-example.txt");
            BOptTXTFile txt = new BOptTXTFile();
            txt.BAppendTextFile(path, new string[] { "协同资产管理系统", "高校版" }, false);
            // Shows the file's first four bytes in hex beside the text read back, so the bytes
            // written can be compared with the encoding named in the label.
            Show("BOptTXTFile（GB2312）", BitConverter.ToString(File.ReadAllBytes(path), 0, 4) + " … " + txt.BReadTextFileS(path));

            BOptReg reg = new BOptReg("HKEY_CURRENT_USER");
            string key = @"Software\Daldanix\FrameBasicExample";
            // This is read before the key is created and written, so the row shows the value from
            // the previous visit.
            Show("BOptReg（上次访问）", reg.BGetRegVal(key, "LastVisit", ""));
            reg.BCreateRegKey(key);
            reg.BSetRegVal(key, "LastVisit", DateTime.Now.ToString());

            Session["Visit"] = DateTime.Now;
            BCommValue.ClearUser();
            BCommValue.AddUser(Session.SessionID, DateTime.Now.ToString());
            int online = 0;
            // Counts the filled entries in the first column of BUserOnline's first 50 rows.
            for (int i = 0; i < 50; i++)
            {
                if (!string.IsNullOrEmpty(BCommValue.BUserOnline[i, 0])) online++;
            }
            Show("BCommValue 在线用户", online + " 人，授权 " + BCommValue.BUserNumber + " 人：" + (BCommValue.ValidateUser() ? "未超出授权" : "超出授权"));

            string sent = new BMail().MailSend("example", "admin", "placeholder", "Frame.Basic 示例", "本月新增资产 2 件。");
            // An empty return means MailSend succeeded; any other text is shown as the failure.
            Show("BMail.MailSend", sent == "" ? "已发送到本机 SMTP 服务器" : sent);

            litResults.Text = "<table>\n" + _Rows + "</table>";
        }

        // The newest export under Temp, as plain text.
        private string Exported()
        {
            DirectoryInfo temp = new DirectoryInfo(Server.MapPath("Temp"));
            FileInfo newest = null;
            foreach (FileInfo file in temp.GetFiles("*.xls"))
            {
                // The >= test lets a later file with the same write time replace the earlier one,
                // so ties go to the file enumerated last.
                if (newest == null || file.LastWriteTime >= newest.LastWriteTime) newest = file;
            }
            // The export is read as GB2312 and its HTML is stripped, so the row shows plain text
            // on one line.
            return newest == null ? "（无文件）" : "Temp/" + newest.Name + "：" + BFunction.BClearHtml(File.ReadAllText(newest.FullName, Encoding.GetEncoding("GB2312"))).Replace("\n", " ");
        }
    }
}
