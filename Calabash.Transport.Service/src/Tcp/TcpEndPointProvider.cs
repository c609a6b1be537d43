/*
 * Picks a free loopback port for the TCP listener and publishes it through shared memory. The
 * constructor gives the client and server endpoints the same random port, from 10000 to 19999,
 * that no active TCP listener uses; Refresh replaces only the server endpoint. Each read of
 * ServerEndpoint writes that port's 4 bytes under ShareMemoryKey, so another process can read it.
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
    internal class TcpEndPointProvider : IEndPointProvider
    {
        private Random rd = new Random();

        private TcpEndPoint clientEndPoint;

        private TcpEndPoint serverEndpoint;

        private string shareMemoryKey;

        public TcpEndPointProvider()
        {
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            var port = CreatePort();

            this.clientEndPoint = new TcpEndPoint(ip, port);
            this.serverEndpoint = new TcpEndPoint(ip, port);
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
                // Set ShareMemoryKey before the first read: the helper opens its map with the
                // first key it gets and keeps that map for later writes.
                ShareMemoryManagerHelper.Write(this.shareMemoryKey, BitConverter.GetBytes(serverEndpoint.Port).Take(4).ToArray());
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
                this.shareMemoryKey = value;
            }
        }

        private int CreatePort()
        {
            // Next's upper bound is exclusive, so ports run from 10000 to 19999.
            int port = rd.Next(10000, 20000);

            IPGlobalProperties ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();

            // The active listeners are read once; the loop draws again until the port is not among
            // them.
            var excludePorts = ipGlobalProperties.GetActiveTcpListeners().Select(p => p.Port);
            while (excludePorts.Contains(port))
            {
                port = rd.Next(10000, 20000);
            }

            return port;
        }

        void IEndPointProvider.Refresh()
        {
            // Only the server endpoint moves; ClientEndPoint keeps the constructor's port.
            int port = CreatePort();
            this.serverEndpoint = new TcpEndPoint(IPAddress.Parse("127.0.0.1"), port);
        }
    }
}
