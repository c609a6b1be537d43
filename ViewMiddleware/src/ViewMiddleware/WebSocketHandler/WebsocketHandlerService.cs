/*
 * Runs one web socket session. The socket is registered under a fresh Guid in the web client
 * repository, then the loop receives frames, decodes each into a package and dispatches it. A
 * "register" package subscribes the session to a plugin id and notifies each TCP connection
 * hosting that plugin; a package of any other type is forwarded as a CommandResp to those
 * connections. On a close frame or an exception, the TCP hosts get a DeleteSubscriberResp for each
 * of the session's subscriptions and the session is removed from the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Calabash.Common;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ViewMiddleware.Domain;
using ViewMiddleware.DTO;
using ViewMiddleware.Repository;

namespace ViewMiddleware.WebSocketHandler
{
    [Inject]
    [Instance]
    class WebSocketHandlerService
    {
        IWebClientRepository webClientRepository;
        IPluginRepository pluginRepository;

        public async Task Echo(HttpContext context, WebSocket webSocket)
        {
            Guid id = Guid.NewGuid();

            Console.WriteLine("WS:" + id + " 已连接");
            // One buffer is reused for every frame. A message larger than WEBSOCKET_BUFFER_SIZE
            // arrives over several receives, and each part is decoded on its own.
            byte[] buffer = new byte[Config.WEBSOCKET_BUFFER_SIZE];

            WebSocketReceiveResult result = null;

            WebClientConnection webClientConnection = new WebClientConnection(id.ToString(), webSocket);
            webClientRepository.Add(new Tuple<Guid, WebClientConnection>(id, webClientConnection));
            try
            {
                while (true)
                {
                    // Zeroes only the first four bytes before each receive; the rest of the buffer
                    // keeps earlier frame data, and UnPackage gets the whole buffer rather than
                    // result.Count bytes.
                    buffer[0] = 0;
                    buffer[1] = 0;
                    buffer[2] = 0;
                    buffer[3] = 0;
                    result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), System.Threading.CancellationToken.None);
                    var package = Serialize.UnPackage(buffer);
                    // Dispatch runs before the close check, so a close frame is also decoded and
                    // passed on; BizHandler ignores a null package.
                    BizHandler(id, package, webClientConnection);
                    if (result.CloseStatus != null)
                    {

                        // Looks the entry up again, so a session that is no longer in the
                        // repository skips the notifications.
                        var srcTupple = webClientRepository.Query().FirstOrDefault(x => x.Item1 == id);


                        if (srcTupple != null)
                        {
                            // Subscribed TCP hosts are told before the entry is removed.
                            InfoTcpWsDisConnect(srcTupple.Item2.WebClientList);
                            webClientRepository.Remove(srcTupple);
                        }

                        // Echoes the client's close status to complete the close handshake.
                        await webSocket.CloseAsync(result.CloseStatus.Value, result.CloseStatusDescription, CancellationToken.None);

                        break;
                    }
                }
                buffer = null;
                webClientConnection = null;
            }
            catch (Exception)
            {
                // Receive failures, such as an aborted socket, clean up the same way as a close
                // frame but without a close handshake.
                var tupple = webClientRepository.Query().FirstOrDefault(x => x.Item1 == id);

                if (tupple != null)
                {
                    InfoTcpWsDisConnect(tupple.Item2.WebClientList);
                    webClientRepository.Remove(tupple);
                }
            }
            finally
            {
                // Logs the disconnect whether the loop ended normally or by an exception.
                Console.WriteLine("WS:" + id + " 已断开");
            }
        }


        public WebSocketHandlerService(IWebClientRepository webClientRepository, IPluginRepository pluginRepository)
        {
            this.webClientRepository = webClientRepository;
            this.pluginRepository = pluginRepository;
        }
        /// <summary>
        /// Packages for a session id missing from the repository are dropped.
        /// </summary>
        private void BizHandler(Guid id, WebSocketSendPackage package, WebClientConnection webClientConnection)
        {
            var tupple = webClientRepository.Query().FirstOrDefault(x => x.Item1 == id);

            if (tupple != null && package != null)
            {
                if (package.type == "register")
                {
                    // A repeated register for the same subscriberId is ignored, so hosts are
                    // notified once per subscription.
                    var webplugin = tupple.Item2.WebClientList.FirstOrDefault(x => x.PluginId == package.subscriberId);

                    if (webplugin == null)
                    {
                        // The stored subscription keeps subscriberId as its PluginId, which is the
                        // key that disconnect and command lookups match on.
                        tupple.Item2.WebClientList.Add(new Domain.WebClient(package.pluginName, package.version, package.subscriberId));

                        var tuppleList = pluginRepository.Query().ToList();
                        foreach (var v in tuppleList)
                        {
                            Plugin tcpPlugin = v.Item2.PluginList.FirstOrDefault(x => x.pluginId == package.subscriberId);

                            if (tcpPlugin != null)
                            {
                                // Each TCP connection that registered this plugin id gets an
                                // AddSubscriberResp, and the session gets one register response
                                // per such connection.
                                v.Item2.Client.Send(new AddSubscriberResp
                                {
                                    subscriber = new DTO.WebClient
                                    {
                                        pluginId = tcpPlugin.pluginId,
                                        pluginName = tcpPlugin.pluginName,
                                        version = tcpPlugin.version
                                    }
                                });

                                var resp = Serialize.PackageWsRegisterResp(tcpPlugin);

                                webClientConnection.Send(resp);

                            }
                        }
                    }
                }
                else
                {
                    // Other packages go to every connection hosting subscriberId, whether or not
                    // this session registered for it.
                    var tuppleList = pluginRepository.Query().ToList();
                    foreach (var v in tuppleList)
                    {
                        Plugin tcpPlugin = v.Item2.PluginList.FirstOrDefault(x => x.pluginId == package.subscriberId);

                        if (tcpPlugin != null)
                        {
                            // data is serialized back to a JSON string; a null JObject becomes the
                            // text "null".
                            var messageSend = new CommandResp
                            {
                                command = package.command,
                                data = JsonConvert.SerializeObject(package.data),
                                pluginId = package.subscriberId,
                                type = package.type
                            };

                            v.Item2.Client.Send(messageSend);
                        }
                    }
                }

            }
        }


        /// <summary>
        /// For each subscription of a closing session, sends a DeleteSubscriberResp to every TCP
        /// connection hosting that plugin id, taking a fresh repository snapshot for each
        /// subscription.
        /// </summary>
        private void InfoTcpWsDisConnect(List<Domain.WebClient> webClientList)
        {

            foreach (var v in webClientList)
            {
                var tuppleList = pluginRepository.Query().ToList();
                foreach (var q in tuppleList)
                {
                    Plugin tcpPlugin = q.Item2.PluginList.FirstOrDefault(x => x.pluginId == v.PluginId);

                    if (tcpPlugin != null)
                    {
                        q.Item2.Client.Send(new DeleteSubscriberResp
                        {
                            subscriber = new DTO.WebClient
                            {
                                pluginId = tcpPlugin.pluginId,
                                pluginName = tcpPlugin.pluginName,
                                version = tcpPlugin.version
                            }
                        });
                    }
                }
            }

        }

    }
}
