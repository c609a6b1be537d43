/*
 * Response with a success flag that stays false unless a sender sets it.
 */
namespace Calabash.Protocol.HotKeyCapture
{
    public class HotkeySettingResp : HotKeyCaptureRespMessage
    {
        public bool success = false;
    }
}
