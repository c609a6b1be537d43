/*
 * Builds, entirely in code, one fixed-height row of a speech list as a WPF Border. The row holds
 * an order-number column, a content column, a settings panel and a panel of three buttons, all
 * placed in one WrapPanel. The constructor creates every child control through small factory
 * helpers before any handler is attached, so the handlers and RefreshModel can rely on the fields
 * being set. RefreshModel copies one SpeakSettingModel.ContentElement into the read-only boxes and
 * picks which settings controls show from its SpeakType. The isEditor flag, also reachable through
 * IsEditor, is read by the hover handlers to choose the background and cursors.
 */
using CalabashTools;
using DanmuPro.Controls;
using DanmuPro.Controls.NumberTextBox;
using DanmuPro.Model;
using DanmuPro.UserControls;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DanmuPro.ViewModel {
    /// <summary>
    /// Each instance owns its child controls; the internal fields expose the boxes, buttons and
    /// labels to other code in the same assembly.
    /// </summary>
    class SpeakContentElementViewModel : Border {

        WrapPanel _wrapPanel;
        internal TextBox SpeakOrderNumTextBox;
        internal TextBox SpeakContentTextBox;
        internal HotkeyTextBox SpeakKeyboardTextBox;
        internal DateTimeTextBox SpeakTimeTextBox;
        internal IntTextBox SpeakSecondTextBox;

        private Grid _speakContentGrid;
        private Grid _speakOrderNumGrid;
        internal Button UseButton;
        internal Button EditorButton;
        internal Button CancelButton;

        private WrapPanel _speakSettingWrapPanel;
        private WrapPanel _speakOperationWrapPanel;

        internal TextBlock CdTextBlock;
        internal TextBlock SecondTextBlock;

        public SpeakContentElementViewModel() {
            InitBorder();
        }

        /// <summary>
        /// The children are built first so that _wrapPanel is already non-null when it becomes
        /// Child. The height of 28 leaves room for the 20-high buttons under the 3.8 top margin of
        /// the panel.
        /// </summary>
        private void InitBorder() {
            InitBorderChild();

            this.Child = _wrapPanel;
            this.BorderThickness = new Thickness(0);
            this.BorderBrush = (Brush)Brushes.Black;
            this.Height = 28;
            this.Cursor = Cursors.Arrow;

            this.MouseEnter += SpeakContentElementViewModel_MouseEnter;
            this.MouseLeave += SpeakContentElementViewModel_MouseLeave;
        }

        /// <summary>
        /// Resets the background only outside edit mode; while isEditor is true, the row keeps
        /// whatever background it has when the mouse leaves.
        /// </summary>
        private void SpeakContentElementViewModel_MouseLeave(object sender, MouseEventArgs e) {
            if (!isEditor) {
                this.Background = (Brush)Brushes.Transparent;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Outside edit mode this adds a light grey hover background and keeps arrow cursors on all
        /// five read-only boxes, so they do not invite typing. In edit mode it switches those boxes
        /// to I-beam cursors and leaves the background unchanged.
        /// </summary>
        private void SpeakContentElementViewModel_MouseEnter(object sender, MouseEventArgs e) {
            if (!isEditor) {
                var color = ColorUtils.Convert("#FFF1F1F1");
                this.Background = new SolidColorBrush(color);
                this.Cursor = Cursors.Arrow;
                SpeakOrderNumTextBox.Cursor = Cursors.Arrow;
                SpeakContentTextBox.Cursor = Cursors.Arrow;
                SpeakKeyboardTextBox.Cursor = Cursors.Arrow;
                SpeakTimeTextBox.Cursor = Cursors.Arrow;
                SpeakSecondTextBox.Cursor = Cursors.Arrow;
            } else {
                SpeakOrderNumTextBox.Cursor = Cursors.IBeam;
                SpeakContentTextBox.Cursor = Cursors.IBeam;
                SpeakKeyboardTextBox.Cursor = Cursors.IBeam;
                SpeakTimeTextBox.Cursor = Cursors.IBeam;
                SpeakSecondTextBox.Cursor = Cursors.IBeam;
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// The column widths add up to 60 + 310 + 180 + 150 = 700 units, plus a left margin of 5.
        /// If the parent is narrower than that, the WrapPanel moves the trailing panels onto a new
        /// line below the 28-unit row height.
        /// </summary>
        private void InitBorderChild() {
            _wrapPanel = new WrapPanel();
            _wrapPanel.Margin = new Thickness(5, 3.8, 0, 0);

            SpeakOrderNumTextBox = GetTextBox();
            SpeakContentTextBox = GetTextBox();
            // The 290-wide box sits inside the 300-wide grid. MaxLength limits only what the user
            // types, not text assigned through RefreshModel.
            SpeakContentTextBox.Width = 290;
            SpeakContentTextBox.MaxLength = 20;
            SpeakKeyboardTextBox = GetHotkeyTextBox();
            SpeakTimeTextBox = GetDateTimeTextBox();
            SpeakTimeTextBox.Width = 50;
            SpeakSecondTextBox = GetIntTextBox();
            SpeakSecondTextBox.Width = 40;
            SpeakSecondTextBox.MinNumber = 0;
            // 24 * 3600 = 86400, the number of seconds in a day, set as the upper bound with 0 as
            // the lower.
            SpeakSecondTextBox.MaxNumber = 24 * 3600;

            // GetTextBoxGird returns a grid 50 wide with a right margin of 10; the content grid
            // widens it to 300.
            _speakContentGrid = GetTextBoxGird();
            _speakContentGrid.Width = 300;
            _speakOrderNumGrid = GetTextBoxGird();
            _speakOrderNumGrid.Width = 50;

            EditorButton = GetButton();
            EditorButton.Content = Encrypt.TEXT("编辑");
            UseButton = GetButton();
            // This starting label is the same one RefreshModel sets for an element whose
            // SpeakStatus is true.
            UseButton.Content = Encrypt.TEXT("停用");
            CancelButton = GetButton();
            CancelButton.Content = Encrypt.TEXT("删除");

            _speakSettingWrapPanel = GetWrapPanel();
            _speakSettingWrapPanel.Margin = new Thickness(0, 0, 10, 0);
            // At 170 wide, the panel fits either the 153-wide hotkey box on its own or the 50-wide
            // time box, label, 40-wide seconds box and label.
            _speakSettingWrapPanel.Width = 170;

            _speakOperationWrapPanel = GetWrapPanel();
            _speakOperationWrapPanel.Width = 150;


            _speakOrderNumGrid.Children.Add(SpeakOrderNumTextBox);
            _speakContentGrid.Children.Add(SpeakContentTextBox);

            CdTextBlock = new TextBlock();
            CdTextBlock.Text = "间隔";
            // The labels use the same grey as the text boxes and buttons.
            var CdTextBlockColor = ColorUtils.Convert("#FF606264");
            CdTextBlock.Foreground = new SolidColorBrush(CdTextBlockColor);
            CdTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            CdTextBlock.VerticalAlignment = VerticalAlignment.Center;

            SecondTextBlock = new TextBlock();
            SecondTextBlock.Text = "秒";
            SecondTextBlock.Foreground = new SolidColorBrush(CdTextBlockColor);
            SecondTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            SecondTextBlock.VerticalAlignment = VerticalAlignment.Center;

            // All five controls are always added. RefreshModel collapses either the hotkey box or
            // the time group, so only one of them takes space.
            _speakSettingWrapPanel.Children.Add(SpeakKeyboardTextBox);
            _speakSettingWrapPanel.Children.Add(SpeakTimeTextBox);
            _speakSettingWrapPanel.Children.Add(CdTextBlock);
            _speakSettingWrapPanel.Children.Add(SpeakSecondTextBox);
            _speakSettingWrapPanel.Children.Add(SecondTextBlock);

            _speakOperationWrapPanel.Children.Add(UseButton);
            _speakOperationWrapPanel.Children.Add(EditorButton);
            _speakOperationWrapPanel.Children.Add(CancelButton);

            // The order of these calls sets the left-to-right column order of the row.
            _wrapPanel.Children.Add(_speakOrderNumGrid);
            _wrapPanel.Children.Add(_speakContentGrid);
            _wrapPanel.Children.Add(_speakSettingWrapPanel);
            _wrapPanel.Children.Add(_speakOperationWrapPanel);
        }

        private Grid GetTextBoxGird() {
            var grid = new Grid() {
                Width = 50,
                Margin = new Thickness(0, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            return grid;
        }

        private WrapPanel GetWrapPanel() {
            var wrapPanel = new WrapPanel() {
                VerticalAlignment = VerticalAlignment.Center
            };
            return wrapPanel;
        }

        /// <summary>
        /// A borderless, transparent, read-only, single-line box that reads like plain text. The
        /// 5-unit right padding keeps its text off the next column.
        /// </summary>
        private TextBox GetTextBox() {
            var textBox = new TextBox() {
                IsReadOnly = true,
                BorderThickness = new Thickness(0),
                TextWrapping = TextWrapping.NoWrap,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 12
            };
            var color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            textBox.MaxLines = 1;
            textBox.Background = (Brush)Brushes.Transparent;
            textBox.Padding = new Thickness(0, 0, 5, 0);

            return textBox;
        }

        /// <summary>
        /// Same look as GetTextBox, but the box is given the 24-hour "HH:mm" pattern, so for
        /// example 9:05 PM shows as 21:05.
        /// </summary>
        private DateTimeTextBox GetDateTimeTextBox() {
            var textBox = new DateTimeTextBox() {
                IsReadOnly = true,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            var color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            textBox.MaxLines = 1;
            textBox.Background = (Brush)Brushes.Transparent;
            textBox.BorderThickness = new Thickness(0);
            textBox.Format = Encrypt.TEXT("HH:mm");

            return textBox;
        }

        private IntTextBox GetIntTextBox() {
            var textBox = new IntTextBox() {
                IsReadOnly = true,
                BorderThickness = new Thickness(0),
                TextWrapping = TextWrapping.NoWrap,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 12
            };
            var color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            textBox.MaxLines = 1;
            textBox.Background = (Brush)Brushes.Transparent;

            return textBox;
        }

        /// <summary>
        /// The fixed width of 153 matches the space left in the 170-wide settings panel.
        /// </summary>
        private HotkeyTextBox GetHotkeyTextBox() {
            var textBox = new HotkeyTextBox() {
                IsReadOnly = true,
                BorderThickness = new Thickness(0),
                TextWrapping = TextWrapping.NoWrap,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 12
            };
            var color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            textBox.MaxLines = 1;
            textBox.Width = 153;
            textBox.Background = (Brush)Brushes.Transparent;

            return textBox;
        }

        private Button GetButton() {
            var button = new Button();
            // The button is not yet in any visual tree, so FindResource falls back to the
            // application resources; it throws if the key is not found. If the resource is not a
            // Style, the `as` cast yields null.
            button.Style = button.FindResource("ButtonStyle_white") as Style;
            button.HorizontalAlignment = HorizontalAlignment.Left;
            button.Height = 20;
            button.Width = 45;
            button.VerticalAlignment = VerticalAlignment.Center;
            button.Margin = new Thickness(0, 0, 5, 0);
            Color textColor = new Color();
            textColor = ColorUtils.Convert("#FF606264");
            button.Foreground = new SolidColorBrush(textColor);

            return button;
        }

        /// <summary>
        /// Reads and writes the same field as isEditor. Changing it does not repaint the row; the
        /// new value takes effect on the next MouseEnter or MouseLeave.
        /// </summary>
        public bool IsEditor {
            get { return isEditor; }
            set { isEditor = value; }
        }

        /// <summary>
        /// Holds the element last passed to RefreshModel and stays null until the first call.
        /// </summary>
        internal SpeakSettingModel.ContentElement contentElement;

        internal string speakType;

        internal bool isEditor;

        /// <summary>
        /// Replaces the stored element and rewrites the displayed fields from it. The tooltip
        /// repeats the content, since the single-line box can cut long text off at 290 units.
        /// </summary>
        internal void RefreshModel(SpeakSettingModel.ContentElement contentElement) {
            this.contentElement = contentElement;
            SpeakContentTextBox.Text = contentElement.SpeakContent;
            SpeakKeyboardTextBox.Text = contentElement.SpeakKeyboard;
            SpeakTimeTextBox.Text = contentElement.SpeakTime;
            SpeakSecondTextBox.Text = contentElement.SpeakSecond.ToString();
            speakType = contentElement.SpeakType;
            SpeakContentTextBox.ToolTip = contentElement.SpeakContent;
            // Convert.ToString on the enum value yields the member name "time", and string.Equals
            // compares it ordinally with case. A "time" element shows the time box, the interval
            // label, the seconds box and the seconds label; any other value shows only the hotkey
            // box.
            if (contentElement.SpeakType.Equals(Convert.ToString(Model.Enum.SpeakType.time))) {
                SpeakKeyboardTextBox.Visibility = Visibility.Collapsed;
                SpeakTimeTextBox.Visibility = Visibility.Visible;
                SpeakSecondTextBox.Visibility = Visibility.Visible;
                CdTextBlock.Visibility = Visibility.Visible;
                SecondTextBlock.Visibility = Visibility.Visible;
            } else {
                SpeakKeyboardTextBox.Visibility = Visibility.Visible;
                SpeakTimeTextBox.Visibility = Visibility.Collapsed;
                SpeakSecondTextBox.Visibility = Visibility.Collapsed;
                CdTextBlock.Visibility = Visibility.Collapsed;
                SecondTextBlock.Visibility = Visibility.Collapsed;
            }
            // A true SpeakStatus restores the label set at construction, and false switches to the
            // other label.
            if (contentElement.SpeakStatus) {
                UseButton.Content = Encrypt.TEXT("停用");
            } else {
                UseButton.Content = Encrypt.TEXT("启用");
            }
        }
    }
}
