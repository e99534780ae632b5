using WebSocketSharp;
using WebSocketSharp.Server;

namespace IMLibrary.Server
{
    /// <summary>
    /// WebSocket 服务：一个路径上的会话由 WebSocketSession 转到这里处理
    /// </summary>
    public class WebSocketService
    {
        static WebSocketService()
        {
            // 大于一帧的消息会分片发送，每片都要等对方的延迟确认：一个数据块只发一帧
            WebSocket.FragmentLength = 65536;
        }

        public string Path { get; set; }

        public WebSocketServer WSServer { get; set; }

        /// <summary>
        /// 本路径的会话
        /// </summary>
        public WebSocketSessionManager Sessions
        {
            get
            {
                WebSocketServiceHost host;
                // Null until WSServer and Path are set and the path is registered.
                if (WSServer != null && Path != null && WSServer.WebSocketServices.TryGetServiceHost(Path, out host))
                    return host.Sessions;
                return null;
            }
        }

        /// <summary>
        /// Empty by default; subclasses override what they need.
        /// </summary>
        public virtual void OnOpen(WebSocketSession session) { }

        public virtual void OnClose(WebSocketSession session, CloseEventArgs e) { }

        public virtual void OnError(WebSocketSession session, ErrorEventArgs e) { }

        public virtual void OnMessage(WebSocketSession session, MessageEventArgs e) { }
    }
}
