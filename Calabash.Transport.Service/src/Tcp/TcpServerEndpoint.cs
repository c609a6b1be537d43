using Calabash.Transport.Service.Common;

namespace Calabash.Transport.Service.Tcp
{
    /// <summary>
    /// Server description with a listen address string and a port number.
    /// </summary>
    internal class TcpServerEndpoint : ServerEndpoint
    {
        /// <summary>
        /// 监听地址
        /// </summary>
        public string IPAddr;

        /// <summary>
        /// 端口号
        /// </summary>
        public int Port;

    }
}
