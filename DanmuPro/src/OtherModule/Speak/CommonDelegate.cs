/*
 * Callback signatures for speaking: refreshing with a timestamp, enabling or disabling the button,
 * clearing the text box, and registering hotkeys.
 */
using DanmuPro.OtherModule;
using System;
using System.Collections.Generic;

namespace DanmuPro.OtherModule.Speak
{
    public delegate void RefreshSpeakTextBox(DateTime dateTime);
    public delegate void ChangeSpeakButtonStyle(bool isEnable);
    public delegate void ClearSpeakTextBox();
    /// <summary>
    /// Receives every key definition at once, as a list of int arrays.
    /// </summary>
    public delegate void RegisterHotkeyHandler(List<int[]> keyList);
}
