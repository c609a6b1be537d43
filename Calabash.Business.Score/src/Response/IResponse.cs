using Calabash.Business.Score.Response.Model;
using Calabash.Protocol;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 响应消息
    /// </summary>
    public interface IResponse : IRespMessage, IAccountMessage
    {

        /// <summary>
        /// 业务ID
        /// </summary>
        string BusinessId { get; set; }


        /// <summary>
        /// 结果码
        /// </summary>
        IPCResponseCode ResponseCode { get; set; }

        /// <summary>
        /// 消息描述
        /// </summary>
        string Message { get; set; }
    }
}
