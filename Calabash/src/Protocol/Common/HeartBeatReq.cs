/*
 * Common request with no payload; wire code 1004 alone identifies it.
 */
namespace Calabash.Protocol.Common
{
    public class HeartBeatReq : CommonReqMessage
    {
    }
}
