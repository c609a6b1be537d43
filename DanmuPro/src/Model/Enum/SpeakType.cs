/*
 * Two speak modes, named time and keyboard; time is the enum's default value, zero.
 */
using System;

namespace DanmuPro.Model.Enum
{
    internal enum SpeakType
    {
        time,
        keyboard
    }
}
