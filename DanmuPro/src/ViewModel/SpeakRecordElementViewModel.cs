/*
 * Builds one fixed-height, read-only row of a speech-record list as a WPF Border with four text
 * columns in a WrapPanel: order number, content, status and speak time. The constructor creates
 * all the columns before attaching the hover handlers, which only toggle a light grey background.
 * RefreshModel fills the content, status and time columns from a SpeakSettingModel.RecordElement
 * and keeps a reference to it in recordElement.
 */
using CalabashTools;
using DanmuPro.Model;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DanmuPro.ViewModel {
    class SpeakRecordElementViewModel : Border {

        WrapPanel _wrapPanel;
        Grid _orderNumGrid;
        Grid _contentGrid;
        Grid _statusGrid;
        Grid _speakTimeGrid;

        internal TextBlock OrderNumTextBlock;
        internal TextBlock ContentTextBlock;
        internal TextBlock StatusTextBlock;
        internal TextBlock SpeakTimeTextBlock;

        public SpeakRecordElementViewModel() {
            InitBorder();
        }

        /// <summary>
        /// The children are created before Child is assigned, so _wrapPanel is non-null at that
        /// point.
        /// </summary>
        private void InitBorder() {
            InitBorderChild();

            this.Child = _wrapPanel;
            this.BorderThickness = new Thickness(0);
            this.BorderBrush = (Brush)Brushes.Black;
            this.Height = 28;
            this.Cursor = Cursors.Arrow;

            this.MouseEnter += SpeakRecordElementViewModel_MouseEnter;
            this.MouseLeave += SpeakRecordElementViewModel_MouseLeave;
        }

        /// <summary>
        /// This row has no edit mode, so hovering always toggles the background and never touches
        /// the cursor.
        /// </summary>
        private void SpeakRecordElementViewModel_MouseLeave(object sender, MouseEventArgs e) {
            this.Background = (Brush)Brushes.Transparent;
        }

        private void SpeakRecordElementViewModel_MouseEnter(object sender, MouseEventArgs e) {
            var color = ColorUtils.Convert("#FFF1F1F1");
            this.Background = new SolidColorBrush(color);
        }

        /// <summary>
        /// The grids are 50, 410, 50 and 140 wide, each with a right margin of 10, giving 60 + 420
        /// + 60 + 150 = 690 units plus a left margin of 5.
        /// </summary>
        private void InitBorderChild() {
            _wrapPanel = new WrapPanel();
            _wrapPanel.Margin = new Thickness(5, 6, 0, 0);

            _orderNumGrid = GetTextBlockGird();
            _contentGrid = GetTextBlockGird();
            _statusGrid = GetTextBlockGird();
            _speakTimeGrid = GetTextBlockGird();
            _orderNumGrid.Width = 50;
            _contentGrid.Width = 410;
            _statusGrid.Width = 50;
            _speakTimeGrid.Width = 140;

            OrderNumTextBlock = GetTextBlock();
            ContentTextBlock = GetTextBlock();
            StatusTextBlock = GetTextBlock();
            SpeakTimeTextBlock = GetTextBlock();

            _orderNumGrid.Children.Add(OrderNumTextBlock);
            _contentGrid.Children.Add(ContentTextBlock);
            _statusGrid.Children.Add(StatusTextBlock);
            _speakTimeGrid.Children.Add(SpeakTimeTextBlock);

            _wrapPanel.Children.Add(_orderNumGrid);
            _wrapPanel.Children.Add(_contentGrid);
            _wrapPanel.Children.Add(_statusGrid);
            _wrapPanel.Children.Add(_speakTimeGrid);
        }

        private Grid GetTextBlockGird() {
            var grid = new Grid() {
                Width = 50,
                Margin = new Thickness(0, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            return grid;
        }

        /// <summary>
        /// Text is set to NoWrap, so content wider than its column is cut off instead of adding
        /// lines to the 28-high row.
        /// </summary>
        private TextBlock GetTextBlock() {
            var textBlock = new TextBlock() {
                FontSize = 12
            };
            var color = ColorUtils.Convert("#FF606264");
            textBlock.Foreground = new SolidColorBrush(color);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Top;
            textBlock.TextWrapping = TextWrapping.NoWrap;
            textBlock.Background = (Brush)Brushes.Transparent;

            return textBlock;
        }


        internal SpeakSettingModel.RecordElement recordElement;

        /// <summary>
        /// Updates only the content, status and time columns; OrderNumTextBlock is left as it is.
        /// </summary>
        internal void RefreshModel(SpeakSettingModel.RecordElement recordElement) {
            this.recordElement = recordElement;
            ContentTextBlock.Text = recordElement.SpeakRecordContent;
            StatusTextBlock.Text = recordElement.SpeakRecordStatus;
            // SpeakRecordTime is cast to int before DateTimeBLL.Format2DateFull formats it, and
            // ToString turns the result into the displayed text.
            SpeakTimeTextBlock.Text = DateTimeBLL.Format2DateFull((int)recordElement.SpeakRecordTime).ToString();
            // The tooltip shows the full content that the NoWrap text block may cut off.
            ContentTextBlock.ToolTip = ContentTextBlock.Text;
        }
    }
}
