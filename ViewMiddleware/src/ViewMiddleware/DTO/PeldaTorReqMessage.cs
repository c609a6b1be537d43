/*
 * Base class for requests, joining Calabash's ReqMessage with IPeldaTorReqMessage.
 */
using Calabash.Protocol;

namespace ViewMiddleware.DTO
{
    public class PeldaTorReqMessage : ReqMessage, IPeldaTorReqMessage
    {

    }
}
