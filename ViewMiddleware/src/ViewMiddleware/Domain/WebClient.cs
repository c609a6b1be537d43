/*
 * Immutable plugin name, version and id, set only by the constructor. WebClientConnection.Add
 * treats entries with the same PluginId as duplicates.
 */
using System;
using System.Net.WebSockets;

namespace ViewMiddleware.Domain
{
    public class WebClient
    {
        public string PluginName { get; private set; }
        public string Version { get; private set; }
        public string PluginId { get; private set; }
        public WebClient(string pluginName, string version, string pluginId)
        {
            this.PluginName = pluginName;
            this.Version = version;
            this.PluginId = pluginId;
        }
    }
}
