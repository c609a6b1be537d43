/*
 * Request with code 4008 that names a block by its bid string.
 */
using Calabash.Protocol.GameCapture.PluginDTO;

namespace Calabash.Protocol.GameCapture
{
    public class DeleteBlockReq : GameCaptureReqMessage
    {
        public string bid;
    }
}
