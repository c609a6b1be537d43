namespace Calabash.Protocol.HotKeyCapture
{
    /// <summary>
    /// Markers of the hotkey protocol's messages (codes 5001-5003).
    /// </summary>
    public interface IHotKeyCaptureMessage : IMessage
    {
    }

    /// <summary>
    /// Same request and response split as the game-capture markers.
    /// </summary>
    public interface IHotKeyCaptureReqMessage : IHotKeyCaptureMessage
    {
    }

    public interface IHotKeyCaptureRespMessage : IHotKeyCaptureMessage
    {
    }
}
