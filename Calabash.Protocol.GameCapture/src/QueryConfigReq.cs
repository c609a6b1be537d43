/*
 * Request with no fields; QueryConfigResp, which has the next type code, carries a BlockSetting
 * list.
 */
namespace Calabash.Protocol.GameCapture
{
    public class QueryConfigReq : GameCaptureReqMessage
    {
    }
}
