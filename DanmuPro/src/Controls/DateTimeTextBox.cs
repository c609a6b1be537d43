/*
 * A placeholder text box for a date and time. Key presses are filtered to digits, separators and
 * editing keys. Each time the inner box loses focus the base raises OnIllegalInput, and the
 * handler here parses the text into a DateTime and rewrites it in Format, or in DEFAULT_FORMAT
 * when Format is null or empty. Setting DateTime rewrites the text the same way. Unparsable text,
 * or a year-1 value such as default(DateTime), leaves the box empty.
 */
using System;
using System.Windows.Input;

namespace DanmuPro.Controls
{
    public class DateTimeTextBox : PlaceHolderTextBox
    {
        private const string DEFAULT_FORMAT = "yyyy-MM-dd HH:mm:ss";

        private DateTime _dateTime;

        public DateTimeTextBox()
        {
            // The base raises OnIllegalInput on every loss of focus, not only on bad input, so
            // this handler normalizes whatever was typed.
            OnIllegalInput += DateTimeTextBox_OnIllegalInput;
            IsInputMethodEnabled = false;
            OnKeyDown += DateTimeTextBox_OnKeyDown;
        }

        #region 判断输入合法性，限制输入内容

        private void DateTimeTextBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Allows digits, editing and navigation keys, minus, space, Oem1 and Shift; together with Shift,
            // Oem1 gives ':' on a common keyboard layout. Any other key is swallowed.
            if ((e.Key >= Key.D0 && e.Key <= Key.D9)
                || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
                || e.Key == Key.Delete
                || e.Key == Key.Back
                || e.Key == Key.Tab
                || e.Key == Key.Enter
                || e.Key == Key.Oem1
                || e.Key == Key.OemMinus
                || e.Key == Key.Subtract
                || e.Key == Key.Space
                || e.Key == Key.RightShift
                || e.Key == Key.LeftShift)
            {
                return;
            }
            e.Handled = true;
        }


        #endregion

        /// <summary>
        /// 格式化时间
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime
        {
            get => _dateTime;
            set
            {
                _dateTime = value;
                SetText();
            }
        }

        public void ResetText()
        {
            Text = string.Empty;
            _dateTime = default(DateTime);
        }

        private void SetText()
        {
            Text = string.IsNullOrEmpty(Format) ? _dateTime.ToString(DEFAULT_FORMAT) : _dateTime.ToString(Format);
            // Year 1 is the year of default(DateTime), which ResetText stores, so an unset or
            // reset value shows as empty text instead of the minimum date.
            Text = _dateTime.Year == 1 ? "" : Text;
        }

        private void DateTimeTextBox_OnIllegalInput(object sender, string input)
        {
            try
            {
                if (string.IsNullOrEmpty(Format))
                {
                    SetTimeAndText(DEFAULT_FORMAT, input);
                }
                else
                {
                    SetTimeAndText(Format, input);
                }
            }
            catch
            {
                // Any parse failure, including empty text, clears the text and stores
                // default(DateTime).
                ResetText();
            }
        }

        private void SetTimeAndText(string format, string input)
        {
            // Convert.ToDateTime parses with the current culture, so the accepted input forms
            // follow system settings.
            _dateTime = Convert.ToDateTime(input);
            Text = _dateTime.ToString(format);
        }


    }
}
