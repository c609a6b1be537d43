/*
 * Request carrying hotkey settings as a list of int arrays, starting empty rather than null.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.HotKeyCapture
{
    public class HotkeySettingReq : HotKeyCaptureReqMessage
    {
        public List<int[]> setting = new List<int[]>();
    }
}
