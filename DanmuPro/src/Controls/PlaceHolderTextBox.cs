/*
 * A Grid that stacks a TextBlock showing placeholder text under a transparent TextBox and hides
 * the placeholder whenever the box has text. It forwards the inner box's KeyDown and text changes
 * as its own events, and it raises OnIllegalInput with the current text each time the inner box
 * loses focus. Foreground, SelectionBrush, MaxLines, PlaceHolder and PlaceHolderForeground are
 * kept in fields and copied onto the inner controls only in the Loaded handlers. Text,
 * BorderBrush, IsReadOnly, BorderThickness, Cursor and IsInputMethodEnabled read and write the
 * inner TextBox directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DanmuPro.Controls
{
    public class PlaceHolderTextBox : Grid
    {

        #region 事件

        public delegate void TextChanged(object sender, string text);
        public event TextChanged OnTextChanged;

        public delegate void IllegalInput(object sender, string input);
        /// <summary>
        /// Raised on every focus loss of the inner box with its current text, so subscribers can
        /// rewrite Text in response.
        /// </summary>
        public event IllegalInput OnIllegalInput;

        public delegate void KeyDown(object sender, KeyEventArgs e);
        public event KeyDown OnKeyDown;

        #endregion

        /// <summary>
        /// 占位文本
        /// </summary>
        private readonly TextBlock _placeholderTextBlock = new TextBlock();

        /// <summary>
        /// 输入框
        /// </summary>
        private TextBox textBox = new TextBox();
        internal string Text
        {
            get
            {
                return textBox.Text;
            }
            set
            {
                textBox.Text = value;
            }
        }

        /// <summary>
        /// 占位符
        /// </summary>
        internal string PlaceHolder { get; set; }

        /// <summary>
        /// Like SelectionBrush, PlaceHolderForeground and MaxLines, this value reaches the inner
        /// controls only in a Loaded handler, so a change made later shows only after the next
        /// Loaded.
        /// </summary>
        private Brush _foreground = Brushes.Black;
        /// <summary>
        /// 前景色
        /// </summary>
        internal Brush Foreground
        {
            get
            {
                return _foreground;
            }
            set
            {
                _foreground = value;
            }
        }
        /// <summary>
        /// 边框色
        /// </summary>
        private Brush _borderBrush = Brushes.Transparent;
        internal Brush BorderBrush
        {
            get
            {
                return textBox.BorderBrush;
            }
            set
            {
                textBox.BorderBrush = value;
            }
        }

        private Brush _selectionBrush = Brushes.Transparent;
        /// <summary>
        /// 文本选中色
        /// </summary>
        internal Brush SelectionBrush
        {
            get
            {
                return _selectionBrush;
            }
            set
            {
                _selectionBrush = value;
            }
        }

        private Brush _placeHolderForeground = Brushes.LightGray;
        /// <summary>
        /// 占位文本前景色
        /// </summary>
        internal Brush PlaceHolderForeground
        {
            get
            {
                return _placeHolderForeground;
            }
            set
            {
                _placeHolderForeground = value;
            }
        }
        private int _maxLines = 1;
        /// <summary>
        /// 最大行数
        /// </summary>
        internal int MaxLines
        {
            get
            {
                return _maxLines;
            }
            set
            {
                _maxLines = value;
            }
        }

        private bool _isReadOnly = true;
        /// <summary>
        /// 是否只读
        /// </summary>
        internal bool IsReadOnly
        {
            get
            {
                return textBox.IsReadOnly;
            }
            set
            {
                textBox.IsReadOnly = value;
            }
        }

        internal Thickness BorderThickness
        {
            get
            {
                return textBox.BorderThickness;
            }
            set
            {
                textBox.BorderThickness = value;
            }
        }

        internal Cursor Cursor
        {
            get { return textBox.Cursor; }
            set { textBox.Cursor = value; }
        }

        internal bool IsInputMethodEnabled
        {
            set
            {
                // Set through the attached InputMethod property on the inner box, since that is
                // where text is typed.
                InputMethod.SetIsInputMethodEnabled(textBox, value);
            }
            get
            {
                return textBox.IsInputMethodEnabled;
            }
        }


        public PlaceHolderTextBox()
        {
            InitPlaceHolderGrid();
            InitPlaceHolderEvent();
            InitTextBoxEvent();
        }

        private void InitPlaceHolderGrid()
        {
            _placeholderTextBlock.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            _placeholderTextBlock.VerticalAlignment = VerticalAlignment.Center;
            textBox.Background = Brushes.Transparent;
            // ColorUtils.Convert turns the hex string into a Color for the default border; a later
            // BorderBrush assignment replaces it.
            var placeholderBorderColor = CalabashTools.ColorUtils.Convert("#FFC6C9CA");
            textBox.BorderBrush = new SolidColorBrush(placeholderBorderColor);
            // Added first, the TextBlock lies under the transparent TextBox, so the placeholder
            // shows through while the box still takes clicks.
            this.Children.Add(_placeholderTextBlock);
            this.Children.Add(textBox);
        }

        private void InitTextBoxEvent()
        {
            textBox.TextChanged += TextBox_TextChanged;
            textBox.LostFocus += TextBox_LostFocus;
            textBox.Loaded += TextBox_Loaded;
            textBox.KeyDown += TextBox_KeyDown;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (OnKeyDown != null)
            {
                // sender is the inner TextBox, so a handler can set e.Handled on that box's own
                // key event.
                OnKeyDown(sender, e);
            }
        }

        private void InitPlaceHolderEvent()
        {
            this.Loaded += PlaceHolderTextBox_Loaded;
        }
        /// <summary>
        /// Reads PlaceHolder and PlaceHolderForeground at load time, so values set after
        /// construction are applied.
        /// </summary>
        private void PlaceHolderTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            _placeholderTextBlock.Text = PlaceHolder;
            _placeholderTextBlock.Foreground = PlaceHolderForeground;
        }
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (OnIllegalInput != null)
            {
                // sender here is the inner TextBox, not this Grid.
                OnIllegalInput(sender, Text);
            }
            textBox.Text = Text;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Text = textBox.Text;
            if (OnTextChanged != null)
            {
                // Passes this Grid as sender, unlike OnKeyDown and OnIllegalInput, which pass the
                // inner TextBox.
                OnTextChanged(this, Text);
            }
            // Placeholder text shows only while the box is empty: typing one character clears it,
            // and deleting that character restores PlaceHolder.
            _placeholderTextBlock.Text = string.IsNullOrEmpty(Text) ? PlaceHolder : "";
        }

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            textBox.Text = Text;
            textBox.Foreground = Foreground;
            textBox.BorderBrush = BorderBrush;
            textBox.SelectionBrush = SelectionBrush;
            textBox.MaxLines = MaxLines;
            _placeholderTextBlock.Text = string.IsNullOrEmpty(Text) ? PlaceHolder : "";
        }
    }
}
