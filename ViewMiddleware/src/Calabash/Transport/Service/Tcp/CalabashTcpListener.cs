/*
 * Implements the TCP side of CalabashListener. Start binds a TcpListener to the server endpoint of
 * the injected TcpEndPointProvider, Stop stops it, and AcceptClient blocks until the next
 * connection and wraps it in a CalabashTcpClient. If binding fails, Start asks the provider for a
 * new port and tries once more.
 */
using Calabash.Transport.Service.Common;
using System;
using Calabash.Transport.Interface;
using Calabash.Common;
using System.Net.Sockets;

namespace Calabash.Transport.Service.Tcp
{
    [Inject]
    sealed class CalabashTcpListener : CalabashListener
    {
        int faultCount;

        TcpListener listener;

        public CalabashTcpListener(TcpEndPointProvider Provider)
        {
            this.Provider = Provider;
        }

        private TcpEndPointProvider Provider
        {
            get;
            set;
        }

        protected override IEndPointProvider GetEndPointProvider()
        {
            return Provider;
        }

        protected override void Start()
        {
            // The counter is reset on every Start, so one call makes at most one retry. An
            // exception from the retry is not caught here.
            faultCount = 0;
            try
            {
                _Start();
            }
            catch (Exception)
            {
                faultCount++;
                if (faultCount < 10)
                {
                    // Refresh moves the server endpoint to a new random free port.
                    GetEndPointProvider().Refresh();
                    _Start();
                }
            }
        }

        private void _Start()
        {
            // Reading ServerEndpoint writes its port to shared memory before the bind happens.
            var ep = GetEndPointProvider().ServerEndpoint as TcpEndPoint;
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
            // A SocketException, such as the one raised when Stop interrupts a pending accept,
            // reaches the caller. Any other failure is printed, and null is returned.
            try
            {
                client = new CalabashTcpClient(listener.AcceptTcpClient());
            }
            catch (SocketException se)
            {
                throw se;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return client;
        }
    }
}
