// Stands in for CalabashTools.WindowCtrl and CalabashTools.ClientIPC (IPCUtils, KeyCodeDefinitions) of the maker's CalabashTools
// library: the window system-menu calls of user32, and hotkey texts from virtual-key codes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace CalabashTools
{
    public static class WindowCtrl
    {
        [DllImport("user32.dll")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll")]
        public static extern int GetMenuItemCount(IntPtr hMenu);

        [DllImport("user32.dll")]
        public static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);
    }
}

namespace CalabashTools.ClientIPC
{
    public static class KeyCodeDefinitions
    {
        /// <summary>Virtual-key codes of Shift, Ctrl, Alt and Win (either side).</summary>
        public static readonly HashSet<int> SYSTEM_KEY_SET = new HashSet<int> { 0x10, 0x11, 0x12, 0x5B, 0x5C, 0xA0, 0xA1, 0xA2, 0xA3, 0xA4, 0xA5 };
    }

    public static class IPCUtils
    {
        /// <summary>Text of a virtual-key code, e.g. "Ctrl", "A", "F5", "1".</summary>
        public static string HotkeyTextFromKeyCode(int keyCode)
        {
            switch (keyCode)
            {
                case 0x10: case 0xA0: case 0xA1: return "Shift";
                case 0x11: case 0xA2: case 0xA3: return "Ctrl";
                case 0x12: case 0xA4: case 0xA5: return "Alt";
                case 0x5B: case 0x5C: return "Win";
            }
            if (keyCode >= 0x30 && keyCode <= 0x39) return ((char)keyCode).ToString();
            if (keyCode >= 0x60 && keyCode <= 0x69) return "Num" + (keyCode - 0x60);
            return ((System.Windows.Forms.Keys)keyCode).ToString();
        }

        /// <summary>Texts of the keys joined with " + ", Ctrl/Shift/Alt/Win first.</summary>
        public static string HotkeyTextFromKeyCodeList(List<int> keyCodes)
        {
            return string.Join(" + ", keyCodes.OrderBy(k => KeyCodeDefinitions.SYSTEM_KEY_SET.Contains(k) ? 0 : 1).Select(HotkeyTextFromKeyCode));
        }
    }
}
