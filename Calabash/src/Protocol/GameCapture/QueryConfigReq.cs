/*
 * Request with code 4003 and no payload; its code-table partner is QueryConfigResp.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class QueryConfigReq : GameCaptureReqMessage
    {

    }
}
