/*
 * Exercises the Frame.Basic helper library one area per fact: text, number and date formatting,
 * generated scripts and validation, DES text encryption, SQL builders, web controls, cookies,
 * Excel and text files, directory listing, registry, online user counting, data access, mail, INI
 * files and RAR extraction. Helpers that need a request run under WebHost. Render drives a whole
 * page and returns its HTML. Begin only sets HttpContext.Current, and the fact flushes the
 * response into its own StringWriter before reading it. Temp gives each file-touching fact its own
 * path under the system temp folder.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Configuration;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.UI.WebControls;
using Frame.Basic;
using Frame.Basic.Common;
using Frame.Basic.Control;
using Frame.Basic.DataBase;
using Xunit;

namespace Daldanix.Tests.FrameBasic
{
    // One class: the library keeps its state in statics (online users, the export's text file, the
    // current request), so these run one at a time.
    public class FrameBasicTests
    {
        /// <summary>
        /// A new GUID in every name keeps paths from colliding between facts and between runs;
        /// nothing is created here, only the path is built.
        /// </summary>
        static string Temp(string name)
        {
            return Path.Combine(Path.GetTempPath(), "daldanix-" + Guid.NewGuid().ToString("N") + "-" + name);
        }

        [Fact]
        public void StringAndHtmlHelpers()
        {
            // BClearHtml drops tags, including ones with attributes and nested ones, and keeps
            // only the text between them.
            Assert.Equal("资产清单", BFunction.BClearHtml("<p class='a'>资产<b>清单</b></p>"));
            // With length 5 and flag 1, the eight-character string comes back as its first three
            // characters followed by "...".
            Assert.Equal("协同资...", BFunction.BToShortString("协同资产管理系统", 5, 1));
            // The bool overload returns the first two characters and a trailing space.
            Assert.Equal("协同 ", BFunction.BToShortString("协同资产", 5, true));
            // With "L" the padding goes on the left, taking "ab" to four characters.
            Assert.Equal("  ab", BFunction.BToShortString("ab", 4, true, "L"));
            // The newline becomes <BR> and each leading space becomes &nbsp;, so line breaks and
            // indentation survive in HTML.
            Assert.Equal("a<BR>&nbsp;&nbsp;b", BFunction.BTextToLabel("a\n  b", 1));
            // The operands differ in length and the result follows the longer one: 1|0, 0|1, 1|1,
            // 0|0, then the extra 1, giving 11101.
            Assert.Equal("11101", BFunction.BStrLogicOperation("1010", "01101", "|"));
            // Digit-wise AND: 1&0, 0&1, 1&1, 0&0 gives 0010.
            Assert.Equal("0010", BFunction.BStrLogicOperation("1010", "0110", "&"));
        }

        [Fact]
        public void NumberHelpers()
        {
            // BRound has double and decimal overloads; 2.456m to one place rounds up to 2.5.
            Assert.Equal(3.14, BFunction.BRound(3.14159, 2));
            Assert.Equal(2.5m, BFunction.BRound(2.456m, 1));
            // BFormatDecimal truncates: 3.14159 to three places is "3.141", not "3.142".
            Assert.Equal("3.141", BFunction.BFormatDecimal("3.14159", 3));
            // "0.35" is multiplied by 100 and shown with two decimals and a percent sign.
            Assert.Equal("35.00%", BFunction.BCParcent("0.35"));
            // BFormatFloat rounds instead, so "2.456" to two places is "2.46".
            Assert.Equal("2.46", BFunction.BFormatFloat("2.456", 2));
            Assert.Equal(42, BFunction.BCInt("42"));
        }

        [Fact]
        public void DateHelpers()
        {
            // Format 2 is the Chinese long date without leading zeros, format 3 keeps hours and
            // minutes with zeros, and format 5 packs year, month and day into eight digits.
            Assert.Equal("2024年2月9日", BFunction.BFormatDateTime("2024-02-09 08:05:00", 2));
            Assert.Equal("08:05", BFunction.BFormatDateTime("2024-02-09 08:05:00", 3));
            Assert.Equal("20240209", BFunction.BFormatDateTime("2024-02-09", 5));
            // Unparseable input gives an empty string rather than an exception.
            Assert.Equal("", BFunction.BFormatDateTime("not a date", 5));
            // 9 February 2024 is a Friday, named in Chinese.
            Assert.Equal("星期五", BFunction.BGetWeekDayName(new DateTime(2024, 2, 9)));
            var start = new DateTime(2024, 2, 9, 8, 0, 0);
            // Kind 1 counts whole days, so 3 days 5 hours gives 3; kind 2 counts whole hours,
            // 3×24+5 = 77.
            Assert.Equal(3, BFunction.BGetDateTimeInterval(start, start.AddDays(3).AddHours(5), 1));
            Assert.Equal(77, BFunction.BGetDateTimeInterval(start, start.AddDays(3).AddHours(5), 2));
        }

        [Fact]
        public void UrlHelperTakesTheFileName()
        {
            // Scheme, host, folders and query string are all dropped.
            Assert.Equal("List.aspx", BOptUrl.BGetFileName("http://localhost/asset/List.aspx?id=3&p=1"));
        }

        [Fact]
        public void ScriptAndMessageHelpersWriteTheirScripts()
        {
            var html = WebHost.Render((page, form) =>
            {
                BFunction.BJSMsg(page, "保存成功\n\"完成\"", 3);
                BFunction.BSetControlFocus(page, "txtName");
            });
            // Kind 3 only alerts; the newline is written as the escape \r\n and the inner double
            // quotes become single quotes, so the alert's double-quoted string stays intact.
            Assert.Contains("<script>alert(\"保存成功\\r\\n'完成'\");</script>", html);
            Assert.Contains("document.all(\"txtName\").focus();", html);
            // BShowTipMsg returns its script as a string instead of writing it, with the kind as
            // the second argument.
            Assert.Contains("ShowTipInfo('数据有误！','0');", BFunction.BShowTipMsg("数据有误！", 0));

            // Without a page, BJSMsg writes straight to the current response, so a bare request
            // and a flush are enough to read it.
            var output = new StringWriter();
            var context = WebHost.Begin("List.aspx", output);
            // Kind 2 adds history.back(1); the angle brackets become \x3c and \x3e, so a message
            // holding </script> cannot end the script block early.
            BFunction.BJSMsg("</script>", 2);
            context.Response.Flush();
            Assert.Equal("<script>alert(\"\\x3c/script\\x3e\");history.back(1);</script>", output.ToString());
        }

        [Fact]
        public void ValidationScriptChecksInRegistrationOrder()
        {
            var html = WebHost.Render((page, form) =>
            {
                var validate = new BCDataValidate();
                // The third argument picks the check: "3" gives fnCheckNull, "2"
                // IsPositiveInterger and "0" funCheckNum.
                validate.BAddControl("txtName", "1", "3", "请输入名称");
                // The false argument shows up as the focus flag 'False', where the other controls
                // get 'True'.
                validate.BAddControl("txtCount", "1", "2", "数量须为正整数", false, "");
                // 800 more controls make the script large; the last one, txtRow799, must still
                // appear.
                for (int i = 0; i < 800; i++) validate.BAddControl("txtRow" + i, "1", "0", "第" + i + "行须为数字");
                // "Asset" becomes the name suffix of FormValidateAsset, and the checks go inside
                // it in the order the controls were added.
                validate.BMakeValidateStr(page, "Asset", "return true;");
            });
            Assert.Contains("function fnCheckNull(strControlName,strFocusFlag)", html);
            Assert.Contains("function IsPositiveInterger(strControlName,strFocusFlag)", html);
            int name = html.IndexOf("if(!fnCheckNull('txtName','True'))", StringComparison.Ordinal);
            int count = html.IndexOf("if(!IsPositiveInterger('txtCount','False'))", StringComparison.Ordinal);
            // Function header first, then txtName, then txtCount.
            Assert.True(html.IndexOf("function FormValidateAsset()", StringComparison.Ordinal) < name && name < count);
            Assert.Contains("alert('数量须为正整数');", html);
            Assert.Contains("if(!funCheckNum('txtRow799','True'))", html);
        }

        [Fact]
        public void DesRoundTripsAndAWrongKeyGivesError()
        {
            // The default key gives uppercase hex of at least 16 digits, one 8-byte DES block, and
            // decrypts back with the Chinese intact.
            string secret = BEncryptDecrypt.BEncrypt("资产 V2008");
            Assert.Matches("^[0-9A-F]{16,}$", secret);
            Assert.Equal("资产 V2008", BEncryptDecrypt.BDecrypt(secret));
            // For a fixed key the output is deterministic: the same input gives the same hex both
            // times.
            Assert.Equal(BEncryptDecrypt.BEncrypt("x", "ABCDEFGH"), BEncryptDecrypt.BEncrypt("x", "ABCDEFGH"));
            // Decrypting with another key, or encrypting with a key shorter than eight characters,
            // returns the text "ERROR" instead of throwing.
            Assert.Equal("ERROR", BEncryptDecrypt.BDecrypt(secret, "WRONGKEY"));
            Assert.Equal("ERROR", BEncryptDecrypt.BEncrypt("x", "SHORT"));
        }

        [Fact]
        public void SqlBuildersQuoteAndJoinTheFields()
        {
            // BSqlType 0 builds an insert and 1 an update; a third argument of "numeric" leaves
            // the value unquoted, while others are quoted with single quotes doubled, so O'Brien
            // becomes 'O''Brien'.
            var access = new BASQLBuilder { BTable = "TAsset", BSqlType = 0 };
            access.BAddField("FName", "O'Brien", "");
            access.BAddField("FCount", "3", "numeric");
            Assert.Equal("insert into TAsset (FName,FCount) values ('O''Brien',3)", access.BGetSql());
            var accessUpdate = new BASQLBuilder { BTable = "TAsset", BSqlType = 1, BWhere = "FID=1" };
            accessUpdate.BAddField("FName", "桌", "");
            accessUpdate.BAddField("FCount", "2", "numeric");
            Assert.Equal("update TAsset set FName='桌',FCount=2 Where FID=1", accessUpdate.BGetSql());

            // BSSQLBuilder's BAddField takes no type, so every value is quoted, the count
            // included: FCount='2'.
            var server = new BSSQLBuilder { BTable = "TAsset", BSqlType = 1, BWhere = "FID=1" };
            server.BAddField("FName", "桌");
            server.BAddField("FCount", "2");
            Assert.Equal("update TAsset set FName='桌',FCount='2' Where FID=1", server.BGetSql());

            // With no BSqlType set and null values the builder writes a select list; with no
            // BWhere, the expected text has two spaces before Order by.
            var select = new BSSQLBuilder { BTable = "TAsset", BOrder = "FID desc" };
            select.BAddField("FID", null);
            select.BAddField("FName", null);
            Assert.Equal("select FID,FName from TAsset  Order by FID desc", select.BGetSql());
        }

        [Fact]
        public void WebControlsRenderTheirScripts()
        {
            var html = WebHost.Render((page, form) =>
            {
                // The button sits inside a naming container, so its client id gains the prefix
                // part_, which the default-button script must use.
                var part = new System.Web.UI.UserControl { ID = "part" };
                form.Controls.Add(part);
                part.Controls.Add(new BDefaultButton { ID = "btnSave", Text = "保存" });
                var css = new BCssButton { ID = "btnCheck", Text = "提交", BCssMouseOver = "IBOver", BButtonWidth = 80 };
                // BCssButton wraps the existing onclick: if it returns false the click stops,
                // otherwise the button disables itself and posts back, blocking a second
                // submission.
                css.Attributes.Add("onclick", "return FormValidateAsset();");
                form.Controls.Add(css);
                var del = new BMendLinkButton { ID = "lnkDel" };
                // The text is assigned only in PreRender, checking that the link renders text set
                // late in the life cycle.
                del.PreRender += delegate { del.Text = "删除"; };
                form.Controls.Add(del);
                // BFocusToControl names the control that receives focus from the text box; the id
                // goes into the script as given, without a prefix.
                form.Controls.Add(new BMendTextBox { ID = "txtName", BFocusToControl = "btnSave" });
            });
            // BDefaultButton hooks the page's keypress and clicks part_btnSave by its client id.
            Assert.Contains("document.body.onkeypress = keyPressed;", html);
            Assert.Contains("document.getElementById(\"part_btnSave\").click();", html);
            Assert.Contains("onclick=\"if(FormValidateAsset()==false){return false;} else {this.disabled=true;__doPostBack(&#39;btnCheck&#39;,&#39;&#39;)};\"", html);
            // The CSS button carries class IBDefault and switches to BCssMouseOver on hover;
            // BButtonWidth 80 becomes width:80px.
            Assert.Contains("class=\"IBDefault\" onMouseOver=\"this.className=&#39;IBOver&#39;\"", html);
            Assert.Contains("width:80px;", html);
            Assert.Contains("onclick=\"this.disabled=true;__doPostBack(&#39;lnkDel&#39;,&#39;&#39;);\"", html);
            Assert.Contains(">删除</a>", html);
            // Cuts out the text box's own tag, from its name attribute to the closing />, so the
            // next checks see only its attributes.
            string box = html.Substring(html.IndexOf("name=\"txtName\"", StringComparison.Ordinal));
            box = box.Substring(0, box.IndexOf("/>", StringComparison.Ordinal));
            Assert.Contains("onmouseover=\"javascript:this.focus();this.select()\"", box);
            // First and last positions of onmouseover match, so the attribute is written only
            // once.
            Assert.Equal(box.IndexOf("onmouseover", StringComparison.Ordinal), box.LastIndexOf("onmouseover", StringComparison.Ordinal));
            Assert.Contains("document.getElementById(&#39;btnSave&#39;).focus();", box);
        }

        [Fact]
        public void CookieHelperRoundTripsThroughTheNextRequest()
        {
            var context = WebHost.Begin("Default.aspx", new StringWriter());
            // The value holds a semicolon, a space and Chinese characters; the raw response value
            // is sent back as the Cookie header of a second request, and BGetCookie must restore
            // the original text.
            new BOptCookie().BSetCookie("Visit", "a;b 中");
            string sent = context.Response.Cookies["Visit"].Value;

            WebHost.Begin("Default.aspx", new StringWriter(), "Visit=" + sent);
            var cookie = new BOptCookie();
            Assert.Equal("a;b 中", cookie.BGetCookie("Visit"));
            // A cookie the request lacks reads as an empty string, not null.
            Assert.Equal("", cookie.BGetCookie("Other"));
        }

        /// <summary>
        /// Two rows of name and count, both columns strings, shared by the Excel facts.
        /// </summary>
        static DataTable Assets()
        {
            var table = new DataTable();
            table.Columns.Add("FName");
            table.Columns.Add("FCount");
            table.Rows.Add("办公桌", "12");
            table.Rows.Add("投影仪", "3");
            return table;
        }

        // The export writes a file under the application and a script that opens Download.aspx with
        // its path; the file is read where that script points.
        static string Exported(StringWriter output)
        {
            // Takes the text between FileName= and the next &, URL-decodes it into a path, checks
            // it lies under the application root, and reads the file as GB2312.
            string script = output.ToString();
            int at = script.IndexOf("FileName=", StringComparison.Ordinal) + "FileName=".Length;
            string path = HttpUtility.UrlDecode(script.Substring(at, script.IndexOf('&', at) - at));
            Assert.StartsWith(WebHost.Root, path);
            return File.ReadAllText(path, Encoding.GetEncoding("GB2312"));
        }

        [Fact]
        public void ExcelExportOfAGrid()
        {
            var output = new StringWriter();
            var context = WebHost.Begin("List.aspx", output);
            var grid = new GridView { AutoGenerateColumns = false, AllowPaging = true };
            grid.Columns.Add(new BoundField { DataField = "FName", HeaderText = "名称" });
            grid.Columns.Add(new BoundField { DataField = "FCount", HeaderText = "数量" });
            // The template column holds whitespace and a check box; the expected cell is empty, so
            // such controls add no text.
            grid.Columns.Add(new TemplateField { HeaderText = "选择", ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(cell =>
            {
                cell.Controls.Add(new System.Web.UI.LiteralControl("\n    "));
                cell.Controls.Add(new CheckBox());
            }) });
            // Every cell gets number format @, so Excel keeps values as text; the header row is
            // bold.
            BOptExcel.BGridViewToExcel(grid, Assets(), "资产.xls");
            context.Response.Flush();
            string xls = Exported(output);
            Assert.Contains("<tr style='font-weight:bold'><td style='vnd.ms-excel.numberformat:@'>名称</td><td style='vnd.ms-excel.numberformat:@'>数量</td><td style='vnd.ms-excel.numberformat:@'>选择</td></tr>", xls);
            Assert.Contains("<tr><td style='vnd.ms-excel.numberformat:@'>投影仪</td><td style='vnd.ms-excel.numberformat:@'>3</td><td style='vnd.ms-excel.numberformat:@'></td></tr>", xls);
        }

        [Fact]
        public void ExcelExportOfADataTable()
        {
            var output = new StringWriter();
            var context = WebHost.Begin("List.aspx", output);
            // With no sheet name the file is written under the application with a download script;
            // each line ends with a tab and is followed by an empty line.
            new BOptExcel().BCreateExcel("资产.xls", Assets());
            context.Response.Flush();
            Assert.Equal("FName\tFCount\t\n\n办公桌\t12\t\n\n投影仪\t3\t\n\n", Exported(output).Replace("\r", ""));

            string workbook = Temp("资产.xls");
            // With a sheet name the file goes straight to the given path, without trailing tabs or
            // empty lines.
            new BOptExcel().BCreateExcel(workbook, "资产", Assets());
            // Read with File.ReadAllText's default decoding, unlike the GB2312 read of the
            // exported file.
            Assert.Equal("FName\tFCount\n办公桌\t12\n投影仪\t3\n", File.ReadAllText(workbook));
            File.Delete(workbook);
        }

        [Fact]
        public void TextFilesAreWrittenAndReadInGb2312()
        {
            string path = Temp("lines.txt");
            var txt = new BOptTXTFile();
            // Both calls return true on success; the two lines of the array and then "ab" end up
            // in that order.
            Assert.True(txt.BAppendTextFile(path, new[] { "中文", "第二行" }, false));
            Assert.True(txt.BAppendTextFile(path, "ab", true));
            // The first bytes are checked raw, so the file starts with the text itself, two bytes
            // per Chinese character, with no byte-order mark.
            Assert.Equal(new byte[] { 0xD6, 0xD0, 0xCE, 0xC4 }, new ArraySegment<byte>(File.ReadAllBytes(path), 0, 4));
            // BReadTextFileSAry returns an array of 20 entries: the three lines read, then null in
            // the unused slots.
            string[] lines = txt.BReadTextFileSAry(path);
            Assert.Equal(new[] { "中文", "第二行", "ab", null }, new ArraySegment<string>(lines, 0, 4));
            Assert.Equal(20, lines.Length);
            // BReadTextFileS joins the lines, each followed by \n.
            Assert.Equal("中文\n第二行\nab\n", txt.BReadTextFileS(path));
            File.Delete(path);
        }

        [Fact]
        public void DirectoryListingTakesTheFilesOfTheType()
        {
            string folder = Temp("files");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "a.txt"), "");
            File.WriteAllText(Path.Combine(folder, "README"), "");
            // The type is an extension without the dot; the file with no extension is left out,
            // and the result holds bare file names, not paths.
            Assert.Equal(new[] { "a.txt" }, BDirectoryFile.BGetDirectoryFile(folder, "txt", false));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RegistryHelperUsesMonosRegistry()
        {
            var reg = new BOptReg("HKEY_CURRENT_USER");
            // A random key name keeps runs from meeting each other's keys.
            string key = @"Software\DaldanixTests\" + Guid.NewGuid().ToString("N");
            Assert.False(reg.BIsExist(key));
            // Failures come back as false, not exceptions: setting a value under a missing key
            // fails until BCreateRegKey makes the key.
            Assert.False(reg.BSetRegVal(key, "Unit", "示例大学"));
            Assert.NotNull(reg.BCreateRegKey(key));
            Assert.True(reg.BSetRegVal(key, "Unit", "示例大学"));
            Assert.Equal("示例大学", reg.BGetRegVal(key, "Unit", ""));
            Assert.True(reg.BDelRegKeyVal(key, "Unit"));
            // After deletion the default given as the third argument comes back.
            Assert.Equal("none", reg.BGetRegVal(key, "Unit", "none"));
            Assert.True(reg.BDelRegSubKeyTree(key));
            Assert.False(reg.BIsExist(key));
        }

        [Fact]
        public void OnlineUsersBeyondTheLicensedNumberAreRefused()
        {
            string now = DateTime.Now.ToString();
            // One distinct user passes here: adding u1 twice still passes, a second name fails,
            // and removing it passes again.
            BCommValue.AddUser("u1", now);
            Assert.True(BCommValue.ValidateUser());
            BCommValue.AddUser("u1", now);
            Assert.True(BCommValue.ValidateUser());
            BCommValue.AddUser("u2", now);
            Assert.False(BCommValue.ValidateUser());
            BCommValue.DelUser("u2");
            Assert.True(BCommValue.ValidateUser());
            BCommValue.AddUser("u3", DateTime.Now.AddHours(-3).ToString());
            // After ClearUser the count is back within the limit, so the three-hour-old u3 is
            // gone.
            BCommValue.ClearUser();
            Assert.True(BCommValue.ValidateUser());
            // Removes u1 so the shared static list does not carry it into other facts.
            BCommValue.DelUser("u1");
        }

        [Fact]
        public void DataAccessOnAnAddPageStopsUnlicensed()
        {
            var output = new StringWriter();
            // On a page named AssetAdd.aspx, BSDataAccess's constructor writes the unlicensed
            // message with error code 200 to the response.
            var context = WebHost.Begin("AssetAdd.aspx", output);
            new BSDataAccess();
            context.Response.Flush();
            Assert.Contains("3、您使用的为非授权版本", output.ToString());
            Assert.Contains("错误代码:200", output.ToString());
        }

        [Fact]
        public void DataAccessWithoutItsServerReportsTheFailure()
        {
            // A connection string given to the constructor, a server that does not answer, and a
            // mistyped connection string to test.
            WebHost.Begin("List.aspx", new StringWriter());
            // Port 1 on loopback with a two-second timeout, so each connection attempt fails
            // quickly.
            const string none = "Data Source=127.0.0.1,1;Connect Timeout=2";
            var access = new BSDDataAccess(none);
            // A failed select gives an empty view rather than an exception, and the connection
            // test gives false.
            Assert.Empty(access.BSelectDataView("select FID from TAsset"));
            Assert.False(access.BConnectionTest("server"));
            var shared = new BSDataAccess { BConnectionString = none };
            Assert.Empty(shared.BSelectDataView("select FID from TAsset"));
            // BInsertData reports the failure as -1.
            Assert.Equal(-1, shared.BInsertData("insert into TAsset (FName) values ('桌')"));
            Assert.False(shared.BConnectionTest("server"));
        }

        [Fact]
        public void MailGoesToTheSmtpServerOnThisMachine()
        {
            // The site's <system.net><mailSettings><smtp><network host=... port=...> setting, here a
            // listener on this machine; first with nothing listening on the port.
            var network = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network;
            // Port 0 lets the system pick a free port; stopping the listener at once leaves a port
            // where nothing listens.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            network.Host = "127.0.0.1";
            network.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var mail = new BMail();
            // With no server the send returns error text; an empty string means success.
            Assert.NotEqual("", mail.MailSend("sender", "admin", "pwd", "无人接收", "正文"));

            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            network.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // A minimal SMTP server on a background task: it greets with 220, answers 354 to DATA,
            // 250 to the lone dot and to any other command, 221 to QUIT and then stops, returning
            // every line it read.
            var received = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    var all = new StringBuilder();
                    bool data = false;
                    writer.WriteLine("220 test");
                    for (string line; (line = reader.ReadLine()) != null; all.AppendLine(line))
                    {
                        // Inside DATA, lines are only recorded until the lone dot.
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } }
                        else if (line == "DATA") { data = true; writer.WriteLine("354 go on"); }
                        else if (line == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                    return all.ToString();
                }
            });
            try
            {
                // The envelope lines show the sender and recipient names completed with a fixed
                // mail domain by BMail.
                Assert.Equal("", mail.MailSend("sender", "admin", "pwd", "资产报告", "本月新增 3 件"));
                // Result waits until QUIT, so the whole session is there to check.
                string session = received.Result;
                Assert.Contains("MAIL FROM:<sender@126.com>", session);
                Assert.Contains("RCPT TO:<admin@126.com>", session);
            }
            finally
            {
                // Stopping in finally frees the port even when an assert fails.
                listener.Stop();
            }
        }

        [Fact]
        public void IniFilesGoThroughTheKernel32StandIn()
        {
            string path = Temp("settings.ini");
            // Writing the same key again replaces its value in place, and sections keep the order
            // in which they were first written.
            BOptIniFile.BWriteValue("Server", "Host", "127.0.0.1", path);
            BOptIniFile.BWriteValue("Client", "Name", "资产", path);
            BOptIniFile.BWriteValue("Server", "Host", "localhost", path);
            Assert.Equal("[Server]\nHost=localhost\n[Client]\nName=资产\n", File.ReadAllText(path));
            Assert.Equal("资产", BOptIniFile.BReadValue("Client", "Name", path));
            // A missing key reads as an empty string.
            Assert.Equal("", BOptIniFile.BReadValue("Client", "None", path));
            File.Delete(path);
        }

        [Fact]
        public void RarArchivesGoThroughTheWinRarStandIn()
        {
            // A RAR 4 archive holding readme.txt, stored uncompressed.
            string rar = Temp("a.rar"), folder = Temp("out");
            File.WriteAllBytes(rar, Convert.FromBase64String("UmFyIRoHAM+QcwAADQAAAAAAAADqRXQAgCoAEAAAABAAAAADxpjQCwAAjVsUMAoApIEAAHJlYWRtZS50eHTop6PljovmiJDlip8gb2sKxD17AEAHAA=="));
            BOptRAR.BWinRARFilePath = "";
            // With an empty path, MDecompressRAR returns a prompt to set the extractor's path and
            // extracts nothing.
            Assert.Equal("请先设置WinRAR.EXE文件的路径！", BOptRAR.MDecompressRAR(rar, folder));
            // The extractor is looked up in a WinRAR folder beside the test assembly.
            BOptRAR.BWinRARFilePath = Path.Combine(Path.GetDirectoryName(typeof(FrameBasicTests).Assembly.Location), "WinRAR");
            // Success returns an empty string, and the archive's file appears in the target
            // folder.
            Assert.Equal("", BOptRAR.MDecompressRAR(rar, folder));
            Assert.Equal("解压成功 ok\n", File.ReadAllText(Path.Combine(folder, "readme.txt")));
            // A missing archive gives a message that begins with the extraction-error text.
            Assert.StartsWith("压缩文件在解压缩的过程中出现了错误！", BOptRAR.MDecompressRAR(Temp("none.rar"), folder));
            File.Delete(rar);
            Directory.Delete(folder, true);
        }
    }
}
