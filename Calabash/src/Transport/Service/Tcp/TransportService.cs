/*
 * Starts and stops every injected CalabashTcpListener and hands each client they accept to the
 * IClientManager. Start starts each listener and then sets its OnAcceptClient callback, which
 * forwards the client to ClientManager.Accept. Stop only stops the listeners. The listeners are
 * exposed as IListener through the Listeners property.
 */
using Calabash.Transport.Interface;
using System.Collections.Generic;

namespace Calabash.Transport.Service.Tcp
{
    /// <summary>
    /// 传输服务
    /// </summary>
    [Calabash.Common.Inject]
    class TransportService : ITransportService
    {
        public TransportService(IClientManager ClientManager, IEnumerable<CalabashTcpListener> Listeners)
        {
            this.ClientManager = ClientManager;
            this.listeners = Listeners;
        }
        /// <summary>
        /// 客户端管理
        /// </summary>
        private IClientManager ClientManager { get; set; }

        /// <summary>
        /// 监听服列表
        /// </summary>
        public IEnumerable<IListener> Listeners
        {
            get
            {
                return listeners;
            }
        }

        private IEnumerable<CalabashTcpListener> listeners;

        /// <summary>
        /// 收到客户端连接
        /// </summary>
        private void OnAcceptClient(IClient client)
        {
            ClientManager.Accept(client);
        }

        /// <summary>
        /// Each listener's callback is assigned only after its Start call has returned.
        /// </summary>
        void ITransportService.Start()
        {
            foreach (var listener in this.Listeners)
            {
                listener.Start();
                listener.OnAcceptClient = this.OnAcceptClient;
            }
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
