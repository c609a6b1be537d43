/*
 * Empty class that combines ReqMessage with IGameCaptureReqMessage; the request types here derive
 * from it.
 */
namespace Calabash.Protocol.GameCapture
{
    public class GameCaptureReqMessage : ReqMessage, IGameCaptureReqMessage
    {
    }
}
