/*
 * Handles plugin registration and heartbeats from TCP clients, and cleans up when a client closes.
 * On registration, the plugin is added to the connection's entry in the plugin repository, and the
 * entry is created with the first plugin. Every web client already subscribed to that pluginId
 * gets a register response, the TCP client gets back its connect id with the matching subscribers,
 * and a background task then calls SetUpJS. When the TCP client closes, each subscribed web client
 * is told of the disconnect per plugin and the entry is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calabash.Common;
using Calabash.Transport.Interface;
using ViewMiddleware.DTO;
using ViewMiddleware.Domain;
using ViewMiddleware.Repository;
using System.Threading.Tasks;
using ViewMiddleware.PluginManager;
using ViewMiddleware.WebSocketHandler;

namespace ViewMiddleware.TCPHandler
{
    [Inject]
    class RegisterHandlerService : IEventHandler<RequestMessageEvent<RegisterReq>> , IEventHandler<RequestMessageEvent<PeldaTorHeartBeatReq>>
    {
        IPluginRepository _pluginRepository;
        IWebClientRepository webClientRepository;
        IPluginResourceManager pluginResourceManager;

        void IEventHandler<RequestMessageEvent<RegisterReq>>.Handler(RequestMessageEvent<RegisterReq> message)
        {
            try
            {
                // Attached on every registration, so a client that registers several plugins runs
                // Client_OnClosed once per registration. After the first run removes the entry,
                // later runs find nothing to do.
                message.Client.OnClosed += Client_OnClosed;

                // Reuses the existing entry for this client id so that several plugins on one
                // connection share it; otherwise a new pair is built.
                var pluginTupple = _pluginRepository.Query().FirstOrDefault(x => x.Item1 == message.Client.Id) ?? new Tuple<Guid, Domain.TcpClientConnection>(message.Client.Id, new Domain.TcpClientConnection(message.Client.Id.ToString(), message.Client));
                Plugin plugin = new Plugin { pluginId = message.Message.pluginId, pluginName = message.Message.pluginName, version = message.Message.version };

                pluginTupple.Item2.Add(plugin);

                // Add skips a pair that is already stored, so re-adding a reused entry leaves one
                // copy.
                _pluginRepository.Add(pluginTupple);

                var webClients = webClientRepository.Query().ToList();

                var webClientsList = new List<DTO.WebClient>();

                foreach (var c in webClients)
                {
                    // Only the first subscription with this pluginId is used per web client.
                    var webp = c.Item2.WebClientList.FirstOrDefault(x => x.PluginId == message.Message.pluginId);

                    if (webp != null)
                    {
                        webClientsList.Add(new DTO.WebClient { pluginId = webp.PluginId, pluginName = webp.PluginName, version = webp.Version });

                        // Each matching web client is told that the plugin is now available.
                        c.Item2.Send(Serialize.PackageWsRegisterResp(plugin));
                    }
                }


                // subscriberList holds one entry per web client found subscribed to this pluginId.
                message.Client.Send(new RegisterResp { connectId = message.Client.Id.ToString(), subscriberList = webClientsList });


                // Not awaited, so exceptions from SetUpJS are not observed here.
                Task.Factory.StartNew(post);
            }
            catch (System.Exception)
            {
                // Any failure replies with an empty connectId; steps already done, such as the
                // repository add, stay in place.
                message.Client.Send(new RegisterResp { connectId = string.Empty });
            }
        }

        private void post()
        {
            pluginResourceManager.SetUpJS();
        }

        private void Client_OnClosed(object sender, EventArgs e)
        {
            Calabash.Transport.Interface.IClient c = sender as Calabash.Transport.Interface.IClient;

            if (c != null)
            {
                // Query returns a snapshot, so removing the entry afterwards does not disturb
                // these loops.
                var tuppleTcp = _pluginRepository.Query().FirstOrDefault(x => x.Item1 == c.Id);
                if (tuppleTcp != null)
                {
                    var tuppleWs = webClientRepository.Query().ToList();
                    foreach (var tw in tuppleWs)
                    {
                        foreach (var tcpPlugin in tuppleTcp.Item2.PluginList)
                        {

                            var webPlugin = tw.Item2.WebClientList.FirstOrDefault(x => x.PluginId == tcpPlugin.pluginId);

                            if (webPlugin != null)
                            {
                                var buffer = WebSocketHandler.Serialize.PackageTcpDisconnect(tcpPlugin);
                                tw.Item2.Send(buffer);
                            }
                        }
                    }
                    // Removed only after every subscribed web client has been sent the disconnect.
                    _pluginRepository.Remove(tuppleTcp);
                }

            }
        }

        void IEventHandler<RequestMessageEvent<PeldaTorHeartBeatReq>>.Handler(RequestMessageEvent<PeldaTorHeartBeatReq> message)
        {
            // Heartbeats from an unregistered connection are ignored.
            var tp = _pluginRepository.Query().Where(x => x.Item1 == message.Client.Id).Select(p => p.Item2).FirstOrDefault();

            if (tp != null)
            {
                tp.ReceiveHeartBeatReq();
            }
        }

        public RegisterHandlerService(IPluginRepository pluginRepository, IWebClientRepository webClientRepository, IPluginResourceManager pluginResourceManager)
        {
            _pluginRepository = pluginRepository;
            this.webClientRepository = webClientRepository;
            this.pluginResourceManager = pluginResourceManager;
        }
    }
}
