/*
 * Common response carrying a cid string; registered under wire code 1003.
 */
namespace Calabash.Protocol.Common
{
    public class AuthResp : CommonRespMessage
    {
        public string cid;
    }
}
