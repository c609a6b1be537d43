/*
 * Request contract combining the protocol request message and SecondStamp with plugin and business
 * identifiers; RequestMessageImp implements it.
 */
using Calabash.Protocol;

namespace Calabash.Business.Score.Request
{
    /// <summary>
    /// 请求消息
    /// </summary>
    public interface IRequest : IReqMessage, IAccountMessage
    {
        /// <summary>
        /// 业务ID
        /// </summary>
        string PluginId { get; set; }
        string BusinessId { get; set; }
    }
}
