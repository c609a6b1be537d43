/*
 * Request that carries a whole BlockSetting in config rather than single changed fields.
 */
namespace Calabash.Protocol.GameCapture
{
    public class UpdateBlockReq : GameCaptureReqMessage
    {
        public PluginDTO.BlockSetting config;
    }
}
