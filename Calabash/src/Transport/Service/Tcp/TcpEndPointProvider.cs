/*
 * Chooses a free loopback TCP port between 10000 and 19999 and exposes it as both the client and
 * the server endpoint. Each read of ServerEndpoint writes the server port, as its four
 * BitConverter bytes, to shared memory under ShareMemoryKey, so that key is expected to be set
 * before the first read. Refresh picks a new port for the server endpoint only, so after it the
 * client endpoint keeps the old port.
 */
using Calabash.Transport.Interface;
using Calabash.Transport.Service.Common;
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Calabash.Transport.Service.Tcp
{
    /// <summary>
    /// TCP终端提供者
    /// </summary>
    [Calabash.Common.Inject]
    class TcpEndPointProvider : IEndPointProvider
    {
        Random rd = new Random();
        TcpEndPoint clientEndPoint;
        TcpEndPoint serverEndpoint;
        string shareMemoryKey;

        public TcpEndPointProvider()
        {
            var ip = System.Net.IPAddress.Parse("127.0.0.1");
            var port = CreatePort();

            clientEndPoint = new TcpEndPoint(ip, port);
            serverEndpoint = new TcpEndPoint(ip, port);
        }

        IEndPoint IEndPointProvider.ClientEndPoint
        {
            get { return clientEndPoint; }
        }

        IEndPoint IEndPointProvider.ServerEndpoint
        {
            get
            {
                ShareMemoryManagerHelper.Write(shareMemoryKey, BitConverter.GetBytes(serverEndpoint.Port).Take(ShareMemoryManagerHelper.BUFFE_SIZE).ToArray());
                return serverEndpoint;
            }
        }

        string IEndPointProvider.ShareMemoryKey
        {
            get
            {
                return shareMemoryKey;
            }
            set
            {
                shareMemoryKey = value;
            }
        }

        /// <summary>
        /// The active listener list is read once, so a port taken after that snapshot can still be
        /// returned; Random.Next excludes its upper bound of 20000.
        /// </summary>
        private int CreatePort()
        {
            int port = rd.Next(10000, 20000);
            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            var ports = ipGlobalProperties.GetActiveTcpListeners().Select(p => p.Port);
            while (ports.Contains(port))
            {
                port = rd.Next(10000, 20000);
            }
            return port;
        }
        void IEndPointProvider.Refresh()
        {
            var port = CreatePort();
            serverEndpoint = new TcpEndPoint(System.Net.IPAddress.Parse("127.0.0.1"), port);
        }
    }
}
