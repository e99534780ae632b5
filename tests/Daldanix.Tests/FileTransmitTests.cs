/*
 * Runs file transfers end to end on localhost, each against a P2PServer or OfflineFileServer on a
 * free port. Sender builds the sending FileTransmitV1, and Receiver builds the receiving one with
 * the two sides' events cross-wired. Transfers start by clicking the controls' link labels through
 * reflection. Tests wait on ManualResetEvents set by the Transmitted or offline events, then
 * compare the bytes that arrive with seeded random content. Servers stop in finally blocks, and
 * files are written under a TempDir. Chat images go through ImageClientV1 against an ImageServer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Daldanix.FileTransmit;
using Daldanix.Server;
using IMLibrary.NetClient;
using IMLibrary.Security;
using Xunit;

namespace Daldanix.Tests
{
    /// <summary>
    /// File transfer between two FileTransmitV1 controls joined as FormTalkUser joins them (its FileMsg
    /// messages become direct calls), and chat images through ImageClientV1, with the real services.
    /// </summary>
    public class FileTransmitTests
    {
        /// <summary>
        /// Runs once with direct UDP and once with RelayOnly forcing the relay. The receiver's
        /// state label should name the kind of connection used.
        /// </summary>
        [Theory]
        [InlineData(false, "已建立UDP直接！")]
        [InlineData(true, "已建立UDP中转连接！")]
        public void AFileSentToAFriendWhoAcceptsArrivesByteForByte(bool relayOnly, string connection)
        {
            using (var dir = new TempDir())
            {
                int port = ZeroMQTests.FreePort();
                var server = new P2PServer(port);
                server.Start();
                // RelayOnly is static, so finally sets it back to keep later tests on direct
                // connections.
                P2PClientV1.RelayOnly = relayOnly;
                try
                {
                    byte[] content = Content(300000);
                    using (var sender = Sender(dir, content, port, 0))
                    using (var receiver = Receiver(sender, port))
                    {
                        var sent = new ManualResetEvent(false);
                        var received = new ManualResetEvent(false);
                        sender.Transmitted += (s, e) => sent.Set();
                        receiver.Transmitted += (s, e) => received.Set();

                        // Accepting on the receiver starts the transfer. The receiver is given 20
                        // s, then the sender another 10 s to report done.
                        Click(receiver, "linkLabelRec");
                        Assert.True(received.WaitOne(20000), "not received");
                        Assert.True(sent.WaitOne(10000), "sender not done");
                        Assert.Equal(content, File.ReadAllBytes(receiver.TFileInfo.fullName));
                        Assert.Equal(connection, Text(receiver, "labelState"));
                    }
                }
                finally
                {
                    P2PClientV1.RelayOnly = false;
                    server.Stop();
                }
            }
        }

        [Fact]
        public void ASenderWhoCancelsMidwayLeavesNoReceivedFile()
        {
            using (var dir = new TempDir())
            {
                int port = ZeroMQTests.FreePort();
                var server = new P2PServer(port);
                server.Start();
                try
                {
                    // 30000000 bytes keeps the transfer running long enough to cancel it midway.
                    using (var sender = Sender(dir, Content(30000000), port, 0))
                    using (var receiver = Receiver(sender, port))
                    {
                        var done = new ManualResetEvent(false);
                        sender.Transmitted += (s, e) => done.Set();
                        receiver.Transmitted += (s, e) => done.Set();
                        bool refused = false;
                        sender.TransmitCancel += (s, e) => refused = true;

                        Click(receiver, "linkLabelRec");
                        // While receiving, the receiver writes to FileCache\<MD5> under the
                        // current directory. Waiting until that file has bytes shows the transfer
                        // has begun.
                        string cache = "FileCache\\" + receiver.TFileInfo.MD5;
                        WaitFor(() => File.Exists(cache) && new FileInfo(cache).Length > 0);
                        // Cancelling on the sender raises its TransmitCancel, which Receiver's
                        // wiring passes on to the receiver.
                        Click(sender, "linkLabelCancel");

                        Assert.True(refused);
                        // Neither side may report done within 2 s, the cache must stay short of
                        // the full length, and no file may exist at the receiver's target.
                        Assert.False(done.WaitOne(2000));
                        Assert.True(new FileInfo(cache).Length < receiver.TFileInfo.Length);
                        Assert.False(File.Exists(receiver.TFileInfo.fullName));
                    }
                }
                finally
                {
                    server.Stop();
                }
            }
        }

        [Fact]
        public void AFileSentOfflineIsDownloadedByTheReceiverFromTheOfflineStore()
        {
            using (var dir = new TempDir())
            {
                // Only the offline store is started, so no P2P connection can be made.
                int port = ZeroMQTests.FreePort(), offlinePort = ZeroMQTests.FreePort();
                var offlineServer = new OfflineFileServer(offlinePort);
                offlineServer.Start();
                try
                {
                    byte[] content = Content(70000);
                    using (var sender = Sender(dir, content, port, offlinePort))
                    using (var receiver = Receiver(sender, port))
                    {
                        var uploaded = new ManualResetEvent(false);
                        // FormTalkUser: the peer gets "refuse" for the P2P offer, then "finished" and downloads.
                        sender.OfflineFile += (s, e) => { receiver.CancelTransmit(); receiver.Dispose(); };
                        sender.OfflineFileTransmited += (s, e) => uploaded.Set();

                        // Sending offline should raise OfflineFile, which disposes the receiver,
                        // and then upload. The download afterwards uses a fresh control.
                        Click(sender, "linkLabelOffline");
                        Assert.True(uploaded.WaitOne(20000), "not uploaded");
                        Assert.True(receiver.IsDisposed);
                        Assert.Equal(content, Download(sender.TFileInfo, offlinePort));
                    }
                }
                finally
                {
                    offlineServer.Stop();
                }
            }
        }

        [Fact]
        public void AfterCancelledTransfersAFileSentOfflineAgainArrivesIntact()
        {
            using (var dir = new TempDir())
            {
                int port = ZeroMQTests.FreePort(), offlinePort = ZeroMQTests.FreePort();
                var server = new P2PServer(port);
                server.Start();
                var offlineServer = new OfflineFileServer(offlinePort);
                offlineServer.Start();
                try
                {
                    // 20000000 bytes with the same seed each time, so all three senders offer the
                    // same MD5. The last upload meets what both cancels left behind.
                    byte[] content = Content(20000000);
                    // A P2P transfer cancelled midway leaves part of the file in the receiver's cache.
                    using (var sender = Sender(dir, content, port, offlinePort))
                    using (var receiver = Receiver(sender, port))
                    {
                            Click(receiver, "linkLabelRec");
                            WaitFor(() => File.Exists("FileCache\\" + receiver.TFileInfo.MD5));
                            Click(sender, "linkLabelCancel");
                    }
                    // An offline upload cancelled midway leaves part of it in the server's cache.
                    using (var sender = Sender(dir, content, port, offlinePort))
                    {
                        Click(sender, "linkLabelOffline");
                        // CurrLength above zero means some bytes reached the server before the
                        // cancel.
                        WaitFor(() => sender.TFileInfo.CurrLength > 0);
                        Click(sender, "linkLabelCancel");
                    }
                    // Despite the partial caches from the two cancels, this sender must deliver
                    // the exact content.
                    using (var sender = Sender(dir, content, port, offlinePort))
                    {
                        var uploaded = new ManualResetEvent(false);
                        sender.OfflineFileTransmited += (s, e) => uploaded.Set();
                        Click(sender, "linkLabelOffline");
                        Assert.True(uploaded.WaitOne(20000), "not uploaded");
                        Assert.Equal(content, Download(sender.TFileInfo, offlinePort));
                    }
                }
                finally
                {
                    offlineServer.Stop();
                    server.Stop();
                }
            }
        }

        [Fact]
        public void AChatImageIsUploadedOnceAndDownloadedByItsMD5()
        {
            using (var dir = new TempDir())
            {
                int port = ZeroMQTests.FreePort();
                var server = new ImageServer(port);
                server.Start();
                try
                {
                    byte[] content = Content(250000);
                    string file = Path.Combine(dir.Path, "temp.gif");
                    File.WriteAllBytes(file, content);
                    string md5 = Hasher.GetMD5Hash(file);
                    // The server knows the image by its MD5, and info makes a new record for each
                    // upload.
                    Func<TFileInfo> info = () => new TFileInfo(md5, ".gif") { fullName = file, Length = content.Length, Name = "temp.gif" };

                    var upload = info();
                    Assert.True(Transmit(new ImageClientV1(upload, "127.0.0.1", port, true, true)), "not uploaded");
                    // The first upload sends every byte, so CurrLength should equal 250000.
                    Assert.Equal(content.Length, upload.CurrLength);

                    // The download asks by MD5 alone and writes to a new path.
                    var download = new TFileInfo(md5, ".gif") { fullName = Path.Combine(dir.Path, md5 + ".gif"), Length = content.Length };
                    Assert.True(Transmit(new ImageClientV1(download, "127.0.0.1", port, false, true)), "not downloaded");
                    Assert.Equal(content, File.ReadAllBytes(download.fullName));

                    var again = info();
                    Assert.True(Transmit(new ImageClientV1(again, "127.0.0.1", port, true, true)), "second upload not done");
                    // Uploading the same content again should send nothing, leaving CurrLength at
                    // 0.
                    Assert.Equal(0, again.CurrLength);
                }
                finally
                {
                    server.Stop();
                }
            }
        }

        /// <summary>
        /// FormTalkUser.ReciveFileMsg on "finished": the receiver downloads the file from the offline store.
        /// </summary>
        static byte[] Download(TFileInfo sent, int offlinePort)
        {
            // No fullName is set. The path the file was written to is read back from info.fullName
            // once the download is done.
            var info = new TFileInfo(sent.MD5, sent.Extension) { Length = sent.Length, Name = sent.Name, IsSend = false };
            using (var download = new FileTransmitV1(info, "127.0.0.1", offlinePort))
            {
                var received = new ManualResetEvent(false);
                download.Transmitted += (s, e) => received.Set();
                Click(download, "linkLabelRec");
                Assert.True(received.WaitOne(20000), "not downloaded");
                return File.ReadAllBytes(info.fullName);
            }
        }

        static void WaitFor(Func<bool> condition)
        {
            // Polls up to 1000 times at 10 ms, about 10 s. The last assert checks once more, so a
            // success that comes just in time still passes.
            for (int i = 0; i < 1000 && !condition(); i++)
                Thread.Sleep(10);
            Assert.True(condition(), "nothing arrived");
        }

        /// <summary>
        /// Returns false on a 20 s timeout instead of failing, so each caller asserts with its own
        /// message.
        /// </summary>
        static bool Transmit(ImageClientV1 client)
        {
            var done = new ManualResetEvent(false);
            client.Transmitted += (s, e) => done.Set();
            return done.WaitOne(20000);
        }

        static byte[] Content(int length)
        {
            // Seeding with the length gives the same bytes for the same length, so every
            // Content(20000000) call returns equal arrays.
            var random = new Random(length);
            var content = new byte[length];
            random.NextBytes(content);
            return content;
        }

        /// <summary>
        /// FormTalkUser.sendFile: the sending control for a new file.
        /// </summary>
        static FileTransmitV1 Sender(TempDir dir, byte[] content, int p2pPort, int offlinePort)
        {
            // Every sender writes the same send.bin, so a later sender overwrites the file of an
            // earlier one.
            string file = Path.Combine(dir.Path, "send.bin");
            File.WriteAllBytes(file, content);
            // Both hosts are localhost, and the offline port comes before the P2P port here.
            return new FileTransmitV1(file, Hasher.GetMD5Hash(file), "127.0.0.1", "127.0.0.1", offlinePort, p2pPort);
        }

        /// <summary>
        /// FormTalkUser.ReciveFileMsg: the receiving control made from the sender's "request" message;
        /// each side's host ID goes to the other ("systemRequest"), a cancel to the other ("refuse").
        /// </summary>
        static FileTransmitV1 Receiver(FileTransmitV1 sender, int p2pPort)
        {
            var info = new TFileInfo(sender.TFileInfo.MD5, sender.TFileInfo.Extension) { Length = sender.TFileInfo.Length, Name = sender.TFileInfo.Name };
            var receiver = new FileTransmitV1(info, "127.0.0.1", p2pPort, true);
            sender.ServerRegistered += (s, e) => receiver.RequestNATIntroduction(e.ServerID);
            receiver.ServerRegistered += (s, e) => sender.RequestNATIntroduction(e.ServerID);
            // A cancel on either side cancels and disposes the other side, so a using block may
            // later dispose a control that is already disposed.
            sender.TransmitCancel += (s, e) => { receiver.CancelTransmit(); receiver.Dispose(); };
            receiver.TransmitCancel += (s, e) => { sender.CancelTransmit(); sender.Dispose(); };
            return receiver;
        }

        static void Click(Control control, string name)
        {
            // Single throws if the name matches no control or several. The link must be visible,
            // which checks that the control offers that action in its current state.
            var link = (LinkLabel)control.Controls.Find(name, true).Single();
            Assert.True(link.Visible, name + " not offered");
            // OnLinkClicked is protected, so it is invoked by reflection with the label's first
            // link, which raises LinkClicked as a real click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        static string Text(Control control, string name)
        {
            return control.Controls.Find(name, true).Single().Text;
        }
    }
}
