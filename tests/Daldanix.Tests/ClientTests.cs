/*
 * Tests client-side state: Global's room lookups and tray message queue, the saved-login menu, and
 * FormMain's full flow of login, receiving, opening from the tray and sending, against a
 * TestServer. It also holds the helpers ClientFormTests imports statically. ResetClient clears the
 * static Global state. Field and Call reach private members by reflection. Pump runs the Windows
 * Forms message loop on the test thread until a condition holds, closing and recording any message
 * boxes on the way. Global is static and shared, so every test starts with ResetClient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Daldanix.APPClient;
using Daldanix.Enum;
using DaldaNix;
using DaldaNix.SQLiteData;
using Xunit;

namespace Daldanix.Tests
{
    /// <summary>
    /// The client's local records, Global's lookups and tray queue, and FormMain's login against the server.
    /// </summary>
    public class ClientTests
    {
        /// <summary>
        /// Fresh client state: the static lists of Global and the default record database in the working directory.
        /// </summary>
        internal static void ResetClient()
        {
            // Global's collections are replaced with new empty ones, and RecMsgs is cleared, so
            // objects left by one test are not seen by the next.
            Global.loginInfo = new P.LoginInfo();
            Global.Users = new Dictionary<uint, ExUser>();
            Global.Rooms = new Dictionary<uint, ExRoom>();
            Global.Groups = new Dictionary<int, ExGroup>();
            Global.RoomGroups = new Dictionary<int, ExGroup>();
            Global.RecMsgs.Clear();
            // FormMain's test sets this path again after its form is gone, before it reads the
            // saved logins.
            SQLiteDBHelper.connectionString = "data source=Record.db";
        }

        internal static T Field<T>(object o, string name)
        {
            // Only instance fields declared on the runtime type are found, public or not, so a
            // private field of a base class is not. A wrong name gives a NullReferenceException,
            // and a wrong T gives an InvalidCastException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        internal static void Call(object o, string name, params object[] args)
        {
            // The method is found the same way. An overloaded name makes GetMethod throw
            // AmbiguousMatchException, and an exception thrown inside the method comes out wrapped
            // in TargetInvocationException.
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Runs the UI until done; message boxes that open meanwhile are closed and their text kept in Shown.
        /// </summary>
        internal static void Pump(Func<bool> done, List<string> shown = null, int ms = 10000, Action start = null)
        {
            // The deadline is fixed on entry, so start and the loop share the whole ms budget, 10
            // seconds by default.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // A Forms timer ticks through this thread's message loop, so it also runs inside a
            // modal box's own loop. That is how a box opened by start or by a handler gets closed.
            using (var closer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                closer.Tick += (s, e) =>
                {
                    // ToList copies OpenForms first, because closing a form changes the collection
                    // while it is being walked.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.GetType().Name.Contains("MessageBox"))
                        {
                            if (shown != null)
                                shown.Add(string.Join("|", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                                    .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f))));
                            f.Close();
                        }
                };
                closer.Start();
                // start runs after the timer has started, so a modal box it opens is already
                // covered.
                if (start != null) start();
                while (!done())
                {
                    // On timeout the test fails here instead of hanging.
                    Assert.True(DateTime.Now < end, "timed out");
                    // DoEvents runs queued messages on this thread, such as Invoke calls from
                    // other threads, between checks of done.
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
        }

        [Fact]
        public void HoveringTheDeleteMarkOfASavedLoginShowsItsTip()
        {
            using (new TempDir())
            using (var form = new Form())
            {
                ResetClient();
                // The saved login becomes the first item of the panel's menu.
                OpeRecordDB.SaveAuth(new P.LoginInfo { UserID = "10000", UserName = "alice" });
                var login = new DaldaNix.Controls.PanelLogin();
                form.Controls.Add(login);
                form.Show();
                login.LoadLoginUsers();
                var menu = Field<ContextMenuStrip>(login, "cMenu");
                menu.Show(login, 0, 0);
                var item = menu.Items[0];
                // The mouse is put 16 pixels left of the item's right edge, at half its height.
                // For example, a 100-wide, 22-high item gives the point (84, 11).
                Call(login, "item_MouseMove", item, new MouseEventArgs(MouseButtons.None, 0, item.Width - 16, item.Height / 2, 0));
                Assert.True(Field<bool>(login, "IsToopTipShow"));
                menu.Close();
            }
        }

        [Fact]
        public void GlobalFindsRoomMembersAndCreatorAndKeepsOneTrayEntryPerSource()
        {
            ResetClient();
            var room = new ExRoom();
            // Room 100000 has creator 10000, who is not added as a member, and one admin member,
            // 10001.
            room.BaseInfo.RoomID = 100000;
            room.BaseInfo.CreateUserID = 10000;
            room.AddUser(new P.RoomUser { UserID = 10001, Admin = true });
            Global.Rooms.Add(100000, room);
            Assert.True(Global.GetRoomUser(100000, 10001).Admin);
            // An unknown member or an unknown room gives null rather than throwing.
            Assert.Null(Global.GetRoomUser(100000, 10002));
            Assert.Null(Global.GetRoomUser(100001, 10001));
            Assert.True(Global.IsRoomCreater(100000, 10000));
            // Being a member, even an admin, does not make 10001 the creator.
            Assert.False(Global.IsRoomCreater(100000, 10001));
            // Users was emptied by ResetClient, so 10001 is not found even though he is in a room.
            Assert.Null(Global.GetUser(10001));

            // Two user messages and one friend request from 10001 should leave two entries: the
            // user messages merged with count 2, then the request with count 1.
            Global.AddRecMsgs(10001, MsgType.userMsg, null, "a");
            Global.AddRecMsgs(10001, MsgType.userMsg, new System.Drawing.Bitmap(20, 20), "b");
            Global.AddRecMsgs(10001, MsgType.requestAddFriend, null, "c");
            Assert.Equal(new[] { 2, 1 }, Global.RecMsgs.Select(r => r.msgCount));
            // The merged entry should show the later text, "b". The request entry should have an
            // image even though null was passed for it.
            Assert.Equal("b", Global.RecMsgs[0].Tag);
            Assert.NotNull(Global.RecMsgs[1].image);
        }

        [Fact]
        public void FormMainLogsInShowsItsUserQueuesAMessageForAClosedChatAndOpensItFromTheTray()
        {
            using (var server = new TestServer())
            using (var friend = server.Login("bob"))
            {
                ResetClient();
                // Alice is registered but not logged in, because FormMain must log her in itself.
                uint id = server.Register("alice", "alicepw");
                var form = new FormMain();
                // The form's private client is replaced with one aimed at the test server's ports
                // before IniMsgClient is called, so it works on this client.
                typeof(FormMain).GetField("Client", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(form, new MsgClient("127.0.0.1", server.AgentPort) { RegisterPort = server.RegisterPort });
                Call(form, "IniMsgClient");
                var shown = new List<string>();
                try
                {
                    form.Show();
                    var login = Field<DaldaNix.Controls.PanelLogin>(form, "pLogin");
                    Field<Control>(login, "textBoxUserID").Text = id.ToString();
                    // A wrong password should first bring a message box with the expected text,
                    // which Pump closes.
                    Field<Control>(login, "textBoxPassword").Text = "wrong";
                    Call(login, "butLogin_Click", null, EventArgs.Empty);
                    Pump(() => shown.Count > 0, shown);
                    Assert.Contains("登录失败", shown[0]);

                    Field<Control>(login, "textBoxPassword").Text = "alicepw";
                    // Saving the password should store the login, which is checked against the
                    // record database at the end.
                    Field<CheckBox>(login, "checkBoxSavePwd").Checked = true;
                    Call(login, "butLogin_Click", null, EventArgs.Empty);
                    // The title panel becoming visible marks a finished login.
                    Pump(() => Field<Panel>(form, "panelTitle").Visible, shown);
                    Assert.Equal("alice(" + id + ")", Field<Label>(form, "labelUserName").Text);

                    // Bob has no chat window open, so his message should only be queued in RecMsgs
                    // and flag his toolbox item.
                    friend.Msg.SendMessage(new P.Message { Content = "hello alice" }, id);
                    Pump(() => Global.RecMsgs.Count > 0, shown);
                    ExUser bob = Global.GetUser(friend.ID);
                    Assert.True(bob.formTalk == null && bob.ToolboxItem.HaveMessage);

                    // Clicking the tray icon should open bob's chat and empty the queue. The
                    // message should show in the record with its first character in blue.
                    Call(form, "notifyIcon1_Click", null, EventArgs.Empty);
                    Assert.Empty(Global.RecMsgs);
                    var record = Field<Control>(Field<DaldaNix.Controls.PanelMessage>(bob.formTalk, "panelMessage1"), "TextRecord");
                    Assert.Contains("hello alice", record.Text);
                    ((RichTextBox)record).Select(0, 1);
                    Assert.Equal(System.Drawing.Color.Blue.ToArgb(), ((RichTextBox)record).SelectionColor.ToArgb());

                    var panel = Field<DaldaNix.Controls.PanelMessage>(bob.formTalk, "panelMessage1");
                    var input = Field<IMLibrary.Controls.RichTextBox.MyExtRichTextBox>(panel, "TextSend");
                    // Text, a space and two images go into the send box. The message sent should
                    // carry "hi" and the ImageInfo "2,0;3,1;".
                    input.AppendText("hi ");
                    input.AddImage("0", new System.Drawing.Bitmap(16, 16));
                    input.AppendText(" ");
                    input.AddImage("1", new System.Drawing.Bitmap(16, 16));
                    // A done that is already true makes Pump run SendMsg once with message boxes
                    // watched, so an error box would be recorded in shown.
                    Pump(() => true, shown, start: panel.SendMsg);
                    var got = (P.Message)friend.Expect("RecivedUserMsg").Obj;
                    Assert.Equal(new object[] { id, "hi", "2,0;3,1;" }, new object[] { got.From, got.Content, got.ImageInfo });
                    Assert.Empty(input.GetExistImageMD5s());
                    panel.MsgToRichTextBox(got);
                    // Feeding the received copy back should show "hi" on two lines of the record.
                    // shown should still hold only the failed-login box.
                    Assert.Equal(2, record.Text.Split('\n').Count(line => line.Trim() == "hi")); // sent and received, no error shown
                    Assert.Single(shown);
                }
                finally
                {
                    form.Close();
                    form.Dispose();
                }
                SQLiteDBHelper.connectionString = "data source=Record.db";
                // Ids then names are compared together, so [id, "alice"] means exactly one saved
                // login, alice's.
                Assert.Equal(new[] { id.ToString(), "alice" }, OpeRecordDB.GetLoginInfos().Select(l => l.UserID).Concat(OpeRecordDB.GetLoginInfos().Select(l => l.UserName)));
            }
        }
    }
}
