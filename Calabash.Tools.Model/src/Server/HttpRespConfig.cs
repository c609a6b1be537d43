/*
 * Response shape with a numeric Code and a RespContent; its inherited Deserialize throws
 * NotSupportedException.
 */
using Calabash.Tools.Model.Serialize;
using CalabashTools;

namespace Calabash.Tools.Model.Server
{
    /// <summary>
    /// 响应
    /// </summary>
    public class HttpRespConfig : JsonSerialize
    {
        public int Code { get; set; }

        public RespContent Content { get; set; }
    }
}
