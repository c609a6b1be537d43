/*
 * Tracks connected clients by Id, turns their requests into bus events and closes idle ones.
 * Accept registers a client, subscribes to its messages and sends a WelcomeResp. Each request is
 * wrapped in a RequestMessageEvent of its runtime type and published. Heartbeats refresh the
 * client's last-request time and get a HeartBeatResp. A timer closes any client that has been
 * silent longer than the limit, and the close handler removes it from both dictionaries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calabash.Common;
using Calabash.Protocol;
using Calabash.Protocol.Common;
using Calabash.Transport.Interface;
using static Calabash.Transport.Service.Common.ClientManager;

namespace Calabash.Transport.Service.Common
{
    [Inject(InjectServiceAttribute.InjectServiceRegisterType.Singleton)]
    internal class ClientManager : IClientManager, IEventHandler<RequestMessageEvent<HeartBeatReq>>
    {
        private IEventBus bus;
        private System.Threading.Timer timer;

        public ClientManager(IEventBus bus)
        {
            this.bus = bus;
            // Field initializers run before the constructor body, so the dictionaries exist when
            // this timer first fires with no delay.
            this.timer = new System.Threading.Timer((x) => {
                // The check runs every 30 seconds against a 60-second limit, so a silent client is
                // closed 60 to 90 seconds after its last refresh. Only Accept and heartbeats set
                // the time, so other requests do not keep a client alive.
                this.clientLastRequestTime.Where(p => (DateTime.Now - p.Value).TotalSeconds > 60).ToList().ForEach(p =>
                {
                    IClient client = null;
                    this.clients.TryGetValue(p.Key, out client);
                    if (client != null)
                    {
                        client.Close();
                    }
                });
            }, null, 0, 30 * 1000);
        }

        private Type clientMessageType = typeof(RequestMessageEvent<>);
        private ConcurrentDictionary<Type, Type> typeMap = new ConcurrentDictionary<Type, Type>();
        private ConcurrentDictionary<Guid, IClient> clients = new ConcurrentDictionary<Guid, IClient>();
        private ConcurrentDictionary<Guid, DateTime> clientLastRequestTime = new ConcurrentDictionary<Guid, DateTime>();
        public void Accept(IClient client)
        {
            if (client == null)
                return;
            // The close handler is attached before the duplicate check, so it is attached even
            // when TryAdd fails.
            client.OnClosed += Client_OnClosed;
            // A client whose Id is already present gets no second message subscription and no
            // welcome.
            if (this.clients.TryAdd(client.Id, client))
            {
                client.OnMessage += OnClientMessage;
                client.Send(new WelcomeResp());
            }
            this.clientLastRequestTime.TryAdd(client.Id, DateTime.Now);
        }

        private void OnClientMessage(IClient client, ReqMessage request)
        {
            if (client == null || request == null)
                return;
            // The closed type is built once per request type and cached; for example, HeartBeatReq
            // maps to RequestMessageEvent<HeartBeatReq>, which the handler below receives.
            var eventType = this.typeMap.GetOrAdd(request.GetType(), (key) => {
                return this.clientMessageType.MakeGenericType(key);
            });
            // Activator picks the (IClient, TMessage) constructor that matches these two
            // arguments.
            IEvent e = Activator.CreateInstance(eventType, client, request) as IEvent;
            this.bus.Publish(e);
        }

        private void Client_OnClosed(object sender, EventArgs e)
        {
            var client = sender as IClient;
            IClient outClient = null;
            // TryRemove ignores Ids that are already gone, so a second close event is harmless.
            clients.TryRemove(client.Id, out outClient);
            DateTime time;
            this.clientLastRequestTime.TryRemove(client.Id, out time);
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine($"客户端{client.Id}已断开连接，当前客户端连接数：{clients.Count}");
        }

        void IEventHandler<RequestMessageEvent<HeartBeatReq>>.Handler(RequestMessageEvent<HeartBeatReq> message)
        {
            var id = message.Client.Id;
            // The time is set to now whether or not the Id is already recorded.
            this.clientLastRequestTime.AddOrUpdate(id, (key) =>
            {
                return DateTime.Now;
            }, (key, value) => {
                return DateTime.Now;
            });
            message.Client.Send(new HeartBeatResp());
        }
    }
}
