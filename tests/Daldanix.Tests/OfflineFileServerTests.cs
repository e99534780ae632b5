/*
 * Starts an OfflineFileServer on a free port inside a temporary working directory, puts a file
 * named by its MD5 into OfflineFiles, and talks to the server over a WebSocket to check that a
 * request for a file it already holds is answered at once. Connection wraps the client side. It
 * queues incoming messages as raw bytes and parses each into a FilePacket, waiting up to ten
 * seconds for a reply.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Daldanix.Server;
using IMLibrary.BinaryPacket;
using WebSocketSharp;
using Xunit;

namespace Daldanix.Tests
{
    public class OfflineFileServerTests
    {
        const string MD5 = "00112233445566778899aabbccddeeff";

        [Fact]
        public void AnUploadOfAFileTheServerHoldsIsDoneAtOnce()
        {
            using (new TempDir())
            {
                int port = ZeroMQTests.FreePort();
                var server = new OfflineFileServer(port);
                server.Start();
                try
                {
                    // The name and size match the MD5, extension and length that the request
                    // carries.
                    File.WriteAllBytes("OfflineFiles\\" + MD5 + ".bin", new byte[100]);
                    using (var ws = new Connection(port))
                    {
                        ws.Send(new FilePacket { CommandType = 1, Payload = new BinaryFileMsg { MD5 = MD5, Extension = ".bin", Length = 100 }.Header });
                        // Command type 4 is the reply expected when the server already holds the
                        // file.
                        Assert.Equal(4, ws.Receive().CommandType);
                    }
                }
                finally
                {
                    server.Stop();
                }
            }
        }

        /// <summary>
        /// A WebSocket client of /OfflineFiles with the file clients' credentials.
        /// </summary>
        sealed class Connection : IDisposable
        {
            readonly WebSocket ws;
            readonly BlockingCollection<byte[]> received = new BlockingCollection<byte[]>();

            public Connection(int port)
            {
                ws = new WebSocket("ws://127.0.0.1:" + port + "/OfflineFiles");
                ws.SetCredentials("Daldanix", "YOUR_PASSWORD", true);
                // Messages arrive on the socket's own thread; the blocking collection hands them
                // over to Receive.
                ws.OnMessage += (s, e) => received.Add(e.RawData);
                ws.Connect();
                Assert.Equal(WebSocketState.Open, ws.ReadyState);
            }

            public void Send(FilePacket packet) { ws.Send(packet.ToArray()); }

            public FilePacket Receive()
            {
                byte[] data;
                // Fails the test if ten seconds pass with no message.
                Assert.True(received.TryTake(out data, 10000), "no answer from the server");
                return new FilePacket(data);
            }

            public void Dispose() { ws.Close(); }
        }
    }
}
