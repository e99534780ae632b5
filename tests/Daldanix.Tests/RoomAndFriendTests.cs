/*
 * End-to-end tests of friend requests and chat rooms against a running TestServer. Client wrappers
 * log in over the network and wait for named events. Each test registers and logs in users and
 * sends commands through a client's Msg object. It then checks the events each client receives,
 * the database through DBO, and the server's in-memory Cache. An absent event is asserted by Wait
 * returning null after its timeout, so each such check adds that delay to the test.
 */
using System.Collections.Generic;
using System.Linq;
using Daldanix.Enum;
using Daldanix.Server;
using Daldanix.Server.MemoryObject;
using Xunit;

namespace Daldanix.Tests
{
    public class RoomAndFriendTests
    {
        /// <summary>
        /// A new user whose add condition (0 review, 1 anyone, 2 nobody, as the agent reads it) is set before login.
        /// </summary>
        static Client Login(TestServer server, string name, int addCondition = 0)
        {
            // The password is the name plus "pw", a pattern the tests repeat when they log the
            // same user in again by ID.
            uint id = server.Register(name, name + "pw");
            // The add condition is written straight into the Users row before login, so it is
            // already stored when the session starts.
            DBAccess.Execute("update Users set AddCondition = @p1 where UserID = @p0", id, addCondition);
            return server.Login(id, name + "pw");
        }

        static T One<T>(Daldanix.APPClient.MsgClientEventArgs e)
        {
            // The event object is a list of mixed objects. Single throws unless exactly one item
            // of type T is present, so this helper also asserts the count.
            return ((List<object>)e.Obj).OfType<T>().Single();
        }

        static uint CreateRoom(Client creator, string invitees, byte addCondition = 0)
        {
            // InviteUsers is a comma-separated list of user IDs, or null for a room with no
            // invitees.
            creator.Msg.CreateRoom(new P.RoomBaseInfo { RoomName = "room", InviteUsers = invitees, AddCondition = addCondition });
            // The new room's ID comes back in the From field of the RecivedCreateRoom event.
            return creator.Expect("RecivedCreateRoom").From;
        }

        [Fact]
        public void SearchFindsUsersByNameOrIDOnlineOrNotAndRoomsByName()
        {
            using (var server = new TestServer())
            {
                // "bobby" is registered but never logged in. The first search, for "bob", shows
                // that offline users are found by part of their name.
                uint bob = server.Register("bobby", "x");
                using (var a = server.Login("alice"))
                {
                    a.Msg.Query(new P.Query { QueryClass = P.QueryClass.Friend, NameOrID = "bob" });
                    Assert.Equal(new[] { bob }, ((List<P.QueryUser>)a.Expect("RecivedQueryUsers").Obj).Select(u => u.UserID));
                    // The searcher's own ID is searched as text with ShowType true. The single
                    // result is the searcher, reported with ShowType 1.
                    a.Msg.Query(new P.Query { QueryClass = P.QueryClass.Friend, NameOrID = a.ID.ToString(), ShowType = true });
                    var me = ((List<P.QueryUser>)a.Expect("RecivedQueryUsers").Obj).Single();
                    Assert.Equal(new object[] { "alice", (byte)1 }, new object[] { me.UserName, me.ShowType });
                    // The same name search limited to online users finds no one. The server is
                    // expected to send no reply event at all rather than an empty list.
                    a.Msg.Query(new P.Query { QueryClass = P.QueryClass.Friend, NameOrID = "bob", ShowType = true });
                    Assert.Null(a.Wait("RecivedQueryUsers", null, 1500));

                    // With no invitees the room holds only its creator, which is why UsersCount is
                    // expected to be 1.
                    uint room = CreateRoom(a, null);
                    // "roo" is only part of the room name "room", so room search also matches on
                    // part of the name.
                    a.Msg.Query(new P.Query { QueryClass = P.QueryClass.Room, NameOrID = "roo" });
                    var found = ((List<P.QueryRoom>)a.Expect("RecivedQueryRooms").Obj).Single();
                    Assert.Equal(new object[] { room, 1 }, new object[] { found.RoomID, found.UsersCount });
                }
            }
        }

