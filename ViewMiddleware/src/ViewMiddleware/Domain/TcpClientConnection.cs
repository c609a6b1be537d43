/*
 * Tracks one plugin TCP connection: its id, its transport client and a list of Plugin entries. Add
 * locks the list and skips any plugin whose pluginId is already present. A heartbeat request is
 * answered at once with an empty heartbeat response on the same client.
 */
using Calabash.Transport.Interface;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ViewMiddleware.DTO;

namespace ViewMiddleware.Domain
{
    public class TcpClientConnection
    {

        public String ConnectId { get; private set; }
        internal IClient Client { get; private set; }
        public List<Plugin> PluginList { get; private set; }

        internal TcpClientConnection(string id, IClient client)
        {
            this.ConnectId = id;
            this.Client = client;
            this.PluginList = new List<Plugin>();
        }

        public void Add(Plugin plugin)
        {
            lock (PluginList)
            {
                if (PluginList.FirstOrDefault(x => x.pluginId == plugin.pluginId) == null)
                {
                    PluginList.Add(plugin);
                }
            }
        }

        internal void ReceiveHeartBeatReq()
        {
            Client.Send(new PeldaTorHeartBeatResp());
        }
    }
}
