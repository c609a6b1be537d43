/*
 * An integer text box built on NumberTextBox. Each text change is parsed, and unparsable text is
 * reverted to LastText. While typing, a value outside MinNumber to MaxNumber is only reported
 * through OnExceedLimit. Out-of-range values are clamped to the nearest bound when focus is lost.
 */
using System;

namespace DanmuPro.Controls.NumberTextBox
{
    public class IntTextBox : NumberTextBox
    {
        /// <summary>
        /// 当输入值超出大小限制时触发
        /// </summary>
        public event ExceedLimitHandler OnExceedLimit;

        private int _number;

        /// <summary>
        /// 输入框中的数字
        /// </summary>
        public int Number => _number;

        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxNumber { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public int MinNumber { get; set; }

        public IntTextBox()
        {
            MaxNumber = int.MaxValue;
            MinNumber = int.MinValue;
        }

        #region 判断输入合法性，限制输入内容
        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // Empty text and a lone minus sign count as unfinished entries and leave Number
            // unchanged.
            if (string.IsNullOrEmpty(Text) || Text.Equals("-"))
            {
                base.OnTextChanged(e);
                return;
            }

            //数值型判断
            try
            {
                // int.Parse throws on text that is not an integer or overflows int, e.g.
                // "2147483648", which sends control to ResetText.
                _number = int.Parse(Text);
                // OnExceedLimit fires only when the parsed value is outside the allowed range.
                if ((Number > MaxNumber || Number < MinNumber) && OnExceedLimit != null)
                {
                    OnExceedLimit(Text);
                }
            }
            catch
            {
                ResetText();
            }
            base.OnTextChanged(e);
        }
        protected override void OnLostFocus(System.Windows.RoutedEventArgs e)
        {
            // Empty or "-" text is left unparsed, but base.OnLostFocus still runs.
            if (string.IsNullOrEmpty(Text) || Text.Equals("-"))
            {
                base.OnLostFocus(e);
                return;
            }

            //数值型判断
            try
            {
                _number = int.Parse(Text);
                if (Number > MaxNumber || Number < MinNumber)
                {
                    // Clamps to the nearest bound: with MinNumber 1 and MaxNumber 10, 15 becomes
                    // 10 and -3 becomes 1.
                    _number = Math.Min(Math.Max(Number, MinNumber), MaxNumber);
                    Text = _number.ToString();
                    SelectionStart = Text.Length;
                }
            }
            catch
            {
                ResetText();
            }
            base.OnLostFocus(e);
        }
        /// <summary>
        /// Restores the text saved by NumberTextBox before the last keystroke or on focus, moves
        /// the caret to its end and clamps Number into range.
        /// </summary>
        private void ResetText()
        {
            Text = LastText;
            SelectionStart = Text.Length;
            _number = Math.Max(Number, MinNumber);
            _number = Math.Min(Number, MaxNumber);
        }
        #endregion
    }
}
