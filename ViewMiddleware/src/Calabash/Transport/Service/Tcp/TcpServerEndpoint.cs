/*
 * Holds a TCP server address and port as public fields on ServerEndpoint.
 */
using Calabash.Transport.Service.Common;

namespace Calabash.Transport.Service.Tcp
{
    class TcpServerEndpoint : ServerEndpoint
    {
        public string IPAddr;
        public int Port;

        public TcpServerEndpoint()
        {
        }
    }
}
