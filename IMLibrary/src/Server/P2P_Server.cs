using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using IMLibrary.NetClient;

namespace IMLibrary.Server
{
    /// <summary>
    /// P2P 服务器（UDP）：客户端注册得到主机ID；一方请求介绍另一方时，把双方在本服务器看到的地址
    /// 互相告知，双方据此打洞直连；直连不通时经本服务器中转。包格式见 P2PClientV1。
    /// </summary>
    public class P2P_Server
    {
        /// <summary>
        /// The two maps are kept in step; entries are added and removed together.
        /// </summary>
        readonly Dictionary<long, IPEndPoint> hosts = new Dictionary<long, IPEndPoint>();
        readonly Dictionary<IPEndPoint, long> hostIDs = new Dictionary<IPEndPoint, long>();
        /// <summary>
        /// Ids start at 1; 0 means unregistered for both server and client.
        /// </summary>
        long lastID = 0;
        UdpClient udp = null;

        public int Port { get; private set; }

        public P2P_Server(int port)
        {
            Port = port;
        }

        public P2P_Server()
            : this(9004)
        {
        }

        public void Start()
        {
            udp = new UdpClient(new IPEndPoint(IPAddress.Any, Port));
            UdpClient u = udp;
            UDPClient.Listen(u, () => udp == u, (data, from) => Received(u, data, from));
        }

        public void Stop()
        {
            if (udp != null)
            {
                udp.Close();
                udp = null;
            }
        }

        void Received(UdpClient u, byte[] data, IPEndPoint from)
        {
            if (data.Length == 0)
                return;
            long id;
            hostIDs.TryGetValue(from, out id);
            if (data[0] == P2PClientV1.Register)
            {
                // A repeated Register from the same endpoint gets the same id back, since the
                // client retries until answered.
                if (id == 0)
                {
                    id = ++lastID;
                    hosts[id] = from;
                    hostIDs[from] = id;
                }
                Send(u, P2PClientV1.Pack(P2PClientV1.Register, BitConverter.GetBytes(id)), from);
                return;
            }
            // Anything else from an unregistered endpoint is ignored.
            if (id == 0)
                return;
            if (data[0] == P2PClientV1.Unregister)
            {
                hosts.Remove(id);
                hostIDs.Remove(from);
                return;
            }
            IPEndPoint peer;
            // Bytes 1-8 name the target host; an unknown target drops the packet.
            if (data.Length < 9 || !hosts.TryGetValue(BitConverter.ToInt64(data, 1), out peer))
                return;
            long peerID = BitConverter.ToInt64(data, 1);
            if (data[0] == P2PClientV1.Introduce)
            {
                // Both sides get the other's endpoint as this server sees it, so both can punch at
                // once. Layout: id, 4-byte port, address.
                Send(u, P2PClientV1.Pack(P2PClientV1.Introduce, BitConverter.GetBytes(peerID), BitConverter.GetBytes(peer.Port), peer.Address.GetAddressBytes()), from);
                Send(u, P2PClientV1.Pack(P2PClientV1.Introduce, BitConverter.GetBytes(id), BitConverter.GetBytes(from.Port), from.Address.GetAddressBytes()), peer);
            }
            else if (data[0] == P2PClientV1.Relay)
            {
                // The target id is overwritten in place with the sender's, so the receiver learns
                // who sent it.
                Buffer.BlockCopy(BitConverter.GetBytes(id), 0, data, 1, 8);
                Send(u, data, peer);
            }
        }

        static void Send(UdpClient u, byte[] data, IPEndPoint to)
        {
            try
            {
                u.Send(data, data.Length, to);
            }
            catch (SocketException) { }
        }
    }
}
