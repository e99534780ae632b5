using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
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
        public void UploadThenDownloadComesBackByteForByteAndASecondUploadIsDoneAtOnce()
        {
            using (new TempDir())
            {
                int port = ZeroMQTests.FreePort();
                var server = new OfflineFileServer(port);
                server.Start();
                try
                {
                    byte[] content = Enumerable.Range(0, 50000).Select(i => (byte)(i * 7)).ToArray();
                    var begin = new FilePacket { CommandType = 1, Payload = new BinaryFileMsg { MD5 = MD5, Extension = ".bin", Length = content.Length }.Header };

                    using (var ws = new Connection(port))
                    {
                        ws.Send(begin);
                        int sent = 0;
                        FilePacket reply;
                        while ((reply = ws.Receive()).CommandType == 3)
                        {
                            int n = Math.Min(20000, content.Length - sent);
                            ws.Send(new FilePacket { CommandType = 3, Payload = content.Skip(sent).Take(n).ToArray() });
                            sent += n;
                        }
                        Assert.Equal(4, reply.CommandType);
                        Assert.Equal(content.Length, sent);
                    }

                    using (var ws = new Connection(port))
                    {
                        ws.Send(new FilePacket { CommandType = 2, Payload = new BinaryFileMsg { MD5 = MD5, Extension = ".bin" }.Header });
                        var got = new MemoryStream();
                        while (got.Length < content.Length)
                        {
                            FilePacket reply = ws.Receive();
                            Assert.Equal(2, reply.CommandType);
                            got.Write(reply.Payload, 0, reply.PayloadLength);
                            if (got.Length < content.Length) ws.Send(new FilePacket { CommandType = 2 });
                        }
                        Assert.Equal(content, got.ToArray());
                    }

                    using (var ws = new Connection(port))
                    {
                        ws.Send(begin);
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
                ws.OnMessage += (s, e) => received.Add(e.RawData);
                ws.Connect();
                Assert.Equal(WebSocketState.Open, ws.ReadyState);
            }

            public void Send(FilePacket packet) { ws.Send(packet.ToArray()); }

            public FilePacket Receive()
            {
                byte[] data;
                Assert.True(received.TryTake(out data, 10000), "no answer from the server");
                return new FilePacket(data);
            }

            public void Dispose() { ws.Close(); }
        }
    }
}
