/*
 * Starts and stops every injected TCP listener and sends each client they accept to the client
 * manager. Start starts each listener and then sets its OnAcceptClient to pass clients to
 * ClientManager.Accept, which registers them and forwards their requests. Stop stops each listener
 * in turn.
 */
using Calabash.Common;
using Calabash.Transport.Interface;
using Calabash.Transport.Service.Tcp;
using System.Collections.Generic;

namespace Calabash.Transport.Service
{
    [Inject]
    internal class TransportService : ITransportService
    {
        private IEnumerable<CalabashTcpListener> listeners;

        public TransportService(IClientManager ClientManager, IEnumerable<CalabashTcpListener> Listeners)
        {
            this.ClientManager = ClientManager;
            listeners = Listeners;
        }

        private IClientManager ClientManager { get; set; }

        public IEnumerable<IListener> Listeners
        {
            get
            {
                return listeners;
            }
        }

        private void OnAcceptClient(IClient client)
        {
            ClientManager.Accept(client);
        }

        void ITransportService.Start()
        {
            foreach (var l in Listeners)
            {
                l.Start();
                l.OnAcceptClient = OnAcceptClient;
            }
        }

        void ITransportService.Stop()
        {
            foreach (var l in Listeners)
            {
                l.Stop();
            }
        }
    }
}
