namespace Calabash.Transport.Service.Common
{
    /// <summary>
    /// Base description of a server: its service name and description text.
    /// </summary>
    internal abstract class ServerEndpoint
    {
        /// <summary>
        /// 服务名称
        /// </summary>
        public string Name;

        /// <summary>
        ///服务描述
        /// </summary>
        public string Description;
    }
}
