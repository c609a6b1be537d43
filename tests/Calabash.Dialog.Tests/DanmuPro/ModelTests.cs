using System;
using System.Collections;
using System.IO;
using System.Reflection;
using DanmuPro.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Calabash.Tests.DanmuPro
{
    public class ModelTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        /// <summary>
        /// DanmuPro's internal types are reached by name through the assembly that holds
        /// FleckServer.
        /// </summary>
        static readonly Assembly App = typeof(FleckServer).Assembly;

        [Fact]
        public void LeafJsonKeepsQuotesAndBackslashesOfItsText()
        {
            object leaf = Activator.CreateInstance(App.GetType("DanmuPro.Model.Leaf"), Any, null, new object[] { "format", "$sender$ 说 \"谢谢\" C:\\obs" }, null);
            // Subjson must escape the quotes and the backslash so that JObject.Parse gives back
            // the text exactly as given.
            string json = (string)leaf.GetType().GetMethod("Subjson", Any).Invoke(leaf, null);

            Assert.Equal("$sender$ 说 \"谢谢\" C:\\obs", (string)JObject.Parse(json)["format"]);
        }

        [Fact]
        public void RemovingAPublicTemplateForOneUserKeepsItForTheOthers()
        {
            Type localType = App.GetType("DanmuPro.Market.Cache.LocalTemplate");
            // true lets the non-public parameterless constructor be used.
            object local = Activator.CreateInstance(localType, true);
            // Anything the removal writes goes to a temp file, deleted in finally, not to a real
            // cache.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            localType.GetField("LOCAL_PATH", Any).SetValue(local, path);
            object info = Activator.CreateInstance(localType.GetNestedType("TemplateInfo", Any), true);
            object permissions = info.GetType().GetProperty("permissions").GetValue(info);
            permissions.GetType().GetProperty("limit").SetValue(permissions, "public");
            var templates = (IDictionary)localType.GetProperty("Templates", Any).GetValue(local);
            templates.Add("t1", info);
            try
            {
                localType.GetMethod("RemoveTemplateFromUser", Any).Invoke(local, new object[] { "userA", "t1" });
            }
            finally
            {
                File.Delete(path);
            }

            // The public template stays in Templates for the others; userA only lands on its
            // blacklist.
            Assert.True(templates.Contains("t1"));
            var blacklist = (IEnumerable)permissions.GetType().GetProperty("blacklist").GetValue(permissions);
            Assert.Equal(new object[] { "userA" }, blacklist);
        }
    }
}
