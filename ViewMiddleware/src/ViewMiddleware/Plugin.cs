/*
 * Plain data holder for a plugin's name, version and identifier.
 */
namespace ViewMiddleware
{
    /// <summary>
    /// 插件
    /// </summary>
    public class Plugin
    {
        public string  pluginName;
      
        public string  version;

        public string pluginId;
    }
}
