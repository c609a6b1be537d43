/*
 * Base for the numeric text boxes. It stores the current text in LastText before each text input
 * and on focus, so subclasses can revert a rejected edit to it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace DanmuPro.Controls.NumberTextBox
{
    public class NumberTextBox : TextBox
    {
        public delegate void ExceedLimitHandler(string text);

        internal string LastText { get; set; }
        private bool isFirstChanged = true;
        public NumberTextBox()
        {
            InputMethod.SetIsInputMethodEnabled(this, false);
        }

        #region 判断输入合法性，限制输入内容

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Preview input runs before the text changes, so LastText holds the text as it was
            // before the keystroke.
            LastText = Text;
            base.OnPreviewTextInput(e);
        }
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            LastText = Text;
            base.OnGotFocus(e);
        }

        #endregion
    }
}
