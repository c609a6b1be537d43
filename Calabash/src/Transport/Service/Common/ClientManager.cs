/*
 * Tracks connected transport clients, turns each request they send into a typed event on the event
 * bus, and closes clients that go quiet. Accept registers a client and greets it. OnClientMessage
 * wraps each request in a RequestMessageEvent<T> built for the request's runtime type and
 * publishes it. A client's last-request time is set on Accept and refreshed only by heartbeat
 * requests, which this class handles itself. A timer closes clients whose time is over 60 seconds
 * old, and the OnClosed handler removes both dictionary entries.
 */
using Calabash.Common;
using Calabash.Protocol;
using Calabash.Protocol.Common;
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Calabash.Transport.Service.Common
{
    /// <summary>
    /// 客户端管理器
    /// </summary>
    [Inject]
    class ClientManager : IClientManager, IEventHandler<RequestMessageEvent<HeartBeatReq>>
    {
        Type clientMessageType = typeof(RequestMessageEvent<>);
        IEventBus bus;
        /// <summary>
        /// Kept in a field so the timer stays referenced; it fires at once and then every 30
        /// seconds.
        /// </summary>
        System.Threading.Timer timer;
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="bus"></param>
        public ClientManager(IEventBus bus)
        {
            this.bus = bus;
            // A client is closed only after 60 seconds with no heartbeat, and checks run every 30
            // seconds, so a silent client can stay open for up to about 90 seconds. ToList takes a
            // snapshot before any client is closed.
            timer = new Timer(x =>
             {
                 //筛选掉超时的客户端
                 clientLastRequestTime.Where(p => (DateTime.Now - p.Value).TotalSeconds > 60).
                 ToList().ForEach(p =>
                 {
                     IClient client = null;
                     clients.TryGetValue(p.Key, out client);
                     if (client != null)
                     {
                         client.Close();
                     }
                 });
             }, null, 0, 30 * 1000);
        }

        /// <summary>
        /// Caches the closed event type for each request type, so MakeGenericType runs once per
        /// type.
        /// </summary>
        ConcurrentDictionary<Type, Type> typeMap = new ConcurrentDictionary<Type, Type>();

        /// <summary>
        /// 客户端连接池
        /// </summary>
        ConcurrentDictionary<Guid, IClient> clients = new ConcurrentDictionary<Guid, IClient>();

        /// <summary>
        /// 客户端最近请求时间
        /// </summary>
        ConcurrentDictionary<Guid, DateTime> clientLastRequestTime = new ConcurrentDictionary<Guid, DateTime>();

        /// <summary>
        /// 接受客户端连接请求
        /// </summary>
        /// <param name="client"></param>
        public void Accept(IClient client)
        {
            if (client == null)
                return;
            // OnClosed is subscribed before TryAdd, so a client whose Id is already registered
            // still gets the close handler but no message handler and no WelcomeResp.
            client.OnClosed += Client_OnClosed;
            if (clients.TryAdd(client.Id, client))
            {
                client.OnMessage += OnClientMessage;

                client.Send(new WelcomeResp());
            }

            // For a repeated Id, TryAdd keeps the stored time instead of resetting it.
            clientLastRequestTime.TryAdd(client.Id, DateTime.Now);
        }

        /// <summary>
        /// 收到客户端请求
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        private void OnClientMessage(IClient client, ReqMessage request)
        {
            if (client == null)
                return;
            if (request == null)
                return;
            //获取消息头类型
            var messageType = typeMap.GetOrAdd(request.GetType(), key =>
            {
                // For a HeartBeatReq this gives RequestMessageEvent<HeartBeatReq>, which Activator
                // builds with (client, request) as constructor arguments and which this class
                // handles.
                return clientMessageType.MakeGenericType(key);
            });
            //生成对应的泛型参数
            var eventMsg = Activator.CreateInstance(messageType, client, request) as IEvent;
            //推送到事件总线
            bus.Publish(eventMsg);
        }

        private void Client_OnClosed(object sender, EventArgs e)
        {
            var client = sender as IClient;
            IClient cl = null;
            clients.TryRemove(client.Id, out cl);
            DateTime time;
            clientLastRequestTime.TryRemove(client.Id, out time);
            Console.ForegroundColor = ConsoleColor.White;
            Console.WriteLine(string.Format("客户端{0}已断开连接，当前客户端连接数：{1}", client.Id, clients.Count));
        }

        /// <summary>
        /// AddOrUpdate stores the current time even when the client is no longer listed, then the
        /// heartbeat is answered.
        /// </summary>
        void IEventHandler<RequestMessageEvent<HeartBeatReq>>.Handler(RequestMessageEvent<HeartBeatReq> message)
        {
            Guid id = message.Client.Id;
            clientLastRequestTime.AddOrUpdate(id, (key) =>
            {
                return DateTime.Now;
            }, (key, value) =>
            {
                return DateTime.Now;
            });
            //返回心跳响应
            message.Client.Send(new HeartBeatResp());
        }
    }
}
