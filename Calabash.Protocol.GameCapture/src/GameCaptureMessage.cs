/*
 * Empty class that combines Message with IGameCaptureMessage and adds no members.
 */
namespace Calabash.Protocol.GameCapture
{
    public class GameCaptureMessage : Message, IGameCaptureMessage
    {
    }
}
