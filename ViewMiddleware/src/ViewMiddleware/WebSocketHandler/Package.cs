/*
 * Defines two JSON-shaped message types for the web socket side. WebSocketPackage names its plugin
 * by pluginId, while WebSocketSendPackage names the target plugin through subscriberId.
 */
using Newtonsoft.Json.Linq;

namespace ViewMiddleware.WebSocketHandler
{
    public class WebSocketPackage
    {
        public string pluginId;

        public string pluginName;

        public string type;

        public string version;

        public string command;

        public JObject data;
    }

    public class WebSocketSendPackage
    {
        public string pluginName;

        public string subscriberId;

        public string version;

        public string command;

        public string type;

        public JObject data;
    }


}
