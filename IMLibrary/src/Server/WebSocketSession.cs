using WebSocketSharp;
using WebSocketSharp.Server;

namespace IMLibrary.Server
{
    /// <summary>
    /// WebSocket 会话：把打开、消息、关闭、错误交给所属服务
    /// </summary>
    public class WebSocketSession : WebSocketBehavior
    {
        private readonly WebSocketService service;

        /// <summary>
        /// service is dereferenced in every override, so it must not be null.
        /// </summary>
        public WebSocketSession(WebSocketService service)
        {
            this.service = service;
        }

        /// <summary>
        /// 会话附加数据
        /// </summary>
        public object Tag { get; set; }

        protected override void OnOpen()
        {
            // Each connection's session forwards to the one shared service.
            service.OnOpen(this);
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            service.OnMessage(this, e);
        }

        protected override void OnClose(CloseEventArgs e)
        {
            service.OnClose(this, e);
        }

        protected override void OnError(ErrorEventArgs e)
        {
            service.OnError(this, e);
        }
    }
}
