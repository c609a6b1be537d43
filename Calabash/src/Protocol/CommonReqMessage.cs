/*
 * Base of common requests: ReqMessage plus ICommonReqMessage, with no members.
 */
namespace Calabash.Protocol
{
    public class CommonReqMessage : ReqMessage, ICommonReqMessage
    {
    }
}
