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
            new Thread(Receive) { IsBackground = true }.Start(udp);
            if (Connected != null)
                Connected(this, new UDPEventArgs());
        }

        void Receive(object state)
        {
            UdpClient u = (UdpClient)state;
            IPEndPoint from = null;
            while (IsConnect)
            {
                try
                {
                    byte[] data = u.Receive(ref from);
                    if (RecivedMsg != null)
                        RecivedMsg(this, new UDPEventArgs(data));
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { return; }
            }
        }

        public void Send(byte[] data)
        {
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
