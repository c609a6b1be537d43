/*
 * Response with code 4009, carrying a single bid string.
 */
namespace Calabash.Protocol.GameCapture
{
    public class DeleteBlockResp : GameCaptureRespMessage
    {
        public string bid;
    }
}
