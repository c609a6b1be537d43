namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// 模块单元
    /// </summary>
    public class ModuleBlock
    {
        /// <summary>
        /// Plain data holder with no checks; any property may be null or zero.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public string Alias { get; set; }

        public string ProcessName { get; set; }
    }
}
