using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IMLibrary.Net.Enum;

namespace IMLibrary.NetClient
{
    /// <summary>
    /// P2P 客户端：向 P2P 服务器注册得到主机ID；请求服务器介绍对方主机后先向对方打洞，
    /// 直连不通时经服务器中转。连接数据按序号逐包确认、超时重发，可靠有序。
    /// 包的首字节为类型，服务器与客户端之间：1 注册，2 介绍，3 中转，4 注销；对端之间：5 打洞，6 打洞应答，7 数据，8 确认，
    /// 9 数据的前段（一个数据报装不下的数据分段发送，收齐后一并交出）。
    /// </summary>
    public class P2PClientV1
    {
        /// <summary>
        /// These type bytes are shared with P2P_Server; both sides must change together.
        /// </summary>
        internal const byte Register = 1, Introduce = 2, Relay = 3, Unregister = 4;
        const byte Punch = 5, PunchAck = 6, Data = 7, Ack = 8, More = 9;

        /// <summary>
        /// 为 true 时不打洞，一律经服务器中转
        /// </summary>
        public static bool RelayOnly = false;

        /// <summary>
        /// 打洞无应答多久后改为中转（毫秒）
        /// </summary>
        const int PunchTimeout = 2000;

        /// <summary>
        /// 未确认的数据包多久后重发（毫秒）
        /// </summary>
        const int ResendTime = 300;

        /// <summary>
        /// 一包最多带的数据（一个 UDP 数据报最多 65507 字节，留出包头）
        /// </summary>
        const int MaxPiece = 60000;

        readonly object sync = new object();
        readonly IPEndPoint serverEP;
        UdpClient udp = null;
        Timer timer = null;
        int ticks = 0;
        bool connected = false;
        long peerID = 0;
        IPEndPoint peerEP = null;
        DateTime punchStart = DateTime.MinValue;
        readonly Queue<byte[]> sendQueue = new Queue<byte[]>();
        byte[] inFlight = null;
        DateTime lastSend;
        /// <summary>
        /// Both start at 0, so the first data packet carries sequence 1.
        /// </summary>
        uint sendSeq = 0, recvSeq = 0;
        readonly System.IO.MemoryStream recvPieces = new System.IO.MemoryStream();

        public P2PClientV1(string serverIP, int port, bool isSend)
        {
            serverEP = new IPEndPoint(IPAddress.Parse(serverIP), port);
        }

        /// <summary>
        /// 已在服务器注册，e.ServerID 为本机主机ID
        /// </summary>
        public event EventHandler<UDPEventArgs> ServerRegistered;

        /// <summary>
        /// 已与对方建立连接（直连或中转）
        /// </summary>
        public event EventHandler<UDPEventArgs> Connected;

        /// <summary>
        /// 收到对方的连接数据
        /// </summary>
        public event EventHandler<UDPEventArgs> RecivedData;

        /// <summary>
        /// 服务器分配的主机ID，未注册时为 0
        /// </summary>
        public long ServerID { get; private set; }

        public bool IsStartServer { get; private set; }

        public ConnectionType ConnectionType { get; private set; }

        /// <summary>
        /// 每包最大数据长度
        /// </summary>
        public int MTU
        {
            get { return 1024; }
        }

        /// <summary>
        /// 尚有数据未被对方确认
        /// </summary>
        public bool IsSending
        {
            get
            {
                lock (sync)
                    return inFlight != null || sendQueue.Count > 0;
            }
        }

