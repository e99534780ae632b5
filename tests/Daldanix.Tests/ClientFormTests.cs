/*
 * Drives the chat client's friend, room, create-room and search forms by invoking their private
 * handlers through reflection, against a TestServer with logged-in test clients. Global.MsgClient
 * is pointed at one client at a time, so each form sends as that user. Results are checked on the
 * other client with Expect, or with Wait when nothing should arrive. Each test calls ResetClient
 * first so static Global state from earlier tests does not leak in. Global.MsgClient must be
 * switched to the acting user before that user's form is clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DaldaNix;
using Xunit;
using static Daldanix.Tests.ClientTests;

namespace Daldanix.Tests
{
    /// <summary>
    /// The client's forms for friends and rooms, through their own handlers and MsgClient against the server.
    /// </summary>
    public class ClientFormTests
    {
        /// <summary>
        /// Passes a null sender and EventArgs.Empty, so the handler must not depend on its sender.
        /// </summary>
        static void Click(Form f, string handler)
        {
            Call(f, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// addCondition and invite go unchanged into the room info. The new room's ID is read from
        /// the From field of the server's RecivedCreateRoom reply, so admin must not be waiting on
        /// another create at the same time.
        /// </summary>
        static uint CreateRoom(Client admin, byte addCondition, string invite = null)
        {
            admin.Msg.CreateRoom(new P.RoomBaseInfo { RoomName = "room", AddCondition = addCondition, InviteUsers = invite });
            return admin.Expect("RecivedCreateRoom").From;
        }

        [Fact]
        public void AReviewedFriendRequestAndRoomRequestSentFromTheAddFormAreAgreedInTheAnswerForm()
        {
            using (var server = new TestServer())
            using (var a = server.Login("alice"))
            using (var b = server.Login("bob"))
            {
                ResetClient();
                // Bob acts first, so alice should get a request carrying bob's ID and the attached
                // text "hi".
                Global.MsgClient = b.Msg;
                var add = new FormAddFriendorRoom(new P.QueryUser { UserID = a.ID, UserName = "alice" });
                Field<TextBox>(add, "textBoxMsg").Text = "hi";
                Click(add, "butSend_Click");
                var request = (P.InviteMsg)a.Expect("RecivedRequestAddFriend").Obj;
                Assert.Equal(new object[] { b.ID, "hi" }, new object[] { request.UserID, request.AttachMsg });
                // Alice answers from the respond form, and agreeing should send both sides a
                // friend list: bob's is expected first, then alice's.
                Global.MsgClient = a.Msg;
                Click(new FormRespondAddFriendorRoom(FormRespondAddFriendorRoom.AddType.RequestAddFriend, request), "butAgree_Click");
                b.Expect("RecivedFriendBaseInfos");
                a.Expect("RecivedFriendBaseInfos");

                // The room is made with addCondition 1, and bob's join request goes to alice for
                // agreement in the same way as the friend request.
                uint room = CreateRoom(a, 1);
                Global.MsgClient = b.Msg;
                Click(new FormAddFriendorRoom(new P.QueryRoom { RoomID = room, RoomName = "room" }), "butSend_Click");
                request = (P.InviteMsg)a.Expect("RecivedRequestAddRoom").Obj;
                Assert.Equal(new object[] { room, b.ID }, new object[] { request.RoomID, request.UserID });
                Global.MsgClient = a.Msg;
                Click(new FormRespondAddFriendorRoom(FormRespondAddFriendorRoom.AddType.RequestAddRoom, request), "butAgree_Click");
                // The predicate skips any room list that does not contain the new room.
                b.Expect("RecivedRoomBaseInfos", e => ((List<object>)e.Obj).Exists(o => ((P.RoomBaseInfo)o).RoomID == room));
            }
        }

        [Fact]
        public void RoomSettingsGoOutAsServerCommandsForTheirRoomAndReachTheOtherMembers()
        {
            using (var server = new TestServer())
            using (var a = server.Login("alice"))
            using (var b = server.Login("bob"))
            {
                ResetClient();
                // Bob's ID is given as the invite list when the room is created.
                uint room = CreateRoom(a, 0, b.ID.ToString());
                // The client-side room is filled into Global.Rooms by hand, with alice as admin
                // and bob as member, because ShowFormSetRoom is given only the room ID.
                var exRoom = new ExRoom();
                exRoom.BaseInfo = new P.RoomBaseInfo { RoomID = room, RoomName = "room", CreateUserID = a.ID };
                exRoom.AddUser(new P.RoomUser { RoomID = room, UserID = a.ID, Admin = true });
                exRoom.AddUser(new P.RoomUser { RoomID = room, UserID = b.ID });
                Global.Rooms.Add(room, exRoom);
                Global.MsgClient = a.Msg;
                Global.ShowFormSetRoom(room);
                FormSetRoom f = Global.GetFormSetRoom(room);
                try
                {
                    // Each command goes through the form's own message hook with its payload. The
                    // notice bob receives should carry this room's ID and the given values.
                    Call(f, "OnCreateMsgAfter", DaldaNix.CommandType.设置群用户, new P.RoomUser { UserID = b.ID, Admin = true });
                    var admin = (P.RoomUser)b.Expect("RecivedSetRoomManger").Obj;
                    Assert.Equal(new object[] { room, b.ID, true }, new object[] { admin.RoomID, admin.UserID, admin.Admin });
                    Call(f, "OnCreateMsgAfter", DaldaNix.CommandType.编辑群名片, new P.RoomUser { UserID = b.ID, UserCard = "B" });
                    Assert.Equal("B", ((P.RoomUser)b.Expect("RecivedSetRoomUserCard").Obj).UserCard);
                    Call(f, "OnCreateMsgAfter", DaldaNix.CommandType.编辑群基础信息, new P.RoomBaseInfo { RoomID = room, RoomName = "renamed" });
                    Assert.Equal("renamed", ((P.RoomBaseInfo)b.Expect("RecivedSetRoomBaseInfo").Obj).RoomName);
                    // Removing bob should reach him as RecivedExitRoom for this room.
                    Call(f, "OnCreateMsgAfter", DaldaNix.CommandType.删除群用户, new P.RoomUser { UserID = b.ID });
                    Assert.Equal(room, ((P.RoomUser)b.Expect("RecivedExitRoom").Obj).RoomID);
                }
                finally
                {
                    // Closing in finally keeps a failed assertion from leaving the form open for
                    // later tests.
                    f.Close();
                }
            }
        }

        [Fact]
        public void CreatingARoomWithoutANameAndSearchingForNobodySendAndFindNothing()
        {
            using (var server = new TestServer())
            using (var a = server.Login("alice"))
            {
                ResetClient();
                Global.MsgClient = a.Msg;
                var shown = new List<string>();
                using (var create = new FormCreateRoom())
                {
                    // A name of only spaces should be refused with a message box before anything
                    // is sent.
                    Field<Control>(create, "textBoxRoomName").Text = "  ";
                    // The click is passed as start so that it runs after Pump's timer is running;
                    // a box the handler opens is then closed, and its text recorded, even while
                    // the click is still inside the box's loop.
                    Pump(() => shown.Count > 0, shown, start: () => Click(create, "ButSend_Click"));
                    Assert.Contains("请输入群名称", shown[0]);
                    // A second of silence from the server shows that no create request went out.
                    Assert.Null(a.Wait("RecivedCreateRoom", null, 1000));
                }

                using (var query = new FormQuery())
                {
                    // The form's query event is wired to the client by hand here.
                    query.CreateMsgAfter += (s, q) => Global.MsgClient.Query(q);
                    Field<Control>(query, "textBoxUserName").Text = "nobody";
                    Click(query, "cmdFindUsers_Click");
                    Control find = Field<Control>(query, "cmdFindUsers");
                    // The find button is disabled while the search runs, so pumping until it is
                    // enabled again waits for the search to end.
                    Assert.False(find.Enabled);
                    Pump(() => find.Enabled);
                    // For a name nobody has, no result notice should arrive and the user list
                    // should stay empty.
                    Assert.Null(a.Wait("RecivedQueryUsers", null, 100));
                    Assert.Empty(Field<ListView>(query, "ListViewUsers").Items);
                }
            }
        }
    }
}
