/*
 * A WPF text box that records a keyboard hotkey combination instead of typed text. Key-down events
 * add each pressed key's virtual-key code to hotKeyDict and redraw the text from all held keys.
 * Keys outside the system key set trigger OnHotkeyUpdated, which accepts or rejects the
 * combination. On acceptance OnHotkeySuccess fires and the held set is cleared. Key-up events
 * remove released keys, and direct text input, IME and clipboard edits are blocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro.UserControls
{
    class HotkeyTextBox : TextBox
    {
        /// <summary>
        /// 热键界面是否有更新
        /// </summary>
        public OnHotkeyUpdatedDelegate OnHotkeyUpdated;
        /// <summary>
        /// Raised only after OnHotkeyUpdated returns true; hotKeyDict is cleared right after it
        /// returns.
        /// </summary>
        public OnHotkeySuccessDelegate OnHotkeySuccess;

        /// <summary>
        /// Maps each key's display text to its virtual-key code for the keys held now; a key
        /// already present is not added twice.
        /// </summary>
        public Dictionary<string, int> hotKeyDict { get; set; }
        /// <summary>
        /// Keys of the current press sequence: cleared on the first key-down after any key-up,
        /// trimmed on key-up, and left intact when the handler rejects a key.
        /// </summary>
        public Dictionary<string, int> lastKeyDict { get; set; }

        public int FunctionId { get; set; }

        private List<int> InvalidKeyCodes = new List<int>() { 27, 8, 9, 32, 20, 144, 145, 45, 46, 19, 42 }; // Esc Backspace  Tab  Space  CapsLock NUMLOCK Scroll  INSERT  DELETE  PAUSE  Print

        private bool isFirstKeyDown = true;

        /// <summary>
        /// Returns false only for codes in InvalidKeyCodes, so those keys never enter the
        /// combination.
        /// </summary>
        public bool IsValidHotkey(int keycode)
        {
            if (InvalidKeyCodes.Contains(keycode))
            {
                return false;
            }
            return true;
        }

        public HotkeyTextBox()
        {
            hotKeyDict = new Dictionary<string, int>();
            lastKeyDict = new Dictionary<string, int>();
            // With the IME off, keystrokes arrive as key events instead of composed text.
            InputMethod.SetIsInputMethodEnabled(this, false);

            // Marking copy, paste and cut as handled means the clipboard can't change the text.
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (sender, e) => { e.Handled = true; }));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (sender, e) => { e.Handled = true; }));
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, (sender, e) => { e.Handled = true; }));
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (isFirstKeyDown)
            {
                lastKeyDict.Clear();
                isFirstKeyDown = false;
            }
            Console.WriteLine(e.Key);

            // Return resets the combination to the placeholder "空", but processing continues, so
            // Return's own code then goes through the steps below.
            if (e.Key == Key.Return)
            {
                hotKeyDict.Clear();
                Text = "空";
                Select(Text.Length, 0);
            }

            int keycode = 0;
            string keyText = string.Empty;
            // When Key is ImeProcessed or maps to code 0, the real key is read from
            // ImeProcessedKey or SystemKey.
            if (e.Key == Key.ImeProcessed)
            {
                keycode = KeyInterop.VirtualKeyFromKey(e.ImeProcessedKey);
            }
            else
            {
                keycode = KeyInterop.VirtualKeyFromKey(e.Key);
                keycode = keycode == 0 ? KeyInterop.VirtualKeyFromKey(e.SystemKey) : keycode;
            }

            // Invalid keys leave hotKeyDict and the text unchanged.
            if (!IsValidHotkey(keycode))
            {
                return;
            }

            keyText = CalabashTools.ClientIPC.IPCUtils.HotkeyTextFromKeyCode(keycode);

            if (keyText.Equals("O"))
            {
                Console.WriteLine(keyText);
            }

            // Keys whose text is the placeholder "空" are never recorded.
            if (!keyText.Equals("空") && !hotKeyDict.ContainsKey(keyText))
            {
                hotKeyDict.Add(keyText, keycode);
                lastKeyDict[keyText] = keycode;
            }

            bool isValideHotkey = false;
            // Keys in the system key set skip validation and just wait for a further key. A
            // rejected key is removed from hotKeyDict but stays in lastKeyDict.
            if (!CalabashTools.ClientIPC.KeyCodeDefinitions.SYSTEM_KEY_SET.Contains(keycode) && this.OnHotkeyUpdated != null)
            {
                isValideHotkey = this.OnHotkeyUpdated(this);
                if (!isValideHotkey)
                {
                    hotKeyDict.Remove(keyText);
                }
            }

            keyText = CalabashTools.ClientIPC.IPCUtils.HotkeyTextFromKeyCodeList(hotKeyDict.Values.ToList<int>());

            // An empty combination is shown as "空".
            SetText(string.IsNullOrEmpty(keyText) ? "空" : keyText);

            // After success the cleared dictionary makes later key-ups match nothing, so the
            // accepted combination stays displayed.
            if (isValideHotkey)
            {
                if (this.OnHotkeySuccess != null)
                {
                    this.OnHotkeySuccess(this);
                }
                hotKeyDict.Clear();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            base.OnPreviewKeyUp(e);
            int keycode = 0;
            string keyText = string.Empty;
            if (e.Key == Key.ImeProcessed)
            {
                keycode = KeyInterop.VirtualKeyFromKey(e.ImeProcessedKey);
            }
            else
            {
                keycode = KeyInterop.VirtualKeyFromKey(e.Key);
                keycode = keycode == 0 ? KeyInterop.VirtualKeyFromKey(e.SystemKey) : keycode;
            }
            keyText = CalabashTools.ClientIPC.IPCUtils.HotkeyTextFromKeyCode(keycode);

            // Keys that were never recorded, or were cleared by a success, leave the text as it
            // is.
            if (hotKeyDict.ContainsKey(keyText))
            {
                hotKeyDict.Remove(keyText);
                lastKeyDict.Remove(keyText);
                string forDisplayKeyText = CalabashTools.ClientIPC.IPCUtils.HotkeyTextFromKeyCodeList(hotKeyDict.Values.ToList<int>());
                SetText(string.IsNullOrEmpty(forDisplayKeyText) ? "空" : forDisplayKeyText);
            }
            // The next key-down will start a fresh sequence in lastKeyDict.
            isFirstKeyDown = true;
        }

        private void SetText(string text)
        {
            Text = text;
            Select(Text.Length, 0);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            base.OnPreviewTextInput(e);
            // Swallowing text input keeps Text under SetText's control alone.
            e.Handled = true;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Gray);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            // If every held key is in the system key set, the combination has no main key, so
            // focus is taken back to let it be finished.
            if (hotKeyDict.Count > 0)
            {
                if (hotKeyDict.Values.All(CalabashTools.ClientIPC.KeyCodeDefinitions.SYSTEM_KEY_SET.Contains))
                {
                    Focus();//热键为系统按键时，获取焦点
                }
            }
            Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        }

        public delegate void OnHotkeySuccessDelegate(HotkeyTextBox hotkeyTextBox);
        public delegate bool OnHotkeyUpdatedDelegate(HotkeyTextBox sender);
    }
}
