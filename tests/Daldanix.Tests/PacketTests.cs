/*
 * Round-trips each binary packet type through its byte form and checks that the fields set before
 * serialising read back unchanged. Each case builds a packet, calls ToArray (or Header), passes
 * those bytes to the byte-array constructor and compares fields. The serialiser and parser are
 * therefore tested as a pair, plus a few exact byte layouts.
 */
using IMLibrary.BinaryPacket;
using Xunit;

namespace Daldanix.Tests
{
    public class PacketTests
    {
        [Fact]
        public void HeadersSurviveBytesOutAndBackIn()
        {
            // The packet is built, serialised and parsed in one expression. The header is expected
            // to be a single byte holding only the command type, with the payload after it.
            var file = new FilePacket(new FilePacket { CommandType = 3, Payload = new byte[] { 9, 8, 7 } }.ToArray());
            Assert.Equal(3, file.CommandType);
            Assert.Equal(new byte[] { 9, 8, 7 }, file.Payload);
            Assert.Equal(new byte[] { 3 }, file.Header);

            // CommandType and Index come first, then IsExsit true and ExsitIsOld false as the
            // bytes 1 and 0. ExsitIndex 255 sits at the top of the byte range.
            var image = new ImagePacket(new ImagePacket { CommandType = 7, Index = 3, IsExsit = true, ExsitIndex = 255, ExsitIsOld = false }.ToArray());
            Assert.Equal(new byte[] { 7, 3, 1, 255, 0 }, image.ToArray());
            // No payload was set, so the parsed packet must report length 0 rather than reading
            // past the header.
            Assert.Equal(0, image.PayloadLength);

            // A negative Y and a non-zero wheel delta check that signed ints survive as well as
            // the enum.
            var order = new RemoteDesketOrder(new RemoteDesketOrder { orderType = RemoteDesketOrder.OrderType.MouseWheel, KeyCode = 0x41, X = 800, Y = -1, Delta = 120 }.ToArray());
            Assert.Equal(RemoteDesketOrder.OrderType.MouseWheel, order.orderType);
            Assert.Equal(new[] { 0x41, 800, -1, 120 }, new[] { order.KeyCode, order.X, order.Y, order.Delta });
        }

        [Fact]
        public void MessageHeaderAndFlagsSurviveToArrayAndBack()
        {
            // IsSave is set here and cleared again after the payload is written, so the round trip
            // must reflect the last write of each flag.
            var msg = new BinaryMsg(BinaryMsg.RoomMsg) { From = 100001, To = uint.MaxValue, Encrypt = true, ToRoom = true, IsSave = true };
            // Non-ASCII text and quotes check that the payload string encoding round-trips byte
            // for byte.
            msg.SetPayloadString("<P.Message Content=\"你好\" />");
            msg.IsSave = false;

            var back = new BinaryMsg(msg.ToArray());
            Assert.Equal(BinaryMsg.RoomMsg, back.CommandType);
            Assert.Equal(100001u, back.From);
            Assert.Equal(uint.MaxValue, back.To);
            Assert.Equal(new[] { true, false, false, false }, new[] { back.Encrypt, back.Compress, back.APPClient, back.IsSave });
            Assert.Equal("<P.Message Content=\"你好\" />", back.GetPayloadString());
            // The header length is fixed, so it is expected to match the constant whatever the
            // payload size.
            Assert.Equal(BinaryMsg.HeaderLength, back.Header.Length);

            // Only the Header bytes are parsed back. A Length of 5,000,000,000 exceeds the uint
            // range, so it checks that the field is 64-bit.
            var file = new BinaryFileMsg(new BinaryFileMsg { CommandType = BinaryFileCommandType.sendFile, Length = 5000000000, LastLength = 1024, MD5 = "0123456789abcdef0123456789abcdef", Extension = ".gif" }.Header);
            Assert.Equal(new object[] { BinaryFileCommandType.sendFile, 5000000000L, 1024L, "0123456789abcdef0123456789abcdef", ".gif" },
                new object[] { file.CommandType, file.Length, file.LastLength, file.MD5, file.Extension });
        }
    }
}
