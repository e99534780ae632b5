using IMLibrary.BinaryPacket;
using Xunit;

namespace Daldanix.Tests
{
    public class PacketTests
    {
        [Fact]
        public void HeadersSurviveBytesOutAndBackIn()
        {
            var file = new FilePacket(new FilePacket { CommandType = 3, Payload = new byte[] { 9, 8, 7 } }.ToArray());
            Assert.Equal(3, file.CommandType);
            Assert.Equal(new byte[] { 9, 8, 7 }, file.Payload);
            Assert.Equal(new byte[] { 3 }, file.Header);

            var image = new ImagePacket(new ImagePacket { CommandType = 7, Index = 3, IsExsit = true, ExsitIndex = 255, ExsitIsOld = false }.ToArray());
            Assert.Equal(new byte[] { 7, 3, 1, 255, 0 }, image.ToArray());
            Assert.Equal(0, image.PayloadLength);

            var order = new RemoteDesketOrder(new RemoteDesketOrder { orderType = RemoteDesketOrder.OrderType.MouseWheel, KeyCode = 0x41, X = 800, Y = -1, Delta = 120 }.ToArray());
            Assert.Equal(RemoteDesketOrder.OrderType.MouseWheel, order.orderType);
            Assert.Equal(new[] { 0x41, 800, -1, 120 }, new[] { order.KeyCode, order.X, order.Y, order.Delta });
        }
    }
}
