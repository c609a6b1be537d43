/*
 * Picks a random free loopback port at construction and uses it for both the client and the server
 * endpoint. Each read of ServerEndpoint writes the server port into shared memory under the key
 * last assigned to ShareMemoryKey. Refresh replaces only the server endpoint with a new port.
 */
using Calabash.Common;
using Calabash.Transport.Interface;
using Calabash.Transport.Service.Common;
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Calabash.Transport.Service.Tcp
{
    [Inject]
    class TcpEndPointProvider : IEndPointProvider
    {
        Random rd = new Random();
        TcpEndPoint clientEndPoint;
        TcpEndPoint serverEndpoint;


        string shareMemoryKey;

        public TcpEndPointProvider()
        {
            var ip = IPAddress.Parse("127.0.0.1");
            var port = CreatePort();
            clientEndPoint = new TcpEndPoint(ip, port);
            serverEndpoint = new TcpEndPoint(ip, port);
        }

        IEndPoint IEndPointProvider.ClientEndPoint
        {
            get
            {
                return clientEndPoint;
            }
        }

        IEndPoint IEndPointProvider.ServerEndpoint
        {
            get
            {
                // GetBytes on an int gives 4 bytes in machine byte order. For example, port 12345
                // on a little-endian host gives 39 30 00 00.
                ShareMemoryManagerHelper.Write(shareMemoryKey, BitConverter.GetBytes(serverEndpoint.Port).Take(4).ToArray());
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

        private int CreatePort()
        {
            // The upper bound of Random.Next is exclusive, so ports fall between 10000 and 19999.
            var port = rd.Next(10000, 20000);
            // The listening ports are read once, before the loop, and each retry is checked
            // against that snapshot.
            var usedPorts = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Select(p => p.Port);

            while (usedPorts.Contains(port))
            {
                port = rd.Next(10000, 20000);
            }

            return port;
        }

        void IEndPointProvider.Refresh()
        {
            var port = CreatePort();
            // ClientEndPoint keeps the port chosen in the constructor, so after a Refresh the two
            // endpoints differ.
            serverEndpoint = new TcpEndPoint(IPAddress.Parse("127.0.0.1"), port);
        }
    }
}
