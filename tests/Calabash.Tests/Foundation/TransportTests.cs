using Calabash.Protocol;
using Calabash.Protocol.Common;
using Calabash.Protocol.Serializer;
using System.Text;
using Xunit;

namespace Calabash.Tests.Foundation
{
    [Collection("Transport")]
    public class TransportTests
    {
        [Fact]
        public void PacketRoundTripWithSms4()
        {
            // The type-code map is built once from the loaded assemblies: the host loads them first.
            using (TransportHost.Connect()) { }
            var crypto = new SMS4();
            byte[] bytes = PacketHelper.ToBytes(PacketHelper.ToPacket(new AuthReq { pid = "plugin", vid = "1.0" }, crypto));

            Assert.DoesNotContain("plugin", Encoding.UTF8.GetString(bytes));
            var packet = PacketHelper.ReadFrom(bytes, crypto);
            Assert.Equal(1002, packet.MessageType);
            var message = Assert.IsType<AuthReq>(PacketHelper.ToMessage(packet));
            Assert.Equal("plugin", message.pid);
            Assert.Equal("1.0", message.vid);
        }

        [Fact]
        public void PacketTimeStampIsSecondsSinceYearOne()
        {
            using (TransportHost.Connect()) { }
            ulong now = (ulong)new System.TimeSpan(System.DateTime.Now.Ticks).TotalSeconds;
            Assert.InRange(PacketHelper.ToPacket(new AuthReq()).TimeStamp, now, now + 5);
        }

        [Fact]
        public void ClientGetsWelcomeAndHeartbeatAnswer()
        {
            using (var client = TransportHost.Connect())
            {
                Assert.Equal(4096, client.Receive<WelcomeResp>().data);
                client.Send(new HeartBeatReq());
                Assert.NotNull(client.Receive<HeartBeatResp>());
            }
        }

        [Fact]
        public void RequestSentAtConnectIsAnswered()
        {
            // Sent before the welcome arrives, the request may be read before the client manager
            // has set the client's message handler.
            for (int i = 0; i < 50; i++)
            {
                using (var client = TransportHost.Connect())
                {
                    client.Send(new HeartBeatReq());
                    // The answer may come before or after the welcome.
                    Assert.Contains(new[] { client.Receive<IMessage>(), client.Receive<IMessage>() }, m => m is HeartBeatResp);
                }
            }
        }
    }
}
