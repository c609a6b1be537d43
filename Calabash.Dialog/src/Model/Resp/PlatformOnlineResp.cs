namespace Calabash.Dialog.Model.Resp
{
    /// <summary>
    /// 平台在线状态
    /// </summary>
    public class PlatformOnlineResp
    {
        /// <summary>
        /// pid is a string here, though the request sends it as an int.
        /// </summary>
        public string pid { get; set; }
        public bool online { get; set; }
    }
}
