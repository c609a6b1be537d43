/*
 * Request with code 4001, carrying one BlockSetting in its config field.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class QueryNewReq : GameCaptureReqMessage
    {
        public BlockSetting config;
    }
}
