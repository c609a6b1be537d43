namespace Calabash.Dialog.Model
{
    /// <summary>
    /// OBS 安装位置列表（经典版、Studio、其他直播工具，各分 32/64 位）
    /// </summary>
    public class OBSDirectoryList
    {
        public class OBSDirectory
        {
            public string x86 { get; set; }
            public string x64 { get; set; }
        }

        /// <summary>
        /// Each entry starts non-null, so callers can set x86 or x64 without a null check.
        /// </summary>
        public OBSDirectory OBSClassical { get; set; } = new OBSDirectory();
        public OBSDirectory OBSStudio { get; set; } = new OBSDirectory();
        public OBSDirectory OtherClassical { get; set; } = new OBSDirectory();
    }
}
