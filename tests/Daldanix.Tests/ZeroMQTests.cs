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
            int port = FreePort(), got = 0;
            using (var server = new MQServer(port, ServerType.Router))
            using (var client = new MQClient())
            {
                server.Receive += (s, e) => server.Send(e.ClientID, e.Data);
                server.StartAsyncReceive();
                client.Receive += (s, e) => Interlocked.Increment(ref got);
                client.Connect("127.0.0.1", port, ClientType.Dealer, "Agent-1");
                client.StartAsyncReceive();
                Parallel.For(0, 900, new ParallelOptions { MaxDegreeOfParallelism = 4 }, i => client.Send(new byte[] { 1 }));
                for (int i = 0; i < 100 && got < 900; i++) Thread.Sleep(100);
                Assert.Equal(900, got);
            }
        }

        static readonly System.Collections.Generic.HashSet<int> given = new System.Collections.Generic.HashSet<int>();

        /// <summary>
        /// A free loopback port, never the same one twice in a run.
        /// </summary>
        internal static int FreePort()
        {
            while (true)
            {
                var l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                lock (given) if (given.Add(port)) return port;
            }
        }
    }
}
