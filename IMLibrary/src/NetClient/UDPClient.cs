using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace IMLibrary.NetClient
{
    /// <summary>
    /// UDP 客户端：向一个服务器地址收发数据报
    /// </summary>
    public class UDPClient
    {
        UdpClient udp = null;

        public event EventHandler<UDPEventArgs> RecivedMsg;

        public event EventHandler<UDPEventArgs> Connected;

        public bool IsConnect { get; private set; }

        public void Connect(string ip, int port)
        {
            udp = new UdpClient();
            udp.Connect(ip, port);
            IsConnect = true;
            // The loop keeps running while IsConnect is true; Disconnect alone does not close the
            // socket.
            Listen(udp, () => IsConnect, (data, from) => { if (RecivedMsg != null) RecivedMsg(this, new UDPEventArgs(data)); });
            if (Connected != null)
                Connected(this, new UDPEventArgs());
        }

        /// <summary>
        /// 在后台线程上接收 u 的数据报，直到 u 关闭；收到的交给 received
        /// </summary>
        internal static void Listen(UdpClient u, Func<bool> current, Action<byte[], IPEndPoint> received)
        {
            new Thread(() =>
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] data;
                    try
                    {
                        // Blocks; closing u makes it throw and ends the thread.
                        data = u.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        // On a socket still in use, an error such as a reported unreachable port
                        // from an earlier send is skipped, and receiving continues.
                        if (!current()) return;
                        continue;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    try
                    {
                        // Handler exceptions are printed so one bad datagram does not end the
                        // thread.
                        received(data, from);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Send(byte[] data)
        {
            // Does nothing before Connect or after Disconnect.
            if (IsConnect)
                udp.Send(data, data.Length);
        }

        public void Disconnect()
        {
            IsConnect = false;
        }

        public void Shutdown()
        {
            IsConnect = false;
            if (udp != null)
                udp.Close();
        }
    }
}
