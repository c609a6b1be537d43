/*
 * Plugin name, version and id, as carried inside subscriber messages.
 */
namespace ViewMiddleware.DTO
{
    public class WebClient
    {
        public string pluginName;
        public string version;
        public string pluginId;
    }
}
