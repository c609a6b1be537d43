/*
 * Keeps the set of connected clients, turns each request they send into a bus event and closes
 * clients that go quiet. Accept registers a client, greets it with a WelcomeResp and starts its
 * last-request clock; every request and every heartbeat resets that clock. A timer closes clients
 * whose last request is more than 60 seconds old, and the client's OnClosed removes it from both
 * maps.
 */
using Calabash.Common;
using Calabash.Protocol;
using Calabash.Protocol.Common;
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace Calabash.Transport.Service.Common
{
    [Inject]
    internal class ClientManager : IClientManager, IEventHandler<RequestMessageEvent<HeartBeatReq>>
    {
        private IEventBus bus;

        private Timer timer;

        private Type clientMessageType = typeof(RequestMessageEvent<>);

        private ConcurrentDictionary<Type, Type> typeMap = new ConcurrentDictionary<Type, Type>();

        /// <summary>
        /// Live clients by id; clientLastRequestTime holds the time of each one's last request.
        /// </summary>
        private ConcurrentDictionary<Guid, IClient> clients = new ConcurrentDictionary<Guid, IClient>();

        private ConcurrentDictionary<Guid, DateTime> clientLastRequestTime = new ConcurrentDictionary<Guid, DateTime>();

        public ClientManager(IEventBus bus)
        {
            this.bus = bus;
            // Fires immediately and then every 30 seconds, so a client that passes the 60-second
            // mark is closed at most 30 seconds later.
            timer = new Timer(new TimerCallback(x =>
            {
                clientLastRequestTime.Where(p => (DateTime.Now - p.Value).TotalSeconds > 60)
                .ToList().ForEach(p =>
                {
                    IClient client = null;
                    clients.TryGetValue(p.Key, out client);
                    if (client != null)
                        client.Close();
                });
            }), null, 0, 30 * 1000);
        }

        public void Accept(IClient client)
        {
            if (client == null) return;

            client.OnClosed += Client_OnClosed;

            // A duplicate id keeps the existing entry: the new client is not greeted and its
            // messages are not forwarded.
            if (clients.TryAdd(client.Id, client))
            {
                // For CalabashClient, setting OnMessage is what starts the loop that delivers
                // queued requests.
                client.OnMessage += OnClientMessage;

                client.Send(new Calabash.Protocol.Common.WelcomeResp());
            }
            clientLastRequestTime.TryAdd(client.Id, DateTime.Now);
        }


        /// <summary>
        /// 转发客户端请求
        /// 以事件方式发布
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        private void OnClientMessage(IClient client, ReqMessage request)
        {

            if (client == null)
                return;
           
            if (request == null)
                return;

            clientLastRequestTime.AddOrUpdate(client.Id, key => DateTime.Now, (key, value) => DateTime.Now);

            // Builds the closed event type once per request type; for example, HeartBeatReq maps
            // to RequestMessageEvent<HeartBeatReq>, which this class handles itself below.
            var messageType = typeMap.GetOrAdd(request.GetType(), key =>
            {
                return clientMessageType.MakeGenericType(key);
            });

            // The event type needs a constructor taking the client and the request, in that order.
            var @event = Activator.CreateInstance(messageType, client, request) as IEvent;

            bus.Publish(@event);
        }

        private void Client_OnClosed(object sender, EventArgs e)
        {
            IClient client = sender as IClient;

            IClient removedClient = null;

            clients.TryRemove(client.Id, out removedClient);

            DateTime removedtime;
            clientLastRequestTime.TryRemove(client.Id, out removedtime);

            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine($"客户端{client.Id}已断开连接，当前客户端连接数：{clients.Count}");
        }

        /// <summary>
        /// Heartbeats refresh the clock like any other request and get a HeartBeatResp in reply.
        /// </summary>
        void IEventHandler<RequestMessageEvent<HeartBeatReq>>.Handler(RequestMessageEvent<HeartBeatReq> message)
        {
            var clientid = message.Client.Id;
            clientLastRequestTime.AddOrUpdate(clientid, key => DateTime.Now, (key, value) => DateTime.Now);
            message.Client.Send(new HeartBeatResp());
        }
    }
}
