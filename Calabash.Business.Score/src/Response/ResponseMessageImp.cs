/*
 * Base class of every response class shown: the protocol RespMessage plus business ID, result
 * code, message text and SecondStamp. ResponseCode holds the enum's zero value, UNKOWN_ERR, until
 * it is set to OK.
 */
using Calabash.Business.Score.Response.Model;
using Calabash.Protocol;

namespace Calabash.Business.Score.Response
{
    public class ResponseMessageImp : RespMessage, IResponse
    {
        /// <summary>
        /// 业务ID
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 结果码
        /// </summary>
        public IPCResponseCode ResponseCode { get; set; }
        /// <summary>
        /// 消息描述
        /// </summary>
        public string Message { get; set; }
        public int SecondStamp { get; set; }
    }
}
