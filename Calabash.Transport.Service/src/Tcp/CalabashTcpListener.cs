/*
 * Listens for TCP connections on the endpoint from TcpEndPointProvider and wraps each accepted
 * socket in a CalabashTcpClient. If opening the listener fails, Start asks the provider for a new
 * port and tries once more.
 */
using Calabash.Common;
using Calabash.Transport.Interface;
using Calabash.Transport.Service.Common;
using System;
using System.Net.Sockets;

namespace Calabash.Transport.Service.Tcp
{
    [Inject]
    internal sealed class CalabashTcpListener : CalabashListener
    {
        private TcpEndPointProvider Provider { get; set; }


        private TcpListener listener;

        private int faultCount = 0;

        public CalabashTcpListener(TcpEndPointProvider Provider, Log4 log4) : base(log4)
        {
            this.Provider = Provider;
        }

        protected override IEndPointProvider GetEndPointProvider()
        {
            return Provider;
        }

        protected override void Start()
        {
            // Reset on every call, so faultCount only reaches 1 here, and a failing second attempt
            // throws out of Start.
            faultCount = 0;
            try
            {
                _Start();
            }
            catch (Exception )
            {
                faultCount++;
                if (faultCount < 10)
                {
                    GetEndPointProvider().Refresh();
                    _Start();
                }
            }
        }

        private void _Start()
        {
            // Reading ServerEndpoint from TcpEndPointProvider also writes its port to shared
            // memory.
            var ep = (GetEndPointProvider().ServerEndpoint as TcpEndPoint);

            listener = new TcpListener(ep);
            listener.Start();
        }

        protected override void Stop()
        {
            listener.Stop();
        }

        protected override IClient AcceptClient()
        {
            IClient client = null;
            try
            {
                // Blocks until a connection arrives. A SocketException, such as after Stop, goes
                // on to the accept loop; other errors are printed and null is returned.
                TcpClient tcpClient = listener.AcceptTcpClient();
                client = new CalabashTcpClient(tcpClient);
            }
            catch (SocketException skException)
            {
                throw skException;
            }

            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
            return client;
        }
    }
}
