/*
 * Response with code 4006, carrying one BlockSetting in its config field.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class UpdateBlockResp : GameCaptureRespMessage
    {
        public BlockSetting config;
    }
}
