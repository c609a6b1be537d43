/*
 * Response with code 4002, carrying a BlockConfirm in its config field.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class QueryNewResp : GameCaptureRespMessage
    {
        public BlockConfirm config;
    }
}
