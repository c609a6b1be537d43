using Calabash.Protocol.Common;
using Calabash.Protocol.GameCapture;
using Calabash.Protocol.GameCapture.PluginDTO;
using Calabash.Tests.Foundation;
using Calabash.Transport.Service.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;
using AppContext = Calabash.Infrastructure.AppContext;

namespace Calabash.Tests.GameCapture
{
    /// <summary>
    /// G2-G7 through the transport service and the GameCapture handlers, with a TCP client.
    /// </summary>
    [Collection("Transport")]
    public class GameCaptureTests
    {
        private static TestClient Connect()
        {
            var client = TransportHost.Connect();
            client.Receive<WelcomeResp>();
            return client;
        }

        private static BlockConfirm NewBlock(TestClient client, string category)
        {
            client.Send(new QueryNewReq
            {
                config = new BlockSetting
                {
                    dataCategory = category, position = "10,20", width = 200, heigth = 100, maxLine = 3,
                    units = new List<Unit> { new Unit { id = "danmu", maxCount = 3 } }
                }
            });
            return client.Receive<QueryNewResp>().config;
        }

        private static List<BlockSetting> QueryConfig(TestClient client)
        {
            client.Send(new QueryConfigReq());
            return client.Receive<QueryConfigResp>().config;
        }

        [Fact]
        public void G2_IdleClientIsClosed()
        {
            using (var client = Connect())
            {
                // The client's last request is put two minutes back; the 30 s sweep closes it.
                var manager = AppContext.Instance.Get<ClientManager>();
                var times = (ConcurrentDictionary<Guid, DateTime>)typeof(ClientManager).GetField("clientLastRequestTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
                var newest = times.OrderBy(p => p.Value).Last().Key;
                times[newest] = DateTime.Now.AddMinutes(-2);
                client.ReceiveTimeout = 45000;
                Assert.Throws<EndOfStreamException>(() => client.Receive<WelcomeResp>());
            }
        }

        [Fact]
        public void G3_QueryNewCreatesBlock()
        {
            using (var client = Connect())
            {
                var confirm = NewBlock(client, "G3");
                Assert.Equal("G3", confirm.dataCategory);
                Assert.True(Guid.TryParse(confirm.bid, out _));
            }
        }

        [Fact]
        public void G3_QueryNewWithoutUnitsCreatesEmptyBlock()
        {
            using (var client = Connect())
            {
                client.Send(new QueryNewReq { config = new BlockSetting { dataCategory = "G3empty", position = "10,20", width = 200, heigth = 100 } });
                Assert.Equal("G3empty", client.Receive<QueryNewResp>().config.dataCategory);
            }
        }

        [Fact]
        public void G3_ExistingBidCreatesNothing()
        {
            using (var client = Connect())
            {
                var confirm = NewBlock(client, "G3twice");
                int count = QueryConfig(client).Count;
                client.Send(new QueryNewReq { config = new BlockSetting { bid = confirm.bid, position = "0,0", units = new List<Unit>() } });
                Assert.Equal(count, QueryConfig(client).Count);
            }
        }

        [Fact]
        public void G4_QueryConfigListsBlocks()
        {
            using (var client = Connect())
            {
                var confirm = NewBlock(client, "G4");
                var block = QueryConfig(client).Single(p => p.bid == confirm.bid);
                Assert.Equal("10,20", block.position);
                Assert.Equal(3, block.maxLine);
                Assert.Equal("danmu", block.units.Single().id);
            }
        }

        [Fact]
        public void G5_SendDanmuWritesOverlayMemory()
        {
            using (var client = Connect())
            {
                var confirm = NewBlock(client, "G5");
                client.Send(new SendDanmuReq
                {
                    config = new List<SendDanum>
                    {
                        new SendDanum { bid = confirm.bid, unitId = "danmu", content = "hello", color = "#FFFF0000" },
                        new SendDanum { bid = confirm.bid, unitId = "danmu", content = "third", color = "#FF00FF00", unitLine = 2 },
                    }
                });
                QueryConfig(client);

                // Flag, count, 132-byte block records, then each block's 124-byte lines at LineOffset.
                byte[] memory = File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "ForObsAPPCSReadWrite"));
                Assert.Equal(0x78563412u, BitConverter.ToUInt32(memory, 0));
                var lines = Enumerable.Range(0, BitConverter.ToInt32(memory, 4)).Select(i => 8 + i * 132)
                    .SelectMany(p => Enumerable.Range(0, BitConverter.ToInt32(memory, p + 124)).Select(l => BitConverter.ToInt32(memory, p + 128) + l * 124))
                    .Select(p => Tuple.Create(BitConverter.ToInt32(memory, p), Encoding.Unicode.GetString(memory, p + 4, 120).TrimEnd('\0')))
                    .ToList();
                Assert.Contains(Tuple.Create(unchecked((int)0xFFFF0000), "hello"), lines);
                Assert.Contains(Tuple.Create(unchecked((int)0xFF00FF00), "third"), lines);
            }
        }

