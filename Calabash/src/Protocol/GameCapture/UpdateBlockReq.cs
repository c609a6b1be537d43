/*
 * Request with code 4005, carrying one BlockSetting in its config field.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class UpdateBlockReq : GameCaptureReqMessage
    {
        public BlockSetting config;
    }
}
