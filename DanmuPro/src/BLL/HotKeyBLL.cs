/*
 * Checks whether a hotkey display string is already taken by the connect hotkey, the pause hotkey
 * or any speak-content entry, and manages ids and key combinations for speak content. All checks
 * go through one Settings instance, created from settings.ini when the class is first used.
 * Speak-content checks load the content file from the configured path on every call.
 */
using DanmuPro.Model;
using System.Collections.Generic;
using System.Linq;

namespace DanmuPro.BLL
{
    internal class HotKeyBLL
    {
        private static Settings settings = Settings.Instance("settings.ini");

        internal static int GetSpeakContentFunctionId(DanmuPro.Model.SpeakSettingModel.ContentElementList contentElementList)
        {
            // Draws a candidate id from 1000 to 2999, since Next's upper bound is exclusive, and
            // redraws until no existing element's FunctionId equals it. A null list returns 0
            // instead.
            int guid = new System.Random().Next(1000, 3000);
            if (contentElementList == null) { return 0; }
            List<int> functionIdList = contentElementList.ContentElements.Select<DanmuPro.Model.SpeakSettingModel.ContentElement, int>(p => p.FunctionId).ToList();
            while (true)
            {
                if (functionIdList.IndexOf(guid) == -1) { break; }
                guid = new System.Random().Next(1000, 3000);
            }
            return guid;
        }

        internal static bool IsSetConnectHotKeyExsit(string display)
        {
            bool exsit = false;
            if (settings == null) { return exsit; }
            HotkeyCell setConnectHotkeyCell = settings.FindSetConnentDanmuHotkey();
            if (setConnectHotkeyCell != null && setConnectHotkeyCell.Display == display) { exsit = true; }
            return exsit;
        }

        internal static bool IsSetPauseHotKeyExsit(string display)
        {
            bool exsit = false;
            if (settings == null) { return exsit; }
            HotkeyCell setPauseHotkeyCell = settings.FindSetPauseConnectHotkey();
            if (setPauseHotkeyCell != null && setPauseHotkeyCell.Display == display) { exsit = true; }
            return exsit;
        }

        internal static bool IsSpeakContentHotKeyExsit(string display)
        {
            bool exsit = false;
            if (settings == null) { return exsit; }
            string speakContentPath = settings.FindSpeakContentPath();
            SpeakSettingModel.ContentElementList contentElementList = SpeakBLL.ReadSpeakContent(speakContentPath);
            // A content list that comes back null, or has no elements, counts as no conflict.
            if (contentElementList == null || contentElementList.ContentElements == null) { return exsit; }
            for (int i = 0; i < contentElementList.ContentElements.Count; i++)
            {
                if (contentElementList.ContentElements[i].SpeakKeyboard == display)
                {
                    exsit = true;
                    break;
                }
            }
            return exsit;
        }

        internal static bool IsHotKeyExsit(string display)
        {
            // The checks short-circuit in this order, so the speak-content file is read only when
            // neither settings hotkey matches.
            return IsSetConnectHotKeyExsit(display) || IsSetPauseHotKeyExsit(display) || IsSpeakContentHotKeyExsit(display);
        }

        internal static bool KeyListRemove(List<int[]> keyList, int[] array)
        {
            if (keyList == null || array == null) { return false; }
            for (int i = 0; i < keyList.Count; i++)
            {
                int[] item = keyList[i];
                // Join pairs each key in item with the equal keys in array, so with equal lengths
                // the match count reaches item.Length when both hold the same keys in any order.
                // For example, {17, 65} matches {65, 17}.
                IEnumerable<int> iEnumerable = item.Join(array, a => a, b => b, (a, b) => a);
                if (item.Length == array.Length && iEnumerable.Count() == item.Length)
                {
                    // Only the first matching combination is removed, and true reports that one
                    // was found.
                    keyList.Remove(item);
                    return true;
                }
            }
            return false;
        }
    }
}
