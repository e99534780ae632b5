using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using IMLibrary.ExZeroMQ;
using Xunit;

namespace Daldanix.Tests
{
    public class ZeroMQTests
    {
        [Fact]
        public void RouterAndDealerExchangeBothWaysWithTheClientIdentity()
        {
            int port = FreePort();
            var atServer = new BlockingCollection<MQEventArgs>();
            var atClient = new BlockingCollection<MQEventArgs>();
            using (var server = new MQServer(port, ServerType.Router))
            using (var client = new MQClient())
            {
                server.Receive += (s, e) => { atServer.Add(e); server.Send(e.ClientID, Encoding.UTF8.GetBytes("pong")); };
                server.StartAsyncReceive();
                client.Receive += (s, e) => atClient.Add(e);
                client.Connect("127.0.0.1", port, ClientType.Dealer, "Agent-1");
                client.StartAsyncReceive();
                client.Send(Encoding.UTF8.GetBytes("ping"));

                MQEventArgs got;
                Assert.True(atServer.TryTake(out got, 10000));
                Assert.Equal("Agent-1", Encoding.UTF8.GetString(got.ClientID));
                Assert.Equal("ping", Encoding.UTF8.GetString(got.Data));
                Assert.True(atClient.TryTake(out got, 10000));
                Assert.Equal("pong", Encoding.UTF8.GetString(got.Data));
            }
        }

        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
