using System;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;
using ReportProcess;
using Xunit;

namespace Calabash.Tests.ReportProcess
{
    public class ReportMessageTests
    {
        // The report server is a host: the code's own postUrl setting points at a listener here.
        private static LocalHttpServer Serve(ReportMessage report)
        {
            // Every request is answered "ok".
            LocalHttpServer server = new LocalHttpServer((path, body) => Encoding.UTF8.GetBytes("ok"));
            // The code gives each post 800 ms: one request first, so the HTTP stack is warm.
            new WebClient().DownloadString(server.Url + "/");
            // Takes the warm-up request, so that the next Next returns the report's post.
            server.Next(5000);
            // An instance field, so it is set on each ReportMessage under test.
            typeof(ReportMessage).GetField("postUrl", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(report, server.Url + "/api/MessageProcess/");
            return server;
        }

        [Fact]
        public void SendDanmu_PostsRoomAndVipLevelToDanmuEndpoint()
        {
            ReportMessage report = new ReportMessage();
            using (LocalHttpServer server = Serve(report))
            {
                report.SendDanmu("douyu", "9527", 2);

                Tuple<string, string> request = server.Next(5000);
                Assert.Equal("/api/MessageProcess/danmu", request.Item1);
                JObject body = JObject.Parse(request.Item2);
                Assert.Equal("douyu", (string)body["platformId"]);
                Assert.Equal("9527", (string)body["roomName"]);
                // VIP level 2 is posted as "upperVip".
                Assert.Equal("upperVip", (string)body["vip"]);
            }
        }

        [Fact]
        public void SendVoice_PostsOnlyOnFirstCall()
        {
            ReportMessage report = new ReportMessage();
            using (LocalHttpServer server = Serve(report))
            {
                report.SendVoice("baidu");
                report.SendVoice("baidu");

                Assert.Equal("/api/MessageProcess/voice", server.Next(5000).Item1);
                // Null means no second post arrived within one second.
                Assert.Null(server.Next(1000));
            }
        }
    }
}
