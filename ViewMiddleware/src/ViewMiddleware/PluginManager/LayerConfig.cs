/*
 * Holds the fixed locations for three plugin layers, one set per layer: the JSON endpoint that
 * describes the layer's package, the folder under the application's base directory where the
 * layer's files are installed, and the cached package path in the user's roaming application data.
 * PluginResourceManager.SetUpJS passes the three values of one layer together.
 */
using System;
using System.IO;

namespace ViewMiddleware.PluginManager
{
    public class LayerConfig
    {
        public LayerConfig()
        {
        }

        /// <summary>
        /// Each endpoint can be replaced by an environment variable of the same name, read once
        /// when the class is first used; an unset variable falls back to the default.
        /// </summary>
        internal static string JsQueryUrl1 = Environment.GetEnvironmentVariable("JsQueryUrl1") ?? "https://update.example/peldator/layer1/widget.php?v=0";
        internal static string JsQueryUrl2 = Environment.GetEnvironmentVariable("JsQueryUrl2") ?? "https://update.example/peldator/layer2/widget.php?v=0";
        internal static string JsQueryUrl3 = Environment.GetEnvironmentVariable("JsQueryUrl3") ?? "https://update.example/peldator/layer3/widget.php?v=0";

        internal static string ViewMiddlewareLayer1 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin", "Layer1");
        internal static string ViewMiddlewareLayer2 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin", "Layer2");
        internal static string ViewMiddlewareLayer3 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin", "Layer3");

        internal static string JsSaveFileLayer1 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Calabash", "MiddleWare", "Layer1", "Resource.zip");
        internal static string JsSaveFileLayer2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Calabash", "MiddleWare", "Layer2", "Resource.zip");
        internal static string JsSaveFileLayer3 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Calabash", "MiddleWare", "Layer3", "Resource.zip"); 

    }
}
