/*
 * Exercises the MQServer and MQClient wrappers over loopback: sends from four worker threads while
 * async receive loops run, first from the client alone and then from both ends at once; a Stream
 * server talking to a plain TcpClient; and idle receive loops on sockets that cannot receive yet,
 * measured by processor time. FreePort hands out the ports for these tests and for TestServer.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IMLibrary.ExZeroMQ;
using Xunit;

namespace Daldanix.Tests
{
    public class ZeroMQTests
    {
        [Fact]
        public void SendsFromManyThreadsWhileReceivingAllArrive()
        {
            // got is incremented with Interlocked because the receive callback runs on another
            // thread.
            int port = FreePort(), got = 0;
            using (var server = new MQServer(port, ServerType.Router))
            using (var client = new MQClient())
            {
                // Each message is echoed to its sender's ID, so 900 sends should produce 900
                // replies.
                server.Receive += (s, e) => server.Send(e.ClientID, e.Data);
                server.StartAsyncReceive();
                client.Receive += (s, e) => Interlocked.Increment(ref got);
                client.Connect("127.0.0.1", port, ClientType.Dealer, "Agent-1");
                client.StartAsyncReceive();
                Parallel.For(0, 900, new ParallelOptions { MaxDegreeOfParallelism = 4 }, i => client.Send(new byte[] { 1 }));
                // Polls at most 100 x 100 ms = 10 s, leaving as soon as all 900 have arrived.
                for (int i = 0; i < 100 && got < 900; i++) Thread.Sleep(100);
                Assert.Equal(900, got);
            }
        }

        [Fact]
        public void ServerSendsFromManyThreadsWhileReceivingAllArrive()
        {
            int port = FreePort(), got = 0;
            using (var server = new MQServer(port, ServerType.Router))
            using (var client = new MQClient())
            {
                byte[] id = null;
                server.Receive += (s, e) => id = e.ClientID;
                server.StartAsyncReceive();
                client.Receive += (s, e) => Interlocked.Increment(ref got);
                client.Connect("127.0.0.1", port, ClientType.Dealer, "Agent-1");
                client.StartAsyncReceive();
                // One message first, so the router learns the client's ID; the loop below waits up
                // to 5 s for it.
                client.Send(new byte[] { 1 });
                for (int i = 0; i < 50 && id == null; i++) Thread.Sleep(100);
                // Each iteration sends from both ends; the client counts only the server's 900
                // messages, while its own sends keep the server receiving at the same time.
                Parallel.For(0, 900, new ParallelOptions { MaxDegreeOfParallelism = 4 }, i => { server.Send(id, new byte[] { 2 }); client.Send(new byte[] { 1 }); });
                for (int i = 0; i < 100 && got < 900; i++) Thread.Sleep(100);
                Assert.Equal(900, got);
            }
        }

        [Fact]
        public void StreamServerGetsTheConnectionsIdWithItsDataAndAnswersIt()
        {
            int port = FreePort();
            using (var server = new MQServer(port, ServerType.Stream))
            using (var tcp = new TcpClient("127.0.0.1", port))
            {
                // Stream sockets also report connects and disconnects as empty messages, which are
                // not echoed.
                server.Receive += (s, e) => { if (e.Data.Length > 0) server.Send(e.ClientID, e.Data); };
                server.StartAsyncReceive();
                tcp.GetStream().Write(new byte[] { 104, 105 }, 0, 2);
                // With a timeout, Read fails after 5 s instead of blocking the test forever.
                tcp.ReceiveTimeout = 5000;
                var reply = new byte[2];
                Assert.Equal(2, tcp.GetStream().Read(reply, 0, 2));
                Assert.Equal(new byte[] { 104, 105 }, reply);
            }
        }

        [Fact]
        public void ReadersOfSocketsThatCannotReceiveYetWaitInsteadOfSpinning()
        {
            int port = FreePort();
            // A Pub socket cannot receive, and a Request client that has not sent yet cannot
            // either; its port has nothing listening.
            using (var server = new MQServer(port, ServerType.Pub))
            using (var client = new MQClient())
            {
                client.Connect("127.0.0.1", FreePort(), ClientType.Request);
                var start = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime;
                server.StartAsyncReceive();
                client.StartAsyncReceive();
                Thread.Sleep(2000);
                var used = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime - start;
                // Processor time is counted across all the process's threads; under 500 ms in 2 s
                // means the loops block rather than poll.
                Assert.True(used.TotalMilliseconds < 500, used.TotalMilliseconds + " ms of processor time in 2 s");
            }
        }

        /// <summary>
        /// Shared across every caller in the run and locked, since tests may run in parallel.
        /// </summary>
        static readonly System.Collections.Generic.HashSet<int> given = new System.Collections.Generic.HashSet<int>();

        /// <summary>
        /// A free loopback port, never the same one twice in a run.
        /// </summary>
        internal static int FreePort()
        {
            while (true)
            {
                // Port 0 lets the operating system pick a free port; the listener is stopped at
                // once so the port can be bound again.
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                // A port already handed out is refused and the loop asks again.
                lock (given) if (given.Add(port)) return port;
            }
        }
    }
}
