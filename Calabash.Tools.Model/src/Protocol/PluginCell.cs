namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// 插件单元
    /// </summary>
    public class PluginCell
    {
        /// <summary>
        /// Key read from PluginsMapping; this class enforces no uniqueness.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }
    }
}
