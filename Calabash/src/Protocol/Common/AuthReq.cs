/*
 * Common request carrying the pid and vid strings as public fields.
 */
namespace Calabash.Protocol.Common
{
    public class AuthReq : CommonReqMessage
    {
        public string pid;
        public string vid;
    }
}