        [Fact]
        public void AFriendRequestToAnyoneAcceptingMakesBothFriendsAtOnceAndToARefuserDoesNothing()
        {
            using (var server = new TestServer())
            using (var a = Login(server, "alice"))
            using (var b = Login(server, "bob", 1))
            using (var c = Login(server, "carol", 2))
            {
                // Carol's condition 2 refuses everyone, so this request is expected to produce no
                // event and no friendship.
                a.Msg.Send(CommandType.InviteAddFriend, c.ID, new P.InviteMsg { GroupID = -1 });
                // Bob's condition 1 accepts anyone, so both sides get the friend's info and a
                // system message at once, with no request event for bob to answer.
                a.Msg.Send(CommandType.InviteAddFriend, b.ID, new P.InviteMsg { GroupID = -1, RemarkName = "B" });
                Assert.Equal(b.ID, One<P.FriendBaseInfo>(a.Expect("RecivedFriendBaseInfos")).UserID);
                Assert.Equal(a.ID, One<P.FriendBaseInfo>(b.Expect("RecivedFriendBaseInfos")).UserID);
                Assert.True(((P.Message)a.Expect("RecivedUserMsg").Obj).SysMsg);
                Assert.True(((P.Message)b.Expect("RecivedUserMsg").Obj).SysMsg);
                // The RemarkName sent by the inviter is stored on the inviter's own side of the
                // friendship.
                Assert.Equal("B", DBO.GetFriendBaseInfos(a.ID).Single().RemarkName);
                // The 1000 ms wait proves carol never got a request. The empty friend list proves
                // nothing was stored for her.
                Assert.Null(c.Wait("RecivedRequestAddFriend", null, 1000));
                Assert.Empty(DBO.GetFriendBaseInfos(c.ID));
            }
        }

        [Fact]
        public void AFriendRequestToAReviewerWaitsForTheAnswer()
        {
            using (var server = new TestServer())
            using (var a = Login(server, "alice"))
            using (var b = Login(server, "bob"))
            {
                // Bob keeps the default condition 0, so the request is forwarded to him for
                // review.
                a.Msg.Send(CommandType.InviteAddFriend, b.ID, new P.InviteMsg { GroupID = -1, RemarkName = "B", AttachMsg = "hello" });
                var request = b.Expect("RecivedRequestAddFriend");
                // The event's From and the invite's UserID both name the requester, and AttachMsg
                // carries the request text through.
                Assert.Equal(new object[] { a.ID, a.ID, "hello" }, new object[] { request.From, ((P.InviteMsg)request.Obj).UserID, ((P.InviteMsg)request.Obj).AttachMsg });
                // No friendship exists until bob answers.
                Assert.Empty(DBO.GetFriendBaseInfos(a.ID));

                // The answer goes under InviteRejectFriend but carries Result agree, and that
                // agreement completes the friendship for both sides.
                b.Msg.Send(CommandType.InviteRejectFriend, a.ID, new P.InviteMsg { Result = InviteResult.agree, GroupID = -1 });
                a.Expect("RecivedFriendBaseInfos");
                b.Expect("RecivedFriendBaseInfos");
                var friend = DBO.GetFriendBaseInfos(a.ID).Single();
                // The remark name that alice chose in her request is kept after bob agrees.
                Assert.Equal(new object[] { b.ID, "B" }, new object[] { friend.UserID, friend.RemarkName });
            }
        }

        [Fact]
        public void CreateRoomWithInviteesThenRoomChatReachesMembersOnlineAndLaterButNotFromTheBanned()
        {
            using (var server = new TestServer())
            {
                uint carol = server.Register("carol", "pc");
                using (var a = server.Login("alice"))
                using (var b = server.Login("bob"))
                using (var d = server.Login("dave"))
                {
                    // A whitespace-only room name is expected to get no reply at all.
                    a.Msg.CreateRoom(new P.RoomBaseInfo { RoomName = " " });
                    Assert.Null(a.Wait("RecivedCreateRoom", null, 1000));

                    // The invitees include carol, who is offline. With the creator, the three
                    // invitees make the 4 members counted below.
                    uint room = CreateRoom(a, b.ID + "," + carol + "," + d.ID);
                    Assert.Equal("room", One<P.RoomBaseInfo>(b.Expect("RecivedRoomBaseInfos")).RoomName);
                    Assert.Equal(4, DBO.GetRoomUsers(room).Count);
                    // The creator is stored in the cache as the room's admin.
                    Assert.True(Cache.GetRoomUser(room, a.ID).Admin);

                    // Dave is marked banned directly in the cache, skipping any command, before he
                    // tries to speak.
                    Cache.AddUserToRoom(room, new RouterCacheRoomUser { UserID = d.ID, Ban = true });
                    // The banned member's message must not be relayed, so the next room message
                    // that bob receives is alice's.
                    d.Msg.SendRoomMessage(new P.Message { Content = "banned" }, room);
                    a.Msg.SendRoomMessage(new P.Message { Content = "hi all" }, room);
                    var e = b.Expect("RecivedRoomMsg");
                    Assert.Equal(new object[] { a.ID, room, "hi all" }, new object[] { e.From, ((P.Message)e.Obj).RoomID, ((P.Message)e.Obj).Content });
                    // A banned member still receives other members' messages.
                    Assert.Equal("hi all", ((P.Message)d.Expect("RecivedRoomMsg").Obj).Content);
                    // The sender does not get its own room message back.
                    Assert.Null(a.Wait("RecivedRoomMsg", null, 1000));

                    // The member list request needs only the room ID, so the payload is null.
                    b.Msg.Send(CommandType.RoomUserList, room, null);
                    Assert.Equal(4, ((List<object>)b.Expect("RecivedRoomData").Obj).OfType<P.RoomUser>().Count());
                }
                // Carol logs in only after the message was sent and is still expected to receive
                // it, so room messages are kept for members who were offline.
                using (var c = server.Login(carol, "pc"))
                    Assert.Equal("hi all", ((P.Message)c.Expect("RecivedRoomMsg").Obj).Content);
            }
        }

