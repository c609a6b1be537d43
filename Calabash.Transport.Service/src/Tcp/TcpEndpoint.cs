/*
 * Gives an IPEndPoint the IEndPoint interface so endpoint providers can hand it out.
 */
using Calabash.Transport.Interface;
using System.Net;

namespace Calabash.Transport.Service.Tcp
{
    internal class TcpEndPoint : IPEndPoint, IEndPoint
    {
        internal TcpEndPoint(IPAddress ip, int port) : base(ip, port)
        {
        }
    }
}
