using System;

namespace DanmuPro.Controls.NumberTextBox
{
    /// <summary>
    /// Reverts to the text held before the last keystroke when the input is not a double or falls
    /// outside MinNumber to MaxNumber, except a non-negative value below MinNumber, which further
    /// digits may still bring into range.
    /// </summary>
    public class DoubleTextBox : NumberTextBox
    {
        /// <summary>
        /// 当输入值超出大小限制时触发
        /// </summary>
        public event ExceedLimitHandler OnExceedLimit;

        private double _number;

        /// <summary>
        /// 输入框中的数字
        /// </summary>
        public double Number => _number;

        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxNumber { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        public double MinNumber { get; set; }

        public DoubleTextBox()
        {
            MaxNumber = double.MaxValue;
            MinNumber = double.MinValue;
        }

        #region 判断输入合法性，限制输入内容

        protected override void OnTextChanged(System.Windows.Controls.TextChangedEventArgs e)
        {
            // Empty text and a lone "-" are allowed as steps toward a valid number; Number keeps
            // its previous value.
            if (string.IsNullOrEmpty(Text) || Text.Equals("-"))
            {
                base.OnTextChanged(e);
                return;
            }

            //数值型判断
            try
            {
                _number = double.Parse(Text);
                // A non-negative value below MinNumber is kept, as more digits can still raise it.
                if (Number > MaxNumber || (Number < MinNumber && Number < 0))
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
            Text = LastText;
            SelectionStart = Text.Length;
            // Clamps the kept value into range, e.g. with range 0 to 10 a stored 15 becomes 10.
            _number = Math.Max(Number, MinNumber);
            _number = Math.Min(Number, MaxNumber);
        }

        #endregion
    }
}
