using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Calabash.Platform.Model;
using DanmuPro.Distribute;
using DanmuPro.Handler;
using DanmuPro.Model;
using Fleck;
using Newtonsoft.Json;
using Xunit;

namespace Calabash.Tests.Overlay
{
    public class ObsOverlayPageTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        // The overlay page DanmuPro ships (Resource/Web), run under node with a stand-in socket and list.
        const string Page = @"
const fs = require('fs'), vm = require('vm');
const lines = []; let socket;
const ctx = { WebSocket: function () { socket = this; },
  document: { createElement: () => ({}), getElementById: () => ({ appendChild: l => lines.push(l.innerHTML) }) } };
vm.createContext(ctx);
for (const f of ['sm4.js', 'default.js']) vm.runInContext(fs.readFileSync(process.argv[2] + '/' + f, 'utf8'), ctx);
for (const f of JSON.parse(fs.readFileSync(0, 'utf8'))) socket.onmessage({ data: new Uint8Array(f).buffer });
console.log(JSON.stringify(lines));";

        /// <summary>
        /// Keeps each binary frame for the page; text sends are dropped.
        /// </summary>
        class Client : IWebSocketConnection
        {
            public List<byte[]> Frames = new List<byte[]>();
            public System.Action OnOpen { get; set; }
            public System.Action OnClose { get; set; }
            public System.Action<string> OnMessage { get; set; }
            public Task Send(string message) => Task.CompletedTask;
            public Task Send(byte[] message) { Frames.Add(message); return Task.CompletedTask; }
        }

        [Fact]
        public void PageShowsEachChatLineOfItsRoleFromTheFramesFleckServerSends()
        {
            // FleckServer as it runs, minus its listener: the run's key, the cipher key and one client.
            var server = (FleckServer)FormatterServices.GetUninitializedObject(typeof(FleckServer));
            var client = new Client();
            // A fresh key from RandomKey; it must be in generatedKey before GetPracticalKey runs,
            // since that call reads the server's fields.
            byte[] generatedKey = (byte[])typeof(FleckServer).Assembly.GetType("DanmuPro.BLL.AppBLL").GetMethod("RandomKey", Any).Invoke(null, null);
            typeof(FleckServer).GetField("generatedKey", Any).SetValue(server, generatedKey);
            typeof(FleckServer).GetField("practicalKey", Any).SetValue(server, typeof(FleckServer).GetMethod("GetPracticalKey", Any).Invoke(server, null));
            typeof(FleckServer).GetField("sms4", Any).SetValue(server, new CalabashTools.SMS4());
            typeof(FleckServer).GetField("allSockets", Any).SetValue(server, new List<IWebSocketConnection> { client });
            FieldInfo instance = typeof(FleckServer).GetField("fleckServer", Any);
            // The handler reaches the server through this static field; it is cleared in finally
            // so that other tests never see this instance.
            instance.SetValue(null, server);
            try
            {
                var handler = (OBSDanmuListHandler)FormatterServices.GetUninitializedObject(typeof(OBSDanmuListHandler));
                var overlay = new ObsSettingModel.ItemObsListSetting.ShowItem("overlay", "guid-1");
                // "$role$$sender$" puts the role tag and the name into each line, for audience and
                // anchor alike.
                overlay.FunctSetting.DanmuSetting.AudiFormat = overlay.FunctSetting.DanmuSetting.AnchorFormat = "$role$$sender$";
                overlay.FunctSetting.DanmuSetting.IsAudiRole = overlay.FunctSetting.DanmuSetting.IsAudiName = true;
                MethodInfo handle = typeof(OBSDanmuListHandler).GetMethod("HandleDanmuMessage", Any);
                foreach (var (name, role) in new[] { ("小明", UserRole.Audience), ("阿花", UserRole.ANCHOR) })
                {
                    var chat = new ChatMessage { Text = "你好", FromUser = new User { Id = name, Name = name, NickName = name, Role = role } };
                    // Each call sends the encrypted line to every socket in allSockets, here only
                    // the client.
                    handle.Invoke(handler, new object[] { new ShowItem { type = ShowItem.Type.Chat, danmu = chat }, overlay });
                }
            }
            finally
            {
                instance.SetValue(null, null);
            }

            string script = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".js");
            File.WriteAllText(script, Page);
            // Both paths are quoted, so folders with spaces still come through as single
            // arguments.
            var node = Process.Start(new ProcessStartInfo("node", "\"" + script + "\" \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "Web") + "\"")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // The client's first frame is the run's key, as FleckServer sends it on open.
            node.StandardInput.Write(JsonConvert.SerializeObject(new[] { generatedKey }.Concat(client.Frames).Select(f => f.Select(b => (int)b))));
            // The page reads stdin to its end, so without this close node would wait forever.
            node.StandardInput.Close();
            // As a browser shows them: the handler HTML-encodes the names.
            string[] lines = JsonConvert.DeserializeObject<string[]>(node.StandardOutput.ReadToEnd()).Select(WebUtility.HtmlDecode).ToArray();
            // Output is read to its end before waiting, so a full pipe cannot block node while the
            // test waits for it to exit.
            node.WaitForExit();
            File.Delete(script);

            // One line per chat, in the order sent: the audience's line first, then the anchor's.
            Assert.Equal(2, lines.Length);
            Assert.Contains("[观众]", lines[0]);
            Assert.Contains("小明", lines[0]);
            Assert.Contains("[主播]", lines[1]);
            Assert.Contains("阿花", lines[1]);
        }
    }
}
