using NetMQ;
using NetMQ.Sockets;
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading.Tasks;

namespace IMLibrary.ExZeroMQ
{
    /// <summary>
    /// 接收数据事件类
    /// </summary>
    public class MQEventArgs : EventArgs
    {
        /// <summary>
        /// 客户端数据
        /// </summary>
        public byte[] Data;
        /// <summary>
        /// 客户端id
        /// </summary>
        public byte[] ClientID;

        /// <summary>
        /// 事件数据
        /// </summary>
        /// <param name="data">客户端数据</param>
        public MQEventArgs(byte[] data)
        {
            Data = data;
        }

        /// <summary>
        /// 事件数据
        /// </summary>
        /// <param name="clientID">服务端发送消息时附带的客户端id</param>
        /// <param name="data">客户端数据</param>
        public MQEventArgs(byte[] clientID, byte[] data)
        {
            Data = data;
            ClientID = clientID;
        }
    }

    /// <summary>
    /// ZeroMQ.NET客户端类型
    /// </summary>
    public enum ClientType
    {
        /// <summary>
        /// 对应服务端Response
        /// </summary>
        Request,
        /// <summary>
        /// 对应服务端Pub
        /// </summary>
        Sub,
        /// <summary>
        /// 对应服务端Router ， support async
        /// </summary>
        Dealer,
        /// <summary>
        /// 对应服务端Stream
        /// </summary>
        Stream,
        /// <summary>
        /// 对应服务端Push
        /// </summary>
        Pull,
        /// <summary>
        /// 对应服务端XPub
        /// </summary>
        XSub
    }

    /// <summary>
    /// ZeroMQ.NET客户端
    /// </summary>
    public class MQClient : IDisposable
    {
        private int _port;
        private NetMQSocket _socket;
        private ClientType _type;
        private string _ip;
        private Task _task;
        private bool _isRead = true;
        private readonly ConcurrentQueue<byte[]> _sendQueue = new ConcurrentQueue<byte[]>();

        /// <summary>
        /// 收到server数据
        /// </summary>
        /// <param name="e">数据</param>
        public delegate void ReceiveEventHandler(object sender, MQEventArgs e);

        /// <summary>
        /// 收到server数据
        /// </summary>
        public event ReceiveEventHandler Receive;

        /// <summary>
        /// 收到server信息
        /// </summary>
        /// <param name="e">server端发送的数据</param>
        private void OnReceive(MQEventArgs e)
        {
            if (Receive != null)
                Receive(this, e);
        }

        /// <summary>
        /// 客户端id
        /// </summary>
        public byte[] ClientID { get; set; }

        /// <summary>
        /// 套接字
        /// </summary>
        public NetMQSocket Socket {
            get
            {
                return _socket;
            }
        }

        /// <summary>
        /// 内部线程异步
        /// </summary>
        /// <param name="cSocket"></param>
        private void AsyncRead(NetMQSocket cSocket)
        {
            // The socket is used by this thread only (NetMQ sockets are not thread-safe): it sends
            // what Send queued, then waits up to 10 ms for a frame to read (a Request socket has
            // none before it sends). After Dispose clears the flag the loop leaves.
            while (_isRead)
            {
                try
                {
                    byte[] data;
                    while (_sendQueue.TryDequeue(out data)) cSocket.TrySendFrame(data);
                    // Only the first frame of a message is read per pass, and any further frames
                    // come through later passes as separate events.
                    byte[] result;
                    if ((cSocket.Poll(PollEvents.PollIn, TimeSpan.FromMilliseconds(10)) & PollEvents.PollIn) == 0
                        || !cSocket.TryReceiveFrameBytes(out result)) continue;
                    // Handlers run on the background thread, not the caller's thread, and an
                    // exception thrown by a handler is written out by the catch below.
                    OnReceive(new MQEventArgs(result));
                }
                catch (Exception ex) { Console.WriteLine(ex); }
            }
        }

        /// <summary>
        /// 连接
        /// </summary>
        /// <param name="serverIP">服务端ip地址</param>
        /// <param name="port">服务端port</param>
        /// <param name="type">客户端类型</param>
        public void Connect(string serverIP, int port, ClientType type, string clientId = "ClientId")
        {
            _type = type;
            _ip = serverIP;
            _port = port;

            // The id string is always encoded as UTF-8, so the server must compare identities byte
            // for byte with the same encoding.
            ClientID = Encoding.UTF8.GetBytes(clientId);

            switch (_type)
            {
                case ClientType.Request:
                    _socket = new RequestSocket();
                    break;
                case ClientType.Sub:
                    _socket = new SubscriberSocket();
                    break;
                case ClientType.Dealer:
                    _socket = new DealerSocket();
                    // Only a Dealer carries an identity, so a Router server sees these bytes as
                    // the first frame and can address replies back to this client.
                    _socket.Options.Identity = ClientID;
                    break;
                case ClientType.Stream:
                    _socket = new StreamSocket();
                    break;
                case ClientType.Pull:
                    _socket = new PullSocket();
                    break;
                case ClientType.XSub:
                    _socket = new XSubscriberSocket();
                    break;
                default:
                    _socket = new RequestSocket();
                    break;
            }

            // Connects only to the given host and port; a Connect call on an instance that already
            // holds a socket replaces the reference without closing the old one.
            _socket.Connect("tcp://" + _ip + ":" + _port);
        }

        /// <summary>
        /// 开启异步读写
        /// </summary>
        public void StartAsyncReceive()
        {
            // Starts at most one reader per instance; calling it before Connect hands a null
            // socket to the reader, whose failures are swallowed, so the loop spins.
            if (_task == null)
                _task = Task.Factory.StartNew(() => AsyncRead(_socket), TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data">要发送的数据</param>
        public void Send(byte[] data)
        {
            // After Dispose the flag is false, so sends are ignored instead of reaching the closed
            // socket.
            if (_isRead)
            {
                // Once the reader runs, the frame is queued for its thread. TrySendFrame returns
                // false without sending when the frame cannot go out at once, and that result is
                // dropped, so the caller gets no signal.
                if (_task != null) _sendQueue.Enqueue(data);
                else _socket.TrySendFrame(data);
            }
        }

        /// <summary>
        /// 销毁客户端
        /// </summary>
        public void Dispose()
        {
            // Clear the flag and let the reader loop leave before closing: NetMQ sockets are not
            // thread-safe.
            _isRead = false;
            if (_task != null) _task.Wait(1000);
            _socket.Close();
            _socket.Dispose();
        }
    }
}
