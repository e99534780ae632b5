/*
 * Starts the offline-message, router, agent and register services in-process, in a fresh working
 * directory with its own test.db, and points both the router and the agent at the offline-message
 * service's port. Client wraps a MsgClient and records every event it raises in a queue under the
 * event's name, so tests block on Wait or Expect for a named event. Register and Login chain those
 * calls: register a user, log in with the returned ID and wait for Logined. Dispose stops the
 * services in the reverse of their start order and then restores the working directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Daldanix.APPClient;
using Daldanix.Server;
using Xunit;

namespace Daldanix.Tests
{
    /// <summary>
    /// The server's services started in-process on free loopback ports, in a new working directory.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        /// <summary>
        /// A field initializer runs before the constructor body, so the working directory has
        /// already moved when test.db is opened relative to it.
        /// </summary>
        readonly TempDir dir = new TempDir();
        readonly OfflineMessageServer offlineMessages;
        readonly RouterServer router;
        readonly AgentServer agent;
        readonly RegisterUserServer register = new RegisterUserServer();
        public readonly int AgentPort = ZeroMQTests.FreePort(), RegisterPort = ZeroMQTests.FreePort();

        public TestServer(bool seedPools = true)
        {
            DBAccess.Open("test.db");
            int offlinePort = ZeroMQTests.FreePort(), routerPort = ZeroMQTests.FreePort();
            // Started first because the router and agent are both given its port.
            offlineMessages = new OfflineMessageServer(offlinePort);
            offlineMessages.Start();
            // With seedPools the two caches get the ranges 10000–10099 and 100000–100099 before
            // the router, agent and register services start; false starts them without these
            // writes.
            if (seedPools)
            {
                CacheRegisterUser.WriteNumber(10000, 10099);
                CacheCreateRoom.WriteNumber(100000, 100099);
            }
            router = new RouterServer(routerPort) { OfflineMessagePort = offlinePort };
            router.Start();
            // The agent joins the router over loopback under the name Agent-1 and serves clients
            // on AgentPort.
            agent = new AgentServer("127.0.0.1", routerPort, "Agent-1", AgentPort) { OfflineMessagePort = offlinePort };
            agent.Start();
            register.Start(RegisterPort);
        }

        public Client NewClient()
        {
            return new Client(new MsgClient("127.0.0.1", AgentPort) { RegisterPort = RegisterPort });
        }

        /// <summary>
        /// Registers a user through the register service and returns the new ID.
        /// </summary>
        public uint Register(string name, string password)
        {
            using (var c = NewClient())
            {
                c.Msg.UserRegister(new P.UserRegister { UserName = name, Password = password });
                // The register service answers with a RecivedUserRegister event whose Obj carries
                // the assigned UserID.
                return ((P.UserRegister)c.Expect("RecivedUserRegister").Obj).UserID;
            }
        }

        /// <summary>
        /// A new client logged in as a new user.
        /// </summary>
        public Client Login(string name)
        {
            return Login(Register(name, name + "pw"), name + "pw");
        }

        /// <summary>
        /// The returned client stays connected; the caller owns it and must dispose it.
        /// </summary>
        public Client Login(uint id, string password)
        {
            var c = NewClient();
            c.Msg.ReadyLogin(id.ToString(), password, Daldanix.Enum.ShowType.Online);
            c.Expect("Logined");
            Thread.Sleep(300); // the agent reports the login to the router after its answer
            return c;
        }

        public void Dispose()
        {
            register.Stop();
            agent.Stop();
            router.Stop();
            offlineMessages.Stop();
            dir.Dispose();
        }
    }

    /// <summary>
    /// A MsgClient whose events are recorded, to be waited for by name.
    /// </summary>
    public sealed class Client : IDisposable
    {
        public readonly MsgClient Msg;
        /// <summary>
        /// This list is both the queue of unclaimed events and the monitor that Wait sleeps on.
        /// </summary>
        readonly List<KeyValuePair<string, MsgClientEventArgs>> events = new List<KeyValuePair<string, MsgClientEventArgs>>();

        public Client(MsgClient msg)
        {
            Msg = msg;
            // AddEventHandler throws if an event's delegate type is not MsgClientEventHandler, so
            // every public event must use that type.
            foreach (var ev in typeof(MsgClient).GetEvents())
            {
                string name = ev.Name;
                // PulseAll wakes every waiting Wait, and each one rescans the list for its own
                // name.
                MsgClientEventHandler h = (s, e) => { lock (events) { events.Add(new KeyValuePair<string, MsgClientEventArgs>(name, e)); Monitor.PulseAll(events); } };
                ev.AddEventHandler(msg, h);
            }
        }

        public uint ID { get { return Msg.MyAuth.UserID; } }

        /// <summary>
        /// Waits for the next event of that name (and condition), and takes it.
        /// </summary>
        public MsgClientEventArgs Wait(string name, Func<MsgClientEventArgs, bool> match = null, int ms = 10000)
        {
            // The deadline is fixed once, so repeated wake-ups for other events never extend the
            // total wait beyond ms.
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            lock (events)
            {
                while (true)
                {
                    // The earliest matching event is taken; events that do not match stay queued
                    // for later waits.
                    int i = events.FindIndex(e => e.Key == name && (match == null || match(e.Value)));
                    if (i >= 0) { var e = events[i].Value; events.RemoveAt(i); return e; }
                    TimeSpan left = end - DateTime.Now;
                    // Null means timeout; Expect turns that into a test failure.
                    if (left <= TimeSpan.Zero) return null;
                    // Monitor.Wait releases the lock while sleeping and retakes it before the loop
                    // rescans.
                    Monitor.Wait(events, left);
                }
            }
        }

        public MsgClientEventArgs Expect(string name, Func<MsgClientEventArgs, bool> match = null)
        {
            MsgClientEventArgs e = Wait(name, match);
            Assert.True(e != null, "no " + name);
            return e;
        }

        public void Dispose() { Msg.Disconnect(); }
    }
}
