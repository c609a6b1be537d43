/*
 * A long integer text box that parses every text change. It reverts to LastText on unparsable
 * input, and on a value that further typing cannot bring back into range, raising OnExceedLimit
 * first in the second case.
 */
using System;

namespace DanmuPro.Controls.NumberTextBox
{
    public class LongTextBox : NumberTextBox
    {
        /// <summary>
        /// 当输入值超出大小限制时触发
        /// </summary>
        public event ExceedLimitHandler OnExceedLimit;

        private long _number;

        /// <summary>
        /// 输入框中的数字
        /// </summary>
        public long Number => _number;

        /// <summary>
        /// 最大值
        /// </summary>
        public long MaxNumber { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public long MinNumber { get; set; }

        public LongTextBox()
        {
            MaxNumber = long.MaxValue;
            MinNumber = long.MinValue;
        }

        #region 判断输入合法性，限制输入内容

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(Text) || Text.Equals("-"))
            {
                base.OnTextChanged(e);
                return;
            }

            //数值型判断
            try
            {
                _number = long.Parse(Text);
                // Only reject values that further typing cannot bring back into range.
                if ((Number > MaxNumber && Number >= 0) || (Number < MinNumber && Number < 0))
                {
                    if (OnExceedLimit != null)
                    {
                        OnExceedLimit(Text);
                    }

                    ResetText();
                }
            }
            catch
            {
                ResetText();
            }

            base.OnTextChanged(e);
        }

        private void ResetText()
        {
            // Assigning Text raises OnTextChanged again, which re-parses the restored text into
            // _number before the clamp below runs.
            Text = LastText;
            SelectionStart = Text.Length;
            _number = Math.Max(Number, MinNumber);
            _number = Math.Min(Number, MaxNumber);
        }
        #endregion
    }
}
