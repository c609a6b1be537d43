/*
 * Runs a TcpListener on the endpoint supplied by TcpEndPointProvider and wraps each accepted
 * socket in a CalabashTcpClient. If binding throws, Start asks the provider for a new random port
 * and tries once more; a second failure propagates. Reading ServerEndpoint also publishes the port
 * to shared memory, so the port last published is the one actually bound.
 */
using Calabash.Transport.Interface;
using Calabash.Transport.Service.Common;
using System;
using System.Net.Sockets;

namespace Calabash.Transport.Service.Tcp
{
    /// <summary>
    /// Calabash监听
    /// </summary>
    [Calabash.Common.Inject]
    sealed class CalabashTcpListener : CalabashListener
    {
        public CalabashTcpListener(TcpEndPointProvider Provider)
        {
            this.Provider = Provider;
        }
        private TcpEndPointProvider Provider { get; set; }

        protected override IEndPointProvider GetEndPointProvider()
        {
            return Provider;
        }

        int faultCount;
        protected override void Start()
        {
            faultCount = 0;
            try
            {
                _Start();
            }
            catch (Exception)
            {
                faultCount += 1;
                if (faultCount < 10)
                {
                    var ep = GetEndPointProvider();
                    ep.Refresh();
                    _Start();
                }
            }



        }

        TcpListener listener = null;

        private void _Start()
        {
            TcpEndPoint endpoint = GetEndPointProvider().ServerEndpoint as TcpEndPoint;
            listener = new TcpListener(endpoint);
            listener.Start();
        }

        /// <summary>
        /// listener is null until Start has run.
        /// </summary>
        protected override void Stop()
        {
            listener.Stop();
        }


        /// <summary>
        /// Blocks until a connection arrives; socket errors are rethrown, and any other error is
        /// printed and null is returned.
        /// </summary>
        protected override IClient AcceptClient()
        {
            IClient client = null;
            try
            {

                var socketClient = listener.AcceptTcpClient();
                client = new CalabashTcpClient(socketClient);
            }
            catch (SocketException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return client;
        }
    }
}
