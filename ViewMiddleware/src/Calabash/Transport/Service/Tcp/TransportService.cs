/*
 * A singleton TCP transport service that receives the client manager and every CalabashTcpListener
 * through injection. Start starts each listener and routes its accepted clients to
 * ClientManager.Accept. Stop stops each listener in turn.
 */
using Calabash.Common;
using Calabash.Protocol.Common;
using Calabash.Transport.Interface;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Calabash.Transport.Service.Tcp
{
    /// <summary>
    /// Tcp传输服务
    /// </summary>
    [Inject(InjectServiceAttribute.InjectServiceRegisterType.Singleton)]
    internal class TransportService : ITransportService
    {
        public TransportService(IClientManager ClientManager, IEnumerable<CalabashTcpListener> Listeners)
        {
            this.ClientManager = ClientManager;
            this.listeners = Listeners;
        }

        private IClientManager ClientManager { get; set; }
        private IEnumerable<CalabashTcpListener> listeners;
        /// <summary>
        /// Start and Stop iterate this IListener-typed view, so their calls bind to the explicit
        /// IListener members, which also run the accept loop, and not to the protected abstract
        /// ones.
        /// </summary>
        public IEnumerable<IListener> Listeners => this.listeners;

        void ITransportService.Start()
        {
            foreach (var listener in this.Listeners)
            {
                listener.Start();
                listener.OnAcceptClient = this.OnAcceptClient;
            }
            
        }

        private void OnAcceptClient(IClient client)
        {
            // Passing the client to the manager registers it, subscribes to its requests and sends
            // the welcome message.
            this.ClientManager.Accept(client);
        }

        void ITransportService.Stop()
        {
            foreach (var listener in this.Listeners)
            {
                listener.Stop();
            }
        }
    }
}
