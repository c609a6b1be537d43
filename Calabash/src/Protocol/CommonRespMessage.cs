/*
 * Base of common responses: RespMessage plus ICommonRespMessage, with no members.
 */
namespace Calabash.Protocol
{
    public class CommonRespMessage : RespMessage,ICommonRespMessage
    {
    }
}
