using System;
using System.IO;
using Daldanix.Server;
using Xunit;

namespace Daldanix.Tests
{
    public class StoreTests : IDisposable
    {
        public StoreTests() { Dispose(); }

        public void Dispose()
        {
            foreach (var name in new[] { "UnusedUsers.stsdb4", "OfflineMessages.stsdb4" }) File.Delete(name);
        }

        [Fact]
        public void UserPoolHandsOutEachNumberOnceSmallestFirstThenZero()
        {
            CacheRegisterUser.WriteNumber(9, 11);
            // Each call opens the file anew, so the numbers come from what was committed.
            Assert.Equal(new uint[] { 9, 10, 11, 0 }, new[] { CacheRegisterUser.GetUnusedID(), CacheRegisterUser.GetUnusedID(), CacheRegisterUser.GetUnusedID(), CacheRegisterUser.GetUnusedID() });
        }

        [Fact]
        public void OfflineMessagesComeBackOverTheNetworkInOrderThenNone()
        {
            int port = ZeroMQTests.FreePort();
            var server = new OfflineMessageServer(port);
            var client = new OfflineMessageClient();
            server.Start();
            try
            {
                client.OpenConnection("localhost", port);
                client.SaveOfflineMsg(7, new byte[] { 1 });
                client.SaveOfflineMsg(7, new byte[] { 2, 2 });

                var got = client.GetOfflineMessages(7);
                Assert.Equal(2, got.Length);
                Assert.True(got[0].Key < got[1].Key);
                Assert.Equal(new byte[] { 1 }, got[0].Value);
                Assert.Equal(new byte[] { 2, 2 }, got[1].Value);
                Assert.Empty(client.GetOfflineMessages(7));
            }
            finally
            {
                client.CloseConnection();
                server.Stop();
            }
        }
    }
}
