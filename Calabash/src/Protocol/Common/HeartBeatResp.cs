/*
 * Common response with no payload, registered under wire code 1005.
 */
namespace Calabash.Protocol.Common
{
    public class HeartBeatResp : CommonRespMessage
    {
    }
}
