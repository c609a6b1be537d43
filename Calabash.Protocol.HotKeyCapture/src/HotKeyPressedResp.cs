/*
 * Response carrying key codes; keyCodes starts as an empty array rather than null.
 */
namespace Calabash.Protocol.HotKeyCapture
{
    public class HotKeyPressedResp : HotKeyCaptureRespMessage
    {
        public int[] keyCodes = new int[0];
    }
}
