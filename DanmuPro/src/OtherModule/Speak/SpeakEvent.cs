/*
 * Delegate signatures for speaking: clearing and refreshing a text box, toggling a button and
 * registering hotkeys.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.OtherModule.Speak{
    public delegate void ClearSpeakTextBox();
    public delegate void ChangeSpeakButtonStyle(bool isEnable);
    public delegate void RefreshSpeakTextBox(DateTime dateTime);
    public delegate void RegisterHotkeyHandler(List<int[]> keyList);
}
