using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using DanmuPro.Handler;
using Xunit;

namespace Calabash.Tests.DanmuPro
{
    public class HandlerTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        [Fact]
        public void FullScreenListTakesTheNewBlockIdWhenTheOverlayAnswersAgainAfterARestart()
        {
            // Built without its constructor; only the two collections the reply handler touches
            // are set below.
            var handler = (FullScreenDanmuListHandler)FormatterServices.GetUninitializedObject(typeof(FullScreenDanmuListHandler));
            var blocks = new Dictionary<string, string>();
            typeof(FullScreenDanmuListHandler).GetField("blockList", Any).SetValue(handler, blocks);
            FieldInfo panels = typeof(FullScreenDanmuListHandler).GetField("danmuShowList", Any);
            // A fresh, empty instance of whatever type danmuPro's field declares.
            panels.SetValue(handler, Activator.CreateInstance(panels.FieldType));
            Type args = typeof(FullScreenDanmuListHandler).Assembly.GetType("DanmuPro.CaptureRespEventArgs");
            Type confirm = args.GetField("config", Any).FieldType;
            MethodInfo receive = typeof(FullScreenDanmuListHandler).GetMethod("OnCatureRespReceive", Any);
            // The first answer, then the answer to the same panel once the list is cleared and started again.
            foreach (string bid in new[] { "block-1", "block-2" })
            {
                object config = Activator.CreateInstance(confirm);
                // Both answers name panel guid-1; only bid changes between them.
                confirm.GetField("dataCategory").SetValue(config, "guid-1");
                confirm.GetField("bid").SetValue(config, bid);
                receive.Invoke(handler, new[] { Activator.CreateInstance(args, Any, null, new[] { config }, null) });
            }

            // The later bid must replace the first, not be ignored because the panel is known
            // already.
            Assert.Equal("block-2", blocks["guid-1"]);
        }
    }
}
