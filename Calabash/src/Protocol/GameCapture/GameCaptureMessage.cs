/*
 * Game-capture message base: Message plus IGameCaptureMessage, with no members.
 */
namespace Calabash.Protocol.GameCapture
{
    public class GameCaptureMessage : Message, IGameCaptureMessage
    {
    }
}
