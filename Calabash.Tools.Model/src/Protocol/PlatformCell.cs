namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// 平台单元
    /// </summary>
    public class PlatformCell
    {
        /// <summary>
        /// Zero for the cells PlatformsMapping builds without an Id, such as Meipai.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }
    }
}
