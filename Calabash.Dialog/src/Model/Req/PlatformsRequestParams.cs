namespace Calabash.Dialog.Model.Req
{
    /// <summary>
    /// 平台在线状态查询参数
    /// </summary>
    public class PlatformsRequestParams
    {
        /// <summary>
        /// 插件ID
        /// </summary>
        public int PlatformId { get; set; }

        public override string ToString()
        {
            // Builds the query text; e.g. PlatformId 5 gives pid=5.
            return string.Format("pid={0}", PlatformId);
        }
    }
}
