/*
 * Response that carries a BlockConfirm, made of a bid and a dataCategory, in its config field.
 */
namespace Calabash.Protocol.GameCapture
{
    public class QueryNewResp : GameCaptureRespMessage
    {
        public PluginDTO.BlockConfirm config;
    }
}
