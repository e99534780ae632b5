namespace IMLibrary.Net.Enum
{
    /// <summary>
    /// P2P 连接方式
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// UDP 直连（打洞成功）
        /// </summary>
        UdpDirect,
        /// <summary>
        /// 经 P2P 服务器中转
        /// </summary>
        UdpRelay
    }
}
