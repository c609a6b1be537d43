/*
 * Base of game-capture requests: ReqMessage plus IGameCaptureReqMessage, with no members.
 */
namespace Calabash.Protocol.GameCapture
{
    public class GameCaptureReqMessage : ReqMessage, IGameCaptureReqMessage
    { }
}
