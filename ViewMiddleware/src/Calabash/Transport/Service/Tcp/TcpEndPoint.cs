/*
 * Lets an IP address and port serve as the transport's IEndPoint.
 */
using Calabash.Transport.Interface;
using System.Net;

namespace Calabash.Transport.Service.Tcp
{
    class TcpEndPoint : IPEndPoint, IEndPoint
    {
        internal TcpEndPoint(IPAddress ip, int port) : base(ip, port)
        {
        }
    }
}