        [Fact]
        public void JoiningAnOpenRoomAReviewedRoomAndAClosedOneAndAnAdminAddingUsers()
        {
            using (var server = new TestServer())
            using (var admin = server.Login("admin"))
            using (var u = server.Login("user"))
            using (var v = server.Login("vera"))
            {
                // The add conditions 0, 1 and 2 give an open room, a room whose joins are reviewed
                // and a closed room.
                uint open = CreateRoom(admin, null, 0), reviewed = CreateRoom(admin, null, 1), closed = CreateRoom(admin, null, 2);

                // Joining the open room is immediate: the joiner gets the room info and a room
                // message tagged with that room, and the membership is stored.
                u.Msg.Send(CommandType.InviteJoinRoom, open, new P.InviteMsg { GroupID = -1 });
                Assert.Equal(open, One<P.RoomBaseInfo>(u.Expect("RecivedRoomBaseInfos")).RoomID);
                Assert.Equal(open, ((P.Message)u.Expect("RecivedRoomMsg").Obj).RoomID);
                Assert.Contains(DBO.GetRoomUsers(open), r => r.UserID == u.ID);

                // The join to the closed room is expected to reach no admin, so the next request
                // the admin sees is the one for the reviewed room.
                u.Msg.Send(CommandType.InviteJoinRoom, closed, new P.InviteMsg { GroupID = -1 });
                u.Msg.Send(CommandType.InviteJoinRoom, reviewed, new P.InviteMsg { UserID = u.ID, GroupID = -1 });
                var request = admin.Expect("RecivedRequestAddRoom");
                Assert.Equal(u.ID, request.From);
                // Vera is not a member of the reviewed room, and her answer is sent before the
                // admin's. The test then expects u to be admitted by the admin's answer.
                v.Msg.Send(CommandType.HandleInviteJoinRoom, reviewed, new P.InviteMsg { UserID = u.ID, Result = InviteResult.agree });
                admin.Msg.Send(CommandType.HandleInviteJoinRoom, reviewed, new P.InviteMsg { UserID = u.ID, Result = InviteResult.agree });
                Assert.Equal(reviewed, One<P.RoomBaseInfo>(u.Expect("RecivedRoomBaseInfos")).RoomID);
                // The earlier join attempt on the closed room left no cached membership.
                Assert.Null(Cache.GetRoomUser(closed, u.ID));

                // u is an ordinary member and the admin is the room's creator. The admin's ID list
                // ends with a trailing comma, which must still yield exactly one invitee.
                u.Msg.InviteAddRoom(reviewed, v.ID.ToString());
                admin.Msg.InviteAddRoom(reviewed, v.ID + ",");
                Assert.Equal(reviewed, One<P.RoomBaseInfo>(v.Expect("RecivedRoomBaseInfos")).RoomID);
                Assert.Equal(v.ID, ((List<object>)admin.Expect("RecivedRoomData").Obj).OfType<P.RoomUser>().Single().UserID);
                // The room's members are the admin, u and vera.
                Assert.Equal(3, DBO.GetRoomUsers(reviewed).Count);
            }
        }

