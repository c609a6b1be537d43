namespace Calabash.Protocol.GameCapture
{
    /// <summary>
    /// Markers of the game-capture protocol's messages (codes 4001-4010).
    /// </summary>
    public interface IGameCaptureMessage : IMessage
    {
    }

    /// <summary>
    /// Requests and responses carry separate markers, so the type alone gives direction.
    /// </summary>
    public interface IGameCaptureReqMessage : IGameCaptureMessage
    {
    }

    public interface IGameCaptureRespMessage : IGameCaptureMessage
    {
    }
}
