/*
 * An IPEndPoint that also satisfies the transport's IEndPoint interface and adds nothing else.
 */
using Calabash.Transport.Interface;
using System.Net;
using System.Net.NetworkInformation;

namespace Calabash.Transport.Service.Tcp
{
    class TcpEndPoint : IPEndPoint, IEndPoint
    {
        internal TcpEndPoint(IPAddress ip, int port) : base(ip, port)
        {

        }
    }
}
