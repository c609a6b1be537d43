/*
 * Base class of every request and factor class shown: the protocol ReqMessage plus auto-properties
 * for plugin ID, business ID and SecondStamp.
 */
using Calabash.Protocol;

namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 请求消息实现
    /// </summary>
    public class RequestMessageImp : ReqMessage, IRequest
    {
        public string PluginId { get; set; }
        public string BusinessId { get; set; }
        public int SecondStamp { get; set; }
    }
}
