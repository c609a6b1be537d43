/*
 * Forwards a command arriving from a plugin's TCP connection to every web socket client subscribed
 * to that plugin. The sender is found by client id in the plugin repository, and the plugin is
 * matched by pluginId among that connection's registered plugins. The message is packaged once and
 * the same buffer is sent to each matching web client.
 */
using System.Linq;
using Calabash.Common;
using Calabash.Transport.Interface;
using ViewMiddleware.DTO;
using ViewMiddleware.Domain;
using ViewMiddleware.Repository;
namespace ViewMiddleware.TCPHandler
{
    [Inject]
    class CommandHandlerService : IEventHandler<RequestMessageEvent<CommandReq>>
    {
        IPluginRepository _pluginRepository;
        IWebClientRepository _webClientRepository;
        public CommandHandlerService(IPluginRepository pluginRepository, IWebClientRepository webClientRepository)
        {
            _pluginRepository = pluginRepository;
            _webClientRepository = webClientRepository;
        }
        void IEventHandler<RequestMessageEvent<CommandReq>>.Handler(RequestMessageEvent<CommandReq> message)
        {
            // Commands from a connection that never registered are dropped without a reply.
            var tupple = _pluginRepository.Query().FirstOrDefault(x => x.Item1 == message.Client.Id);
            if (tupple != null)
            {

                var webClientList = _webClientRepository.Query().ToList();


                // Also dropped if this connection has not registered the given pluginId.
                var tcpPlugin = tupple.Item2.PluginList.FirstOrDefault(x => x.pluginId == message.Message.pluginId);
                if (tcpPlugin != null)
                {
                    var buffer = WebSocketHandler.Serialize.Package(tcpPlugin, message.Message);
                    foreach (var v in webClientList.Where(x => x.Item2.WebClientList.FirstOrDefault(y => y.PluginId == tcpPlugin.pluginId) != null))
                    {
                        v.Item2.Send(buffer);
                    }
                }

            }
        }
    }
}
