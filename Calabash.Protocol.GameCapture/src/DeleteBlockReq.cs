/*
 * Request that carries only a block's bid string.
 */
namespace Calabash.Protocol.GameCapture
{
    public class DeleteBlockReq : GameCaptureReqMessage
    {
        public string bid;
    }
}
