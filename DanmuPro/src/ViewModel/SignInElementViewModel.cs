/*
 * Builds one row of a sign-in score table as a Border: a WrapPanel of fixed-width grids for rank,
 * nickname, balance, continue days, gift integral and date, followed by an edit button and a
 * delete button. Rank and the three score columns use IntTextBox and the others use TextBox; the
 * constructor creates all of them read-only before any handler can run. RefreshModel copies a
 * ScoreElement into the boxes and keeps it in element. The isEditor flag turns off hover
 * highlighting and gives every column a text cursor on hover. Neither button gets a Click handler
 * in this class.
 */
using CalabashTools;
using DanmuPro.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static DanmuPro.Model.SignInSettingModel.ScoreSetting;

namespace DanmuPro.ViewModel
{
    public class SignInElementViewModel : System.Windows.Controls.Border
    {
        /// <summary>
        /// Entry last passed to RefreshModel; null until the first refresh.
        /// </summary>
        internal ScoreElement element;

        /// <summary>
        /// A public field with no property around it; both mouse handlers read it, and nothing in
        /// this class sets it.
        /// </summary>
        public bool isEditor = false;

        WrapPanel _wrapPanel = null;
        WrapPanel _wrapPanelOperation = null;
        Grid _rankGrid = null;
        Grid _nickNameGrid = null;
        Grid _balanceGrid = null;
        Grid _continueDaysGrid = null;
        Grid _giftIntegralGrid = null;
        Grid _dateGrid = null;

        /// <summary>
        /// Rank, balance, continue days and gift integral share the settings from GetIntTextBox,
        /// and their widths are set per column afterwards.
        /// </summary>
        public Controls.NumberTextBox.IntTextBox RankTextBox = null;
        public System.Windows.Controls.TextBox NickNameTextBox = null;
        public Controls.NumberTextBox.IntTextBox BalanceTextBox = null;
        public Controls.NumberTextBox.IntTextBox ContinueDaysTextBox = null;
        public Controls.NumberTextBox.IntTextBox GiftIntegralTextBox = null;
        public System.Windows.Controls.TextBox DateTextBox = null;
        public Button EditorButton = null;
        public Button DeleteButton = null;

        public SignInElementViewModel()
        {
            InitBorder();
        }

        /// <summary>
        /// 初始化布局
        /// </summary>
        private void InitBorder()
        {
            InitBorderChild();

            this.Child = _wrapPanel;

            this.BorderThickness = new System.Windows.Thickness(0);
            this.BorderBrush = System.Windows.Media.Brushes.Black;
            this.Height = 28;

            // Only enter and leave handlers are attached, so this row raises no double-click
            // callback.
            this.Cursor = System.Windows.Input.Cursors.Arrow;

            this.MouseEnter += new System.Windows.Input.MouseEventHandler(SignInElementViewModel_MouseEnter);

            this.MouseLeave += new System.Windows.Input.MouseEventHandler(SignInElementViewModel_MouseLeave);
        }

