using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Calabash.Tools.Model.Protocol;
using DanmuPro.BLL;
using DanmuPro.Model;
using Newtonsoft.Json;
using Xunit;

namespace Calabash.Tests.DanmuPro
{
    public class BllTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        [Fact]
        public void FavStylesKeepEachStyleToItsOwnAnchors()
        {
            var view = TycoonBLL.GetAnchorsFavStyles(new List<TycoonFavAnchorModel>
            {
                new TycoonFavAnchorModel { Emcee = "a", SourcegName = "x、y" },
                new TycoonFavAnchorModel { Emcee = "b", SourcegName = "y" },
            });

            Assert.Single(view.FavAnchorStylesDic["x"]);
            Assert.Equal(2, view.FavAnchorStylesDic["y"].Count);
        }

        [Fact]
        public void BlacklistPathOfRoomIsNotThatOfARoomWhoseNameHoldsIt()
        {
            Assembly danmuPro = typeof(TycoonBLL).Assembly;
            System.Type settingsType = danmuPro.GetType("DanmuPro.Settings");
            // Settings without its ini: only the blacklist part, which the lookup reads.
            object settings = FormatterServices.GetUninitializedObject(settingsType);
            settingsType.GetField("_blacklistSetting", Any).SetValue(settings,
                System.Activator.CreateInstance(danmuPro.GetType("DanmuPro.Model.BlacklistSettingModel"), Any, null, new object[] { null }, null));
            string room1 = Path.Combine("dir", "blacklist_p1_1.json"), room12 = Path.Combine("dir", "blacklist_p1_12.json");
            settingsType.GetMethod("SaveBlacklistPath", Any).Invoke(settings, new object[] { JsonConvert.SerializeObject(new[] { room1, room12 }) });

            object path = danmuPro.GetType("DanmuPro.BLL.ListBLL").GetMethod("InitBlacklistJsonFilePath", Any).Invoke(null, new object[] { settings, new UniqueRoom("p1", "1") });

            Assert.Equal(room1, path);
        }

        [Fact]
        public void PacketTimeStampIsSecondsSinceYearOne()
        {
            // ToPacket itself needs the type-code scan, which Mono cannot run over the WPF assembly.
            ulong now = (ulong)new System.TimeSpan(System.DateTime.Now.Ticks).TotalSeconds;
            object stamp = typeof(TycoonBLL).Assembly.GetType("DanmuPro.Encryption.PacketHelper").GetMethod("GetTimeStamp", Any).Invoke(null, null);

            Assert.InRange(System.Convert.ToUInt64(stamp), now, now + 5);
        }
    }
}
