/*
 * Server-level tests through TestServer and real client connections. They cover registration from
 * an ID pool, login and the lists sent with it, a second login replacing the first, delivery to a
 * desktop client and a WebSocket app client, a login whose connection closes mid-handling, the
 * offline message store, presence broadcasts, and offline chat. Checks combine client events,
 * database reads and fixed sleeps that give the server time to finish work the test cannot observe
 * directly. The nested Relay class sits between one client and the server so that the server's
 * outgoing data can be stalled at a chosen moment.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Daldanix.APPClient;
using Daldanix.Enum;
using Daldanix.Factory;
using Daldanix.Server;
using IMLibrary.BinaryPacket;
using IMLibrary.Security;
using Xunit;

namespace Daldanix.Tests
{
    public class ServerTests
    {
        [Fact]
        public void RegisterTakesAnIDFromThePoolAndRefusesAnEmptyName()
        {
            using (var server = new TestServer())
            using (var c = server.NewClient())
            {
                // The empty-name request is sent first, and the sleep gives the server time to
                // reject it. The next registration is then expected to take the pool's first ID,
                // 10000, so the rejected request used up no ID.
                c.Msg.UserRegister(new P.UserRegister { UserName = "", Password = "x" });
                Thread.Sleep(1000);
                Assert.Equal(10000u, server.Register("alice", "secret"));
                P.Auth auth = DBO.GetUserAuth("10000");
                Assert.Equal(new object[] { "alice", "secret" }, new object[] { auth.UserName, auth.Password });
                // Exactly one Users row exists, so the empty-name registration stored nothing.
                Assert.Single(DBAccess.Select<P.UserRegister>("select * from Users"));
                Assert.Null(c.Wait("RecivedUserRegister", null, 1000));
            }
        }

        [Fact]
        public void RegisterWithAnEmptyPoolAddsNobody()
        {
            // With seedPools false there are no IDs to hand out, so registration is expected to
            // fail with no reply and no row.
            using (var server = new TestServer(seedPools: false))
            using (var c = server.NewClient())
            {
                c.Msg.UserRegister(new P.UserRegister { UserName = "bob", Password = "x" });
                Assert.Null(c.Wait("RecivedUserRegister", null, 3000));
                Assert.Empty(DBAccess.Select<P.UserRegister>("select * from Users"));
            }
        }

        [Fact]
        public void LoginGetsTheDynamicPasswordAndTheListsAndAWrongPasswordFails()
        {
            using (var server = new TestServer())
            {
                uint a = server.Register("alice", "pa"), b = server.Register("bob", "pb");
                // Groups and room groups are inserted directly. Each list event below holds its
                // first row at index 1, matching the collection-first layout of
                // XML.ConvertToObjects.
                DBAccess.Execute("insert into Groups (UserID, GroupName) values (@p0, 'friends')", a);
                DBAccess.Execute("insert into RoomGroups (UserID, GroupName) values (@p0, 'rooms')", a);
                DBO.AddFriend(a, b, 1, "B", -1, "");
                DBO.CreateRoom(new P.RoomBaseInfo { RoomID = 100000, RoomName = "room", CreateUserID = a, GroupID = -1 }, null);

                using (var c = server.NewClient())
                {
                    c.Msg.ReadyLogin(a.ToString(), "pa", ShowType.Online);
                    var auth = (P.Auth)c.Expect("Logined").Obj;
                    // The Auth returned at login leaves Password null but carries a non-empty
                    // dynamic password.
                    Assert.Equal(new object[] { a, "alice", null }, new object[] { auth.UserID, auth.UserName, auth.Password });
                    Assert.False(string.IsNullOrEmpty(auth.DynPassword));
                    Assert.Equal("friends", ((P.Group)((List<object>)c.Expect("RecivedGroups").Obj)[1]).GroupName);
                    Assert.Equal("rooms", ((P.RoomGroup)((List<object>)c.Expect("RecivedRoomGroups").Obj)[1]).GroupName);
                    var friend = (P.FriendBaseInfo)((List<object>)c.Expect("RecivedFriendBaseInfos").Obj)[1];
                    Assert.Equal(new object[] { b, "bob", "B" }, new object[] { friend.UserID, friend.UserName, friend.RemarkName });
                    Assert.Equal("room", ((P.RoomBaseInfo)((List<object>)c.Expect("RecivedRoomBaseInfos").Obj)[1]).RoomName);
                }

                using (var c = server.NewClient())
                {
                    // With a wrong password the client gets LoginFailed, the server then
                    // disconnects it, and MyAuth stays null.
                    c.Msg.ReadyLogin(b.ToString(), "wrong", ShowType.Online);
                    c.Expect("LoginFailed");
                    c.Expect("Disconnected");
                    Assert.Null(c.Msg.MyAuth);
                }
            }
        }

        [Fact]
        public void ASecondLoginElsewhereClosesTheFirstAndStaysOnline()
        {
            using (var server = new TestServer())
            using (var bob = server.Login("bob"))
            using (var first = server.Login("alice"))
            using (var second = server.Login(first.ID, "alicepw"))
            {
                // The second login with the same ID sends LoginElse to the first client and
                // disconnects it. The sleep lets that close finish before the checks that the
                // second session is still usable.
                first.Expect("LoginElse");
                first.Expect("Disconnected");
                Thread.Sleep(500);
                Assert.True(second.Msg.IsConnection);
                bob.Msg.SendMessage(new P.Message { Content = "still there?" }, second.ID);
                Assert.Equal("still there?", ((P.Message)second.Expect("RecivedUserMsg").Obj).Content);
            }
        }

        [Fact]
        public void AMessageToAUserOnDesktopAndAppIsReadableOnBothAndArrivesOnce()
        {
            using (var server = new TestServer())
            using (var bob = server.Login("bob"))
            using (var alice = server.Login("alice"))
            using (var app = new WebSocketSharp.WebSocket("ws://127.0.0.1:" + server.AgentPort + "/Chats"))
            {
                var received = new BlockingCollection<BinaryMsg>();
                // The app client connects over WebSocket to the agent's /Chats path with
                // preemptive basic credentials. Every frame it receives is parsed as a BinaryMsg.
                app.SetCredentials("Daldanix", "<AGENT_PASSWORD>", true);
                app.OnMessage += (s, e) => received.Add(new BinaryMsg(e.RawData));
                app.Connect();
                // The login packet is flagged as coming from an app and as encrypted. Its payload
                // is sealed with the built-in 3DES key, since no key is passed.
                var login = new BinaryMsg((byte)CommandType.LoginAuth) { APPClient = true, Encrypt = true };
                login.Payload = Encryption.Encrypt3DES(XML.ConvertToArray(new P.Auth { AuthID = alice.ID.ToString(), Password = "alicepw", Encrypt = true }));
                app.Send(login.ToArray());
                // No login reply is awaited, so the sleep gives the server time to register the
                // app session.
                Thread.Sleep(1000);

                bob.Msg.SendMessage(new P.Message { Content = "to both" }, alice.ID);
                Assert.Equal("to both", ((P.Message)alice.Expect("RecivedUserMsg").Obj).Content);
                BinaryMsg m;
                // Packets other than Message, such as login replies, are skipped. Each take waits
                // up to 10 seconds, so a missing message fails the test rather than hanging it.
                do Assert.True(received.TryTake(out m, 10000)); while (m.CommandType != (byte)CommandType.Message);
                // Messages to the app client are encrypted with the MD5 of the user's password,
                // not the built-in key.
                m.Payload = Encryption.Decrypt3DES(m.Payload, Hasher.GetMD5Bytes("alicepw"));
                Assert.Equal("to both", ((P.Message)XML.ConvertToObject(m.GetPayloadString())).Content);
                // The desktop client must get the message exactly once even though the user is
                // also on the app.
                Assert.Null(alice.Wait("RecivedUserMsg", null, 1500));
            }
        }

        [Fact]
        public void ALoginWhoseConnectionClosedBeforeItWasHandledLeavesNothingBehind()
        {
            using (var server = new TestServer())
            using (var relay = new Relay(server.AgentPort))
            {
                uint id = server.Register("alice", "pa");
                // The first client connects through the relay so that the server's sends to it can
                // be stalled.
                var first = new Client(new MsgClient("127.0.0.1", relay.Port));
                first.Msg.ReadyLogin(id.ToString(), "pa", ShowType.Online);
                first.Expect("Logined");
                relay.Hold.Reset(); // the first client stops answering: the server's close of it waits
                using (var cancelled = server.NewClient())
                {
                    cancelled.Msg.ReadyLogin(id.ToString(), "pa", ShowType.Online);
                    // Held is set once the server tries to send to the first client while Hold is
                    // reset. This shows the second login has reached the point of closing the
                    // first session.
                    Assert.True(relay.Held.WaitOne(10000));
                    cancelled.Msg.Disconnect(); // 取消, while the server is still in this login
                }
                // After the cancelled login settles, the user must be stored as Offline and a
                // fresh login must still succeed.
                Thread.Sleep(3000);
                Assert.Equal(ShowType.Offline, DBAccess.Select<P.Auth>("select ShowType from Users where UserID = @p0", id).Single().ShowType);
                using (var again = server.Login(id, "pa"))
                    Assert.True(again.Msg.IsConnection);
            }
        }

        /// <summary>
        /// A TCP relay to the agent; while Hold is reset, what the server sends is held back (Held is set).
        /// </summary>
        sealed class Relay : IDisposable
        {
            /// <summary>
            /// Port 0 makes the system pick a free loopback port, which Port then reports.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Hold starts set, so data passes through. Held starts unset and is set only when a
            /// send is actually stalled.
            /// </summary>
            public readonly ManualResetEvent Hold = new ManualResetEvent(true), Held = new ManualResetEvent(false);
            public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

            public Relay(int port)
            {
                listener.Start();
                // The background task serves exactly one accepted connection.
                Task.Run(() =>
                {
                    TcpClient client = listener.AcceptTcpClient(), server = new TcpClient("127.0.0.1", port);
                    // the handshake names the agent's own port, which the server checks
                    byte[] handshake = new byte[4096];
                    string request = Encoding.ASCII.GetString(handshake, 0, client.GetStream().Read(handshake, 0, handshake.Length));
                    // Every ":" followed by the relay's port in the handshake text is replaced
                    // with the agent's port before the handshake is forwarded.
                    handshake = Encoding.ASCII.GetBytes(request.Replace(":" + Port, ":" + port));
                    server.GetStream().Write(handshake, 0, handshake.Length);
                    // The client-to-server direction is never stalled. Only the server-to-client
                    // direction, run on this task, watches Hold and reports through Held.
                    Task.Run(() => Pipe(client, server, null));
                    Pipe(server, client, Held);
                });
            }

            void Pipe(TcpClient from, TcpClient to, ManualResetEvent held)
            {
                byte[] buffer = new byte[65536];
                int n;
                try
                {
                    while ((n = from.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // WaitOne(0) tests Hold without blocking. When Hold is reset, the chunk
                        // already read is kept, Held is set, and the pipe blocks until Hold is set
                        // again.
                        if (held != null && !Hold.WaitOne(0)) { held.Set(); Hold.WaitOne(); }
                        to.GetStream().Write(buffer, 0, n);
                    }
                }
                catch (Exception) { }
                // Closing the other side when a read ends or fails passes the disconnect through
                // the relay.
                to.Close();
            }

            public void Dispose()
            {
                // Setting Hold first releases any stalled pipe, so its thread can finish once the
                // listener stops.
                Hold.Set();
                listener.Stop();
            }
        }

        [Fact]
        public void TheOfflineMessageStoreOpensAgainAfterItWasClosed()
        {
            using (new TempDir())
            {
                // Opening, closing and reopening the client connection checks that the store
                // accepts a new connection after a close. Data saved for user 7 is then read back.
                int port = ZeroMQTests.FreePort();
                var store = new OfflineMessageServer(port);
                store.Start();
                var client = new OfflineMessageClient();
                try
                {
                    client.OpenConnection("localhost", port);
                    client.CloseConnection();
                    client.OpenConnection("localhost", port);
                    client.SaveOfflineMsg(7, new byte[] { 1, 2 });
                    // GetOfflineMessages returns entries whose Value holds the stored bytes.
                    // Exactly one entry is expected for user 7.
                    Assert.Equal(new byte[] { 1, 2 }, client.GetOfflineMessages(7).Single().Value);
                }
                finally
                {
                    client.CloseConnection();
                    store.Stop();
                }
            }
        }

        [Fact]
        public void StatusChangesAndDisconnectsReachOnlineFriends()
        {
            using (var server = new TestServer())
            using (var a = server.Login("alice"))
            using (var b = server.Login("bob"))
            {
                uint aID = a.ID;
                // The friendship is written to both the database and the cache directly, without
                // going through the request flow.
                DBO.AddFriend(aID, b.ID, -1, "", -1, "");
                Cache.AddFriend(aID, b.ID);

                a.Msg.SetChangeShowType(ShowType.Leave);
                var p = (P.Presence)((List<object>)b.Expect("RecivedFriendPresences").Obj)[0];
                Assert.Equal(new object[] { aID, ShowType.Leave }, new object[] { p.UserID, p.ShowType });

                // A disconnect reaches the friend as an Offline presence and is also stored, so
                // the friend's list read from the database shows Offline.
                a.Msg.Disconnect();
                p = (P.Presence)((List<object>)b.Expect("RecivedFriendPresences").Obj)[0];
                Assert.Equal(new object[] { aID, ShowType.Offline }, new object[] { p.UserID, p.ShowType });
                Assert.Equal(ShowType.Offline, DBO.GetFriendBaseInfos(b.ID).Single().ShowType);
            }
        }

        [Fact]
        public void ChatReachesAnOnlineUserStampedAndWaitsInOrderForAnOfflineOne()
        {
            using (var server = new TestServer())
            {
                uint carol = server.Register("carol", "pc"), bID;
                using (var a = server.Login("alice"))
                using (var b = server.Login("bob"))
                {
                    bID = b.ID;
                    // The client-supplied From and FromName are expected to be replaced by the
                    // server with the sender's real ID and name. A DateTime stamp is added as
                    // well.
                    a.Msg.SendMessage(new P.Message { Content = "hi", From = 1, FromName = "x" }, bID);
                    var e = b.Expect("RecivedUserMsg");
                    var m = (P.Message)e.Obj;
                    Assert.Equal(new object[] { a.ID, a.ID, "alice", "hi" }, new object[] { e.From, m.From, m.FromName, m.Content });
                    Assert.False(string.IsNullOrEmpty(m.DateTime));
                    b.Msg.SendMessage(new P.Message { Content = "hello" }, a.ID);
                    Assert.Equal("hello", ((P.Message)a.Expect("RecivedUserMsg").Obj).Content);

                    // The sleep gives the server time to see bob offline, so the next message is
                    // stored rather than delivered.
                    b.Msg.Disconnect();
                    Thread.Sleep(500);
                    a.Msg.SendMessage(new P.Message { Content = "one" }, bID);
                    // Carol has never logged in. Her two messages must be kept and delivered in
                    // the order they were sent.
                    a.Msg.SendMessage(new P.Message { Content = "two" }, carol);
                    a.Msg.SendMessage(new P.Message { Content = "three" }, carol);
                    // The sleep lets the sends reach the server before alice's client is disposed.
                    Thread.Sleep(500);
                }
                // Stored messages arrive as ordinary RecivedUserMsg events right after the user
                // logs in again.
                using (var b = server.Login(bID, "bobpw"))
                    Assert.Equal("one", ((P.Message)b.Expect("RecivedUserMsg").Obj).Content);
                using (var c = server.Login(carol, "pc"))
                {
                    Assert.Equal("two", ((P.Message)c.Expect("RecivedUserMsg").Obj).Content);
                    Assert.Equal("three", ((P.Message)c.Expect("RecivedUserMsg").Obj).Content);
                }
            }
        }
    }
}
