using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ViewMiddleware.Tests
{
    /// <summary>
    /// One host for the whole class; tests share its state, so each uses its own plugin ids.
    /// </summary>
    public class ViewMiddlewareTests : IClassFixture<HostFixture>
    {
        readonly HostFixture host;
        readonly HttpClient http = new HttpClient();

        public ViewMiddlewareTests(HostFixture host)
        {
            this.host = host;
        }

        /// <summary>
        /// Blocks on the result and asserts the status before returning the body.
        /// </summary>
        string Get(string path, HttpStatusCode expected = HttpStatusCode.OK)
        {
            var resp = http.GetAsync(host.HttpBase + path).Result;
            Assert.Equal(expected, resp.StatusCode);
            return resp.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void Status_lists_plugins_and_websockets()
        {
            var status = JObject.Parse(Get("/api/Status"));
            Assert.IsType<JArray>(status["pluginList"]);
            Assert.IsType<JArray>(status["webSocketList"]);
        }

        [Fact]
        public void Refresh_renews_the_layer_url_in_shared_memory()
        {
            // Index 1 is the second layer url; 3 answers false.
            Assert.Equal("true", Get("/api/Refresh/1"));
            // The renewed url ends in "?r=" and a 36-character GUID.
            Assert.Matches(@"/Plugin/Layer2\?r=[0-9a-f-]{36}$", HostFixture.ReadUrls()[1]);
            Assert.Equal("false", Get("/api/Refresh/3"));
        }

        [Fact]
        public void File_under_Plugin_is_served()
        {
            // A file put under the host's Plugin folder is served at /Plugin/.
            Directory.CreateDirectory(Path.Combine(host.BinDir, "Plugin"));
            File.WriteAllText(Path.Combine(host.BinDir, "Plugin", "vmtest.txt"), "plugin file");
            Assert.Equal("plugin file", Get("/Plugin/vmtest.txt"));
        }

        [Fact]
        public void Js_package_from_the_update_host_is_set_up_under_Plugin()
        {
            // The package is fetched and unpacked after start: poll up to 20 s.
            var until = DateTime.Now.AddSeconds(20);
            while (http.GetAsync(host.HttpBase + "/Plugin/Layer1/danmu.js").Result.StatusCode != HttpStatusCode.OK && DateTime.Now < until) Thread.Sleep(200);
            Assert.Contains("danmu layer", Get("/Plugin/Layer1/danmu.js"));
        }

        [Fact]
        public void Websocket_register_shows_in_status()
        {
            using (var ws = new WsPeer(host.HttpBase))
            {
                ws.Send(new { type = "register", subscriberId = "ws-only", pluginName = "WsOnly", version = "1.0" });
                var until = DateTime.Now.AddSeconds(10);
                while (!Get("/api/Status").Contains("\"ws-only\"") && DateTime.Now < until) Thread.Sleep(100);
                var clients = JObject.Parse(Get("/api/Status"))["webSocketList"].SelectMany(c => c["webClientList"]);
                Assert.Contains(clients, c => (string)c["pluginId"] == "ws-only" && (string)c["pluginName"] == "WsOnly");
            }
        }

        [Fact]
        public void Tcp_register_then_command_reaches_the_websocket_client()
        {
            using (var ws = new WsPeer(host.HttpBase))
            using (var tcp = new TcpPeer(host.TcpPort))
            {
                ws.Send(new { type = "register", subscriberId = "p-cmd", pluginName = "Cmd", version = "2.0" });
                // Gives the websocket registration time to land before the plugin registers over
                // TCP.
                Thread.Sleep(300);
                // The plugin registers with 6001; the answer is a 6002 listing the matching
                // subscribers.
                tcp.Send(6001, new { pluginId = "p-cmd", pluginName = "Cmd", version = "2.0" });
                var registered = tcp.Receive(6002);
                Assert.Equal("p-cmd", (string)registered["subscriberList"].Single()["pluginId"]);
                // The websocket subscriber is told when its plugin registers over TCP.
                Assert.Equal("register", (string)ws.Receive()["type"]);

                // data is sent as a JSON string and reaches the websocket as an object.
                tcp.Send(6003, new { pluginId = "p-cmd", type = "danmu", command = "show", data = "{\"text\":\"hello\"}" });
                var package = ws.Receive();
                Assert.Equal("show", (string)package["command"]);
                Assert.Equal("hello", (string)package["data"]["text"]);
            }
        }

        [Fact]
        public void Plugin_heartbeat_is_answered()
        {
            using (var tcp = new TcpPeer(host.TcpPort))
            {
                tcp.Send(6001, new { pluginId = "p-beat", pluginName = "Beat", version = "1.0" });
                tcp.Receive(6002);
                tcp.Send(6010, new { });
                // The heartbeat 6010 is answered with 6011.
                Assert.Equal(6011, tcp.Receive().code);
            }
        }

        [Fact]
        public void Second_plugin_on_one_connection_gets_its_commands()
        {
            using (var ws = new WsPeer(host.HttpBase))
            using (var tcp = new TcpPeer(host.TcpPort))
            {
                ws.Send(new { type = "register", subscriberId = "p-second", pluginName = "Second", version = "1.0" });
                Thread.Sleep(300);
                tcp.Send(6001, new { pluginId = "p-first", pluginName = "First", version = "1.0" });
                // The connectId from the first registration names the connection that the second
                // plugin also registers on.
                var connectId = (string)tcp.Receive(6002)["connectId"];
                tcp.Send(6001, new { pluginId = "p-second", pluginName = "Second", version = "1.0" });
                tcp.Receive(6002);
                Assert.Equal("register", (string)ws.Receive()["type"]);

                tcp.Send(6003, new { pluginId = "p-second", type = "danmu", command = "show", data = "{\"text\":\"second\"}" });
                Assert.Equal("second", (string)ws.Receive()["data"]["text"]);
                var connection = JObject.Parse(Get("/api/Status"))["pluginList"].Single(c => (string)c["connectId"] == connectId);
                // Both plugins are listed under the one connection, in registration order.
                Assert.Equal(new[] { "p-first", "p-second" }, connection["pluginList"].Select(p => (string)p["pluginId"]));
            }
        }
    }
}
