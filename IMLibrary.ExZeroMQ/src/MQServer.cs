using NetMQ;
using NetMQ.Sockets;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace IMLibrary.ExZeroMQ
{
    /// <summary>
    /// ZeroMQ.NET服务端类型
    /// </summary>
    public enum ServerType
    {
        /// <summary>
        /// 对应客户端Request
        /// </summary>
        Response,
        /// <summary>
        /// 对应客户端Sub
        /// </summary>
        Pub,
        /// <summary>
        /// 对应客户端Dealer, support async
        /// </summary>
        Router,
        /// <summary>
        /// 对应客户端Stream
        /// </summary>
        Stream,
        /// <summary>
        /// 对应客户端Pull
        /// </summary>
        Push,
        /// <summary>
        /// 对应客户端XSub
        /// </summary>
        XPub
    }

    /// <summary>
    /// ZeroMQ服务端
    /// </summary>
    public class MQServer : IDisposable
    {
        private int _port;
        private NetMQSocket _socket;
        private ServerType _type;
        private Task _task;
        private bool _isRead = true;
        private readonly ConcurrentQueue<byte[][]> _sendQueue = new ConcurrentQueue<byte[][]>();

        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public MQServer() { }

        /// <summary>
        /// 指定端口和sock类型
        /// </summary>
        /// <param name="port"></param>
        /// <param name="type"></param>
        public MQServer(int port, ServerType type)
        {
            _type = type;
            _port = port;
            CreateServer();
        }

        /// <summary>
        /// 收到client数据
        /// </summary>
        /// <param name="e">数据</param>
        public delegate void ReceiveEventHandler(object sender, MQEventArgs e);

        /// <summary>
        /// 收到client数据
        /// </summary>
        public event ReceiveEventHandler Receive;

        /// <summary>
        /// 收到client信息
        /// </summary>
        /// <param name="e">client端发送过来的事件的参数</param>
        private void OnReceive(MQEventArgs e)
        {
            if (Receive != null)
                Receive(this, e);
        }

        /// <summary>
        /// 套接字
        /// </summary>
        public NetMQSocket Socket
        {
            get
            {
                return _socket;
            }
        }

        /// <summary>
        /// 创建服务器
        /// </summary>
        private void CreateServer()
        {
            switch (_type)
            {
                case ServerType.Response:
                    _socket = new ResponseSocket();
                    break;
                case ServerType.Pub:
                    _socket = new PublisherSocket();
                    break;
                case ServerType.Router:
                    _socket = new RouterSocket();
                    break;
                case ServerType.Stream:
                    _socket = new StreamSocket();
                    break;
                case ServerType.Push:
                    _socket = new PushSocket();
                    break;
                case ServerType.XPub:
                    _socket = new XPublisherSocket();
                    break;
                default:
                    _socket = new ResponseSocket();
                    break;
            }
            // Binds on all interfaces at the port; the parameterless constructor skips this and
            // leaves the socket null.
            _socket.Bind("tcp://*:" + _port);
        }

        /// <summary>
        /// 内部线程异步
        /// </summary>
        /// <param name="socket"></param>
        private void AsyncRead(NetMQSocket socket)
        {
            while (_isRead)
            {
                try
                {
                    // The socket is used by this thread only (NetMQ sockets are not thread-safe): it
                    // sends what Send queued first.
                    byte[][] frames;
                    while (_sendQueue.TryDequeue(out frames)) socket.SendMultipartBytes(frames);
                    // A Router or Stream prefixes each message with the sender's identity frame, so
                    // two frames are read as id then data; other types read one frame per event.
                    // Waits up to 10 ms for a frame to read (a socket that cannot receive, such as
                    // Pub or Push, never has one), so Dispose finds the loop gone.
                    byte[] first;
                    if ((socket.Poll(PollEvents.PollIn, TimeSpan.FromMilliseconds(10)) & PollEvents.PollIn) == 0
                        || !socket.TryReceiveFrameBytes(out first)) continue;
                    if (_type == ServerType.Router || _type == ServerType.Stream)
                    {
                        var id = first;
                        var data = socket.ReceiveFrameBytes();//接受客户端消息
                        // The id here equals the Dealer client's ClientID, so it can be passed
                        // back to Send(clientID, data) unchanged.
                        OnReceive(new MQEventArgs(id, data));
                    }
                    else
                    {
                        var data = first;//接受客户端消息
                        OnReceive(new MQEventArgs(data));
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex); }
            }
        }

        /// <summary>
        /// 开启异步读写
        /// </summary>
        public void StartAsyncReceive()
        {
            // Starts at most one reader per instance; with the parameterless constructor the
            // socket is null.
            if (_task == null)
                _task = Task.Factory.StartNew(() => AsyncRead(_socket), TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data">要发送的数据</param>
        public void Send(byte[] data)
        {
            // Once the reader runs, the frame is queued for its thread, which blocks until it is
            // sent; there is no check against a disposed socket.
            if (_task != null) _sendQueue.Enqueue(new[] { data });
            else _socket.SendFrame(data);
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="clientID">客户端id</param>
        /// <param name="data">要发送的数据</param>
        public void Send(byte[] clientID, byte[] data)
        {
            if (_type == ServerType.Router || _type == ServerType.Stream)
            {
                if (_task != null) _sendQueue.Enqueue(new[] { clientID, data });
                else _socket.SendMoreFrame(clientID).SendFrame(data);
            }
            else
                Send(data);
        }

        /// <summary>
        /// 销毁服务器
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