        private void SignInElementViewModel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // In editor mode, leaving does nothing, so the highlight and cursors set by an earlier
            // hover stay.
            if (!isEditor)
            {
                this.Background = System.Windows.Media.Brushes.Transparent;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void SignInElementViewModel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!isEditor)
            {
                System.Windows.Media.Color color = ColorUtils.Convert("#FFF1F1F1");
                this.Background = new SolidColorBrush(color);
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                // Each box's own Cursor is reset, because a box keeps the IBeam from an
                // editor-mode hover until it is set again.
                this.RankTextBox.Cursor = System.Windows.Input.Cursors.Arrow;
                this.NickNameTextBox.Cursor = System.Windows.Input.Cursors.Arrow;
                this.BalanceTextBox.Cursor = System.Windows.Input.Cursors.Arrow;
                this.ContinueDaysTextBox.Cursor = System.Windows.Input.Cursors.Arrow;
                this.GiftIntegralTextBox.Cursor = System.Windows.Input.Cursors.Arrow;
                this.DateTextBox.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            else
            {
                // In editor mode all six boxes get the text cursor, the date box included, while
                // the row itself stays on Arrow and its background is left as it is.
                this.RankTextBox.Cursor = System.Windows.Input.Cursors.IBeam;
                this.NickNameTextBox.Cursor = System.Windows.Input.Cursors.IBeam;
                this.BalanceTextBox.Cursor = System.Windows.Input.Cursors.IBeam;
                this.ContinueDaysTextBox.Cursor = System.Windows.Input.Cursors.IBeam;
                this.GiftIntegralTextBox.Cursor = System.Windows.Input.Cursors.IBeam;
                this.DateTextBox.Cursor = System.Windows.Input.Cursors.IBeam;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void InitBorderChild()
        {
            // Each column grid is created, sized and filled in turn; all of them are added to
            // _wrapPanel at the end, in declaration order.
            _wrapPanel = new WrapPanel();
            _wrapPanel.Margin = new System.Windows.Thickness(5, 3.8, 0, 0);

            // The rank grid keeps GetGird's default width of 50, and its box sizes to its text.
            this._rankGrid = GetGird();
            this.RankTextBox = GetIntTextBox();
            this._rankGrid.Children.Add(RankTextBox);
            this._nickNameGrid = GetGird();
            // With GetGird's right margin of 10, the row spans 5 left margin + 50 + 130 + 70 + 70
            // + 70 + 120 + 6 × 10 + 120 for the buttons = 695 units.
            this._nickNameGrid.Width = 130;
            this.NickNameTextBox = GetTextBox();
            this.NickNameTextBox.Width = 100;
            this._nickNameGrid.Children.Add(NickNameTextBox);
            this._balanceGrid = GetGird();
            this._balanceGrid.Width = 70;
            this.BalanceTextBox = GetIntTextBox();
            // Each integer box is narrower than its 70-wide grid: 58 for balance, 42 for continue
            // days and 50 for gift integral.
            this.BalanceTextBox.Width = 58;
            this._balanceGrid.Children.Add(BalanceTextBox);
            this._continueDaysGrid = GetGird();
            this._continueDaysGrid.Width = 70;
            this.ContinueDaysTextBox = GetIntTextBox();
            this.ContinueDaysTextBox.Width = 42;
            this._continueDaysGrid.Children.Add(ContinueDaysTextBox);
            this._giftIntegralGrid = GetGird();
            this._giftIntegralGrid.Width = 70;
            this.GiftIntegralTextBox = GetIntTextBox();
            this.GiftIntegralTextBox.Width = 50;
            this._giftIntegralGrid.Children.Add(GiftIntegralTextBox);
            this._dateGrid = GetGird();
            this._dateGrid.Width = 120;
            this.DateTextBox = GetTextBox();
            this._dateGrid.Children.Add(DateTextBox);

            _wrapPanelOperation = new WrapPanel();
            _wrapPanelOperation.Width = 120;
            _wrapPanelOperation.VerticalAlignment = VerticalAlignment.Center;

            this.EditorButton = GetButton();
            // The labels come from Encrypt.TEXT with the same strings used by the blacklist row.
            this.EditorButton.Content = Encrypt.TEXT("编辑");
            this.DeleteButton = GetButton();
            this.DeleteButton.Content = Encrypt.TEXT("删除");

            _wrapPanelOperation.Children.Add(EditorButton);
            _wrapPanelOperation.Children.Add(DeleteButton);

            this._wrapPanel.Children.Add(this._rankGrid);
            this._wrapPanel.Children.Add(this._nickNameGrid);
            this._wrapPanel.Children.Add(this._balanceGrid);
            this._wrapPanel.Children.Add(this._continueDaysGrid);
            this._wrapPanel.Children.Add(this._giftIntegralGrid);
            this._wrapPanel.Children.Add(this._dateGrid);
            this._wrapPanel.Children.Add(this._wrapPanelOperation);
        }

        /// <summary>
        /// Default width 50 and right margin 10, which is the gap between columns; callers widen
        /// every grid except the rank grid.
        /// </summary>
        private Grid GetGird()
        {
            Grid gird = new Grid()
            {
                Width = 50,
                Margin = new Thickness(0, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            return gird;
        }

        private System.Windows.Controls.TextBox GetTextBox()
        {
            System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox()
            {
                IsReadOnly = true,
                BorderThickness = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 12
            };
            Color color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            textBox.MaxLines = 1;
            textBox.Background = Brushes.Transparent;
            return textBox;
        }

        /// <summary>
        /// Same settings as GetTextBox, but it builds an IntTextBox; both keep IsReadOnly true,
        /// MaxLines 1 and a transparent background.
        /// </summary>
        private Controls.NumberTextBox.IntTextBox GetIntTextBox()
        {
            Controls.NumberTextBox.IntTextBox textBox = new Controls.NumberTextBox.IntTextBox()
            {
                IsReadOnly = true,
                BorderThickness = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 12
            };
            Color color = ColorUtils.Convert("#FF606264");
            textBox.Foreground = new SolidColorBrush(color);
            textBox.MaxLines = 1;
            textBox.Background = Brushes.Transparent;
            return textBox;
        }

        /// <summary>
        /// 获取编辑、删除按钮
        /// </summary>
        /// <returns></returns>
        private Button GetButton()
        {
            Button button = new Button();
            // FindResource runs before the button joins a tree, so "ButtonStyle_white" must
            // resolve from application or theme resources, and FindResource throws if it does not.
            button.Style = button.FindResource("ButtonStyle_white") as Style;
            button.HorizontalAlignment = HorizontalAlignment.Left;
            button.Height = 20;
            // Two 50-wide buttons, each with a 5-unit right margin, take 110 of the 120-wide
            // operation panel, so both stay on one line.
            button.Width = 50;
            button.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            button.Margin = new Thickness(0, 0, 5, 0);
            Color color = new Color();
            color = ColorUtils.Convert("#FF606264");
            button.Foreground = new SolidColorBrush(color);
            return button;
        }

        internal void RefreshModel(ScoreElement element)
        {
            this.element = element;
            this.NickNameTextBox.Text = element.NickName;
            // If TotalScore is floating-point, Convert.ToInt32 rounds to the nearest integer with
            // ties to even instead of truncating, so 2.5 shows as 2 and 3.5 as 4.
            this.BalanceTextBox.Text = Convert.ToInt32(element.TotalScore).ToString();
            this.ContinueDaysTextBox.Text = Convert.ToString(element.SeriesSigninDays);
            this.GiftIntegralTextBox.Text = Convert.ToString(element.GiftScore);
            // SigninDate is cast to int before it goes to DateTimeBLL.Format2Date; RankTextBox is
            // not filled here.
            this.DateTextBox.Text = DateTimeBLL.Format2Date((int)element.SigninDate).ToString();

            // The tooltip repeats the nickname just set, without the line wrapping that the
            // blacklist row applies to its reason tooltip.
            this.NickNameTextBox.ToolTip = NickNameTextBox.Text;
        }
    }
}