        [Fact]
        public void G6_ChangeBlockPositionKeepsSize()
        {
            using (var client = Connect())
            {
                var confirm = NewBlock(client, "G6");
                client.Send(new ChangeBlockPositionReq { id = confirm.bid, x = 300, y = 400 });
                var block = QueryConfig(client).Single(p => p.bid == confirm.bid);
                Assert.Equal("300,400", block.position);
                Assert.Equal(200, block.width);
                Assert.Equal(100, block.heigth);
            }
        }

        [Fact]
        public void UpdateBlockReplacesSettings()
        {
            using (var client = Connect())
            {
                var confirm = NewBlock(client, "Update");
                var block = QueryConfig(client).Single(p => p.bid == confirm.bid);
                block.width = 321;
                client.Send(new UpdateBlockReq { config = block });
                Assert.Equal(321, client.Receive<UpdateBlockResp>().config.width);
                Assert.Equal(321, QueryConfig(client).Single(p => p.bid == confirm.bid).width);
            }
        }

        [Fact]
        public void UnitDispearTimeSurvivesQueryAndUpdate()
        {
            using (var client = Connect())
            {
                client.Send(new QueryNewReq { config = new BlockSetting { dataCategory = "Dispear", position = "0,0", width = 100, heigth = 100,
                    units = new List<Unit> { new Unit { id = "danmu", maxCount = 3, dispearTime = 2.5m } } } });
                string bid = client.Receive<QueryNewResp>().config.bid;
                var block = QueryConfig(client).Single(p => p.bid == bid);
                Assert.Equal(2.5m, block.units.Single().dispearTime);
                client.Send(new UpdateBlockReq { config = block });
                Assert.Equal(2.5m, client.Receive<UpdateBlockResp>().config.units.Single().dispearTime);
            }
        }

        [Fact]
        public void UnitFadeOnTimerThreadWhileCommentsComeKeepsItsSlots()
        {
            // DispearAction is what the fade timer runs on a pool thread; AddDanmu is a SendDanmu request.
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            Assembly gameCapture = Assembly.Load("Calabash.GameCapture");
            Type unitType = gameCapture.GetType("Calabash.Business.GameCapture.Domain.Unit");
            Type danmuType = gameCapture.GetType("Calabash.Business.GameCapture.Domain.Danmu");
            object unit = Activator.CreateInstance(unitType, flags, null, new object[] { "danmu", 3, null, 3600m }, null);
            var fade = (Action)Delegate.CreateDelegate(typeof(Action), unit, unitType.GetMethod("DispearAction", flags));
            MethodInfo add = unitType.GetMethod("AddDanmu", flags);
            Exception error = null;
            var fader = new Thread(() =>
            {
                try { for (int i = 0; i < 100000; i++) fade(); }
                catch (Exception e) { error = e; }
            });
            fader.Start();
            try
            {
                for (int i = 0; i < 100000; i++)
                    add.Invoke(unit, new[] { Activator.CreateInstance(danmuType, flags, null, new object[] { "c" + i, -1 }, null), null });
            }
            catch (Exception e) { error = e; }
            fader.Join();

            Assert.Null(error);
            Assert.Equal(3, ((System.Collections.IList)unitType.GetProperty("DanmuList", flags).GetValue(unit)).Count);
        }

        [Fact]
        public void G7_DeleteBlockOnlyOwnAndClosedClientsBlocksGo()
        {
            using (var client = Connect())
            using (var other = Connect())
            {
                var own = NewBlock(client, "G7");
                var others = NewBlock(other, "G7other");

                client.Send(new DeleteBlockReq { bid = others.bid });
                Assert.Null(client.Receive<DeleteBlockResp>().bid);
                client.Send(new DeleteBlockReq { bid = own.bid });
                Assert.Equal(own.bid, client.Receive<DeleteBlockResp>().bid);
                Assert.DoesNotContain(QueryConfig(client), p => p.bid == own.bid);

                other.Dispose();
                for (int i = 0; i < 50 && QueryConfig(client).Any(p => p.bid == others.bid); i++) Thread.Sleep(100);
                Assert.DoesNotContain(QueryConfig(client), p => p.bid == others.bid);
            }
        }
    }
}
