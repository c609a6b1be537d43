/*
 * Request that submits a single BlockSetting as its config payload.
 */
namespace Calabash.Protocol.GameCapture
{
    public class QueryNewReq : GameCaptureReqMessage
    {
        public PluginDTO.BlockSetting config;
    }
}
