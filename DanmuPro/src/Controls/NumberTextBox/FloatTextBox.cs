using System;

namespace DanmuPro.Controls.NumberTextBox
{
    /// <summary>
    /// Float version of DoubleTextBox: out-of-range or unparsable input is reverted to LastText,
    /// except a non-negative value below MinNumber, which further digits may still bring into range.
    /// </summary>
    public class FloatTextBox : NumberTextBox
    {
        /// <summary>
        /// 当输入值超出大小限制时触发
        /// </summary>
        public event ExceedLimitHandler OnExceedLimit;

        /// <summary>
        /// Keeps the last accepted value. It is left unchanged while the text is empty or a lone
        /// "-".
        /// </summary>
        private float _number;

        /// <summary>
        /// 输入框中的数字
        /// </summary>
        public float Number => _number;

        /// <summary>
        /// 最大值
        /// </summary>
        public float MaxNumber { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public float MinNumber { get; set; }

        public FloatTextBox()
        {
            MaxNumber = float.MaxValue;
            // float.MinValue is the most negative float, not the smallest positive one, so
            // negative input is allowed by default.
            MinNumber = float.MinValue;
        }

        #region 判断输入合法性，限制输入内容

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // An empty box or a lone "-" is let through so a negative number can be typed.
            if (string.IsNullOrEmpty(Text) || Text.Equals("-"))
            {
                base.OnTextChanged(e);
                return;
            }

            //数值型判断
            try
            {
                // Example: with range 5 to 100, "3" is kept on the way to "35", but "-3" and "300"
                // are reverted.
                _number = float.Parse(Text);
                // A non-negative value below MinNumber is kept, as more digits can still raise it.
                if (Number > MaxNumber || (Number < MinNumber && Number < 0))
                {
                    if (OnExceedLimit != null)
                    {
                        // The rejected text goes to listeners before it is replaced by LastText.
                        OnExceedLimit(Text);
                    }

                    ResetText();
                }
            }
            catch
            {
                ResetText();
            }

            // This also runs after a revert, so listeners see the restored text.
            base.OnTextChanged(e);
        }
        private void ResetText()
        {
            Text = LastText;
            SelectionStart = Text.Length;
            // Clamps Number into MinNumber to MaxNumber after a revert.
            _number = Math.Max(Number, MinNumber);
            _number = Math.Min(Number, MaxNumber);
        }
        #endregion
    }
}
