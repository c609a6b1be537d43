/*
 * Callback that receives the key codes of a triggered hotkey as an int array.
 */
namespace DanmuPro.Hotkey
{
    delegate void HotkeyTouchOffHandler(int[] keys);
}
