/*
 * Heartbeat request with no fields; its type code alone identifies it.
 */
using Calabash.Protocol;

namespace ViewMiddleware.DTO
{
    public class PeldaTorHeartBeatReq : PeldaTorReqMessage
    {

    }
}
