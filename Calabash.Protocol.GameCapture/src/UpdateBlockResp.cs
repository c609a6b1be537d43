/*
 * Response that returns a BlockSetting in config, the same shape as UpdateBlockReq.
 */
namespace Calabash.Protocol.GameCapture
{
    public class UpdateBlockResp : GameCaptureRespMessage
    {
        public PluginDTO.BlockSetting config;
    }
}