        /// <summary>
        /// 打开本地 UDP 端口并向服务器注册
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (IsStartServer)
                    return;
                IsStartServer = true;
                // Port 0 lets the system pick; the server learns the public endpoint from the
                // Register packet.
                udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
                UdpClient u = udp;
                // u is captured so this listen thread ends after Stop nulls udp, not when a new
                // socket appears.
                UDPClient.Listen(u, () => udp == u, (data, from) => Received(data, from, false));
                // 100 ms ticks: Register retried every 5 ticks, Introduce every 10, punching every
                // tick.
                timer = new Timer(OnTimer, null, 0, 100);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                if (!IsStartServer)
                    return;
                // Unregister must go out before udp is closed, since SendTo does nothing once udp
                // is null.
                timer.Dispose();
                SendTo(new byte[] { Unregister }, serverEP);
                IsStartServer = false;
                udp.Close();
                udp = null;
            }
        }

        /// <summary>
        /// 请求服务器介绍主机 hostID，注册前请求的在注册后发出
        /// </summary>
        public void RequestNATIntroduction(long hostID)
        {
            lock (sync)
            {
                // Repeating the same host is allowed; a different host is ignored once one is
                // chosen or connected.
                if (connected || (peerID != 0 && peerID != hostID))
                    return;
                peerID = hostID;
                // Before registration the host is only remembered; the Register reply handler
                // sends it.
                if (ServerID != 0)
                    SendTo(Pack(Introduce, BitConverter.GetBytes(hostID)), serverEP);
            }
        }

        /// <summary>
        /// 向对方可靠有序地发送数据，未连接时先排队
        /// </summary>
        public void SendConnectData(byte[] data)
        {
            lock (sync)
            {
                // 队列中每段的首字节为包类型
                int pos = 0;
                // do/while so empty data still queues one empty Data piece. Example: 130000 bytes
                // gives More 60000, More 60000, Data 10000.
                do
                {
                    int length = Math.Min(MaxPiece, data.Length - pos);
                    // Queued pieces carry no sequence; SendNext numbers them, so FlushSendQueue
                    // leaves no gap in numbering.
                    sendQueue.Enqueue(Pack(pos + length < data.Length ? More : Data, Sub(data, pos, length)));
                    pos += length;
                }
                while (pos < data.Length);
                SendNext();
            }
        }

        /// <summary>
        /// 丢弃尚未发出的数据（已发出待确认的一包照常送达）
        /// </summary>
        public void FlushSendQueue()
        {
            lock (sync)
                sendQueue.Clear();
        }

        void SendNext()
        {
            // Only one packet is ever in flight; the next goes after its Ack.
            if (!connected || inFlight != null || sendQueue.Count == 0)
                return;
            byte[] piece = sendQueue.Dequeue();
            // Wire layout: type, 4-byte sequence, payload, so the header is 5 bytes.
            inFlight = Pack(piece[0], BitConverter.GetBytes(++sendSeq), Sub(piece, 1));
            SendPeer(inFlight);
        }

        void OnTimer(object state)
        {
            lock (sync)
            {
                if (!IsStartServer)
                    return;
                ticks++;
                if (ServerID == 0)
                {
                    // ticks starts at 1, so the first Register goes out at once, then every 500
                    // ms.
                    if (ticks % 5 == 1)
                        SendTo(new byte[] { Register }, serverEP);
                }
                else if (!connected && peerEP == null && peerID != 0)
                {
                    if (ticks % 10 == 0)
                        SendTo(Pack(Introduce, BitConverter.GetBytes(peerID)), serverEP);
                }
                else if (!connected && peerEP != null)
                {
                    // Punch repeats for PunchTimeout after the Introduce reply, then falls back to
                    // relaying.
                    if ((DateTime.Now - punchStart).TotalMilliseconds < PunchTimeout)
                        SendTo(Pack(Punch, BitConverter.GetBytes(ServerID)), peerEP);
                    else
                        SetConnected(ConnectionType.UdpRelay);
                }
                else if (inFlight != null && (DateTime.Now - lastSend).TotalMilliseconds >= ResendTime)
                    SendPeer(inFlight);
            }
        }

        void Received(byte[] data, IPEndPoint from, bool relayed)
        {
            // Empty datagrams are dropped before data[0] is read.
            if (data.Length == 0)
                return;
            // Relayed packets come with from null, so relayed is tested first.
            bool fromServer = !relayed && from.Equals(serverEP);
            if (fromServer && data[0] == Register && data.Length >= 9)
            {
                long id;
                lock (sync)
                {
                    // Duplicate Register replies are ignored; the first id stays.
                    if (ServerID != 0)
                        return;
                    id = ServerID = BitConverter.ToInt64(data, 1);
                    if (peerID != 0)
                        SendTo(Pack(Introduce, BitConverter.GetBytes(peerID)), serverEP);
                }
                // Raised after the lock is released, so a slow handler does not hold up the timer
                // or senders.
                Raise(ServerRegistered, new UDPEventArgs() { ServerID = id });
            }
            else if (fromServer && data[0] == Introduce && data.Length > 13)
            {
                lock (sync)
                {
                    long id = BitConverter.ToInt64(data, 1);
                    // Ignored while punching, connected, or bound to another host.
                    if (connected || peerEP != null || (peerID != 0 && peerID != id))
                        return;
                    peerID = id;
                    // Introduce reply: type, 8-byte id, 4-byte port, address bytes from offset 13.
                    peerEP = new IPEndPoint(new IPAddress(Sub(data, 13)), BitConverter.ToInt32(data, 9));
                    punchStart = DateTime.Now;
                    if (RelayOnly)
                        SetConnected(ConnectionType.UdpRelay);
                    else
                        SendTo(Pack(Punch, BitConverter.GetBytes(ServerID)), peerEP);
                }
            }
            else if (fromServer && data[0] == Relay && data.Length > 9)
            {
                long id = BitConverter.ToInt64(data, 1);
                lock (sync)
                    if (peerID == 0)
                        peerID = id;
                if (id == peerID)
                    Received(Sub(data, 9), null, true);
            }
            else if ((data[0] == Punch || data[0] == PunchAck) && data.Length >= 9 && !relayed && !RelayOnly)
            {
                lock (sync)
                {
                    long id = BitConverter.ToInt64(data, 1);
                    if (peerID != 0 && peerID != id)
                        return;
                    // Every Punch is answered, even after connecting, so a side still punching
                    // gets through; PunchAck is never answered, so there is no loop.
                    if (data[0] == Punch)
                        SendTo(Pack(PunchAck, BitConverter.GetBytes(ServerID)), from);
                    if (connected)
                        return;
                    peerID = id;
                    peerEP = from;
                    SetConnected(ConnectionType.UdpDirect);
                }
            }
            else if ((data[0] == Data || data[0] == More) && data.Length >= 5 && (relayed || from.Equals(peerEP)))
            {
                uint seq = BitConverter.ToUInt32(data, 1);
                byte[] received = null;
                lock (sync)
                {
                    // Data can arrive before this side decides; the first packet's route fixes the
                    // connection type.
                    SetConnected(relayed ? ConnectionType.UdpRelay : ConnectionType.UdpDirect);
                    // Every packet is acknowledged, duplicates too, since an earlier Ack may be
                    // lost; only seq == recvSeq + 1 is kept, so duplicates and out-of-order
                    // packets are dropped.
                    SendPeer(Pack(Ack, BitConverter.GetBytes(seq)));
                    if (seq == recvSeq + 1)
                    {
                        recvSeq = seq;
                        recvPieces.Write(data, 5, data.Length - 5);
                        // More pieces accumulate until a Data piece ends the message.
                        if (data[0] == Data)
                        {
                            received = recvPieces.ToArray();
                            recvPieces.SetLength(0);
                        }
                    }
                }
                if (received != null)
                    Raise(RecivedData, new UDPEventArgs(received));
            }
            else if (data[0] == Ack && data.Length >= 5 && (relayed || from.Equals(peerEP)))
            {
                lock (sync)
                {
                    // The Ack must match the in-flight sequence in bytes 1-4; stale Acks are
                    // ignored.
                    if (inFlight != null && BitConverter.ToUInt32(data, 1) == BitConverter.ToUInt32(inFlight, 1))
                    {
                        inFlight = null;
                        SendNext();
                    }
                }
            }
        }

        /// <summary>
        /// 记下连接方式，触发 Connected，发出排队的数据
        /// </summary>
        void SetConnected(ConnectionType type)
        {
            // Only the first call counts; the type is then fixed.
            if (connected)
                return;
            connected = true;
            ConnectionType = type;
            Raise(Connected, new UDPEventArgs());
            SendNext();
        }

        void Raise(EventHandler<UDPEventArgs> handler, UDPEventArgs e)
        {
            // No events after Stop.
            if (handler != null && IsStartServer)
                handler(this, e);
        }

        void SendPeer(byte[] packet)
        {
            lastSend = DateTime.Now;
            if (ConnectionType == ConnectionType.UdpDirect)
                SendTo(packet, peerEP);
            else
                SendTo(Pack(Relay, BitConverter.GetBytes(peerID), packet), serverEP);
        }

        void SendTo(byte[] data, IPEndPoint ep)
        {
            try
            {
                if (udp != null)
                    udp.Send(data, data.Length, ep);
            }
            catch (SocketException) { }
        }

        /// <summary>
        /// Type byte followed by the parts in order; Pack(Ack, 4 bytes) gives 5 bytes.
        /// </summary>
        internal static byte[] Pack(byte type, params byte[][] parts)
        {
            int length = 1;
            foreach (byte[] p in parts)
                length += p.Length;
            byte[] data = new byte[length];
            data[0] = type;
            int pos = 1;
            foreach (byte[] p in parts)
            {
                Buffer.BlockCopy(p, 0, data, pos, p.Length);
                pos += p.Length;
            }
            return data;
        }

        static byte[] Sub(byte[] data, int offset)
        {
            return Sub(data, offset, data.Length - offset);
        }

        static byte[] Sub(byte[] data, int offset, int length)
        {
            byte[] sub = new byte[length];
            Buffer.BlockCopy(data, offset, sub, 0, length);
            return sub;
        }
    }
}