        [Fact]
        public void AnOpenRoomChangedToReviewedSendsTheNextJoinRequestToTheAdminUnderItsNewName()
        {
            using (var server = new TestServer())
            using (var admin = server.Login("admin"))
            using (var u = server.Login("user"))
            {
                uint room = CreateRoom(admin, null, 0);
                // The open room is renamed and switched to reviewed joins. The reply is awaited so
                // that the change has been applied before the join attempt.
                admin.Msg.Send(CommandType.SetRoomBaseInfo, room, new P.RoomBaseInfo { RoomID = room, RoomName = "renamed", AddCondition = 1 });
                admin.Expect("RecivedSetRoomBaseInfo");
                u.Msg.Send(CommandType.InviteJoinRoom, room, new P.InviteMsg { UserID = u.ID, GroupID = -1 });
                // The join request the admin receives carries the new name, so the server reads
                // the room's current info rather than what it held when the room was created.
                Assert.Equal("renamed", ((P.InviteMsg)admin.Expect("RecivedRequestAddRoom").Obj).RoomName);
                Assert.Null(Cache.GetRoomUser(room, u.ID));
            }
        }

        [Fact]
        public void AnAdminEditsTheRoomAndItsMembersAndANonAdminChangesNothing()
        {
            using (var server = new TestServer())
            using (var a = server.Login("alice"))
            using (var b = server.Login("bob"))
            using (var c = server.Login("carol"))
            {
                uint room = CreateRoom(a, b.ID + "," + c.ID);
                b.Expect("RecivedRoomBaseInfos");

                // Bob is not an admin, so both of these commands are expected to change nothing.
                // The room name is later seen as the admin's "new", and carol stays a member until
                // the admin removes her.
                b.Msg.Send(CommandType.SetRoomBaseInfo, room, new P.RoomBaseInfo { RoomID = room, RoomName = "mine" });
                b.Msg.Send(CommandType.DelUserFromRoom, room, new P.RoomUser { RoomID = room, UserID = c.ID });
                a.Msg.Send(CommandType.SetRoomBaseInfo, room, new P.RoomBaseInfo { RoomID = room, RoomName = "new", Notice = "n", Remark = "r", AddCondition = 2 });
                Assert.Equal("new", ((P.RoomBaseInfo)b.Expect("RecivedSetRoomBaseInfo").Obj).RoomName);
                // Carol's room list, read from the database, shows every field from the admin's
                // edit, including AddCondition 2.
                var info = DBO.GetRoomBaseInfos(c.ID).Single();
                Assert.Equal(new object[] { "new", "n", "r", (byte)2 }, new object[] { info.RoomName, info.Notice, info.Remark, info.AddCondition });

                // An admin sets another member's room card, and the change is broadcast to the
                // other members.
                a.Msg.Send(CommandType.SetUserVcard, room, new P.RoomUser { RoomID = room, UserID = b.ID, UserCard = "Bob B" });
                Assert.Equal("Bob B", ((P.RoomUser)c.Expect("RecivedSetRoomUserCard").Obj).UserCard);
                // Bob is banned in the cache with roomID set. The check after the role change
                // shows that granting admin keeps the Ban flag and roomID on the cached entry.
                Cache.AddUserToRoom(room, new RouterCacheRoomUser { roomID = room, UserID = b.ID, Ban = true });
                a.Msg.Send(CommandType.SetUserAdminRole, room, new P.RoomUser { RoomID = room, UserID = b.ID, Admin = true });
                Assert.True(((P.RoomUser)c.Expect("RecivedSetRoomManger").Obj).Admin);
                var member = Cache.GetRoomUser(room, b.ID);
                Assert.Equal(new object[] { room, true, true }, new object[] { member.roomID, member.Admin, member.Ban });
                // Revoking admin is broadcast and also written to the database.
                a.Msg.Send(CommandType.SetUserAdminRole, room, new P.RoomUser { RoomID = room, UserID = b.ID, Admin = false });
                Assert.False(((P.RoomUser)c.Expect("RecivedSetRoomManger").Obj).Admin);
                Assert.False(DBO.GetRoomUsers(room).Single(r => r.UserID == b.ID).Admin);

                // On removal, the removed member gets RecivedExitRoom and the remaining members
                // get RecivedDelRoomUser, and the database row is deleted.
                a.Msg.Send(CommandType.DelUserFromRoom, room, new P.RoomUser { RoomID = room, UserID = c.ID });
                Assert.Equal(c.ID, ((P.RoomUser)c.Expect("RecivedExitRoom").Obj).UserID);
                Assert.Equal(c.ID, ((P.RoomUser)b.Expect("RecivedDelRoomUser").Obj).UserID);
                Assert.DoesNotContain(DBO.GetRoomUsers(room), r => r.UserID == c.ID);
            }
        }
    }
}
