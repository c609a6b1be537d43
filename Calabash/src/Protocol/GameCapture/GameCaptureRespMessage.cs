/*
 * Base of game-capture responses: RespMessage plus IGameCaptureRespMessage, with no members.
 */
namespace Calabash.Protocol.GameCapture
{
    public class GameCaptureRespMessage : RespMessage, IGameCaptureRespMessage
    {
    }
}
