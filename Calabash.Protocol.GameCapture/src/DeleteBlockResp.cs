/*
 * Response that carries a single bid string, the same field as DeleteBlockReq.
 */
namespace Calabash.Protocol.GameCapture
{
    public class DeleteBlockResp : GameCaptureRespMessage
    {
        public string bid;
    }
}
