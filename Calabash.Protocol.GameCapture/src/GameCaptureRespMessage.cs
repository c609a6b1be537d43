/*
 * Empty class that combines RespMessage with IGameCaptureRespMessage; the response types here
 * derive from it.
 */
namespace Calabash.Protocol.GameCapture
{
    public class GameCaptureRespMessage : RespMessage, IGameCaptureRespMessage
    {
    }
}
