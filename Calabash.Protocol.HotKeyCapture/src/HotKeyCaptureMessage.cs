/*
 * Hotkey-capture base classes that join the shared Message, ReqMessage and RespMessage types to
 * their hotkey-capture interfaces.
 */
namespace Calabash.Protocol.HotKeyCapture
{
    public class HotKeyCaptureMessage : Message, IHotKeyCaptureMessage
    {
    }

    public class HotKeyCaptureReqMessage : ReqMessage, IHotKeyCaptureReqMessage
    {
    }

    public class HotKeyCaptureRespMessage : RespMessage, IHotKeyCaptureRespMessage
    {
    }
}
