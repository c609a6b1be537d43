/*
 * Builds one fixed-height row of the tycoon list in code and fills it from a
 * TycoonListSettingModel.Element. The constructor creates every control once. Each column gets its
 * own grid (order number, icon with nickname, gift total, message count, reason, add time),
 * alongside a panel of five stars and a panel with the detail and delete buttons. All of them sit
 * left to right in one WrapPanel that becomes the row's Child. RefreshVipModel can be called
 * repeatedly to rewrite texts, tooltips and visibilities for another element without rebuilding
 * any control.
 */
using CalabashTools;
using DanmuPro.BLL;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DanmuPro.ViewModel
{
    public class VipListElementViewModel : ListElementViewModel
    {
        /// <summary>
        /// Holds the element last passed to RefreshVipModel; it is null until the first refresh.
        /// </summary>
        internal DanmuPro.Model.TycoonListSettingModel.Element vipElement;

        private System.Windows.Controls.WrapPanel _wrapPanel;

        //编辑、删除操作
        private System.Windows.Controls.WrapPanel _wrapPanelOperation;

        private System.Windows.Controls.Grid _orderNumGrid;
        private System.Windows.Controls.Grid _nickNameGrid;
        private System.Windows.Controls.Grid _allTimeGiftValueGrid;
        private System.Windows.Controls.Grid _allTimeDanmuValueGrid;

        //用户等级
        public System.Windows.Controls.WrapPanel _levelWrapPanel;

        private System.Windows.Controls.Grid _addReasonGrid;
        private System.Windows.Controls.Grid _addTimeGrid;


        //序号
        public System.Windows.Controls.TextBox OrderNumTextBox;

        //礼物总值
        public System.Windows.Controls.TextBox AllTimeGiftValueTextBox;

        //发言次数
        public System.Windows.Controls.TextBox AllTimeDanmuValueTextBox;

        //等级1
        public System.Windows.Controls.TextBlock LevelOneTextBlock;

        //等级2
        public System.Windows.Controls.TextBlock LevelTwoTextBlock;

        //等级3
        public System.Windows.Controls.TextBlock LevelThreeTextBlock;

        //等级4
        public System.Windows.Controls.TextBlock LevelFourTextBlock;

        //等级5
        public System.Windows.Controls.TextBlock LevelFiveTextBlock;

        //昵称
        public System.Windows.Controls.TextBox NickNameTextBox;

        //添加原因
        public System.Windows.Controls.TextBox AddReasonTextBox;

        //添加时间
        public System.Windows.Controls.TextBox AddTimeTextBox;

        //编辑按钮
        public System.Windows.Controls.Button EditorButton;

        //删除按钮
        public System.Windows.Controls.Button DeleteButton;

        //tycoon图标
        public System.Windows.Controls.Image tycoonImage;

        public VipListElementViewModel()
        {
            InitBorder();
        }
        /// <summary>
        /// InitBorderChild must run before Child is assigned, because _wrapPanel is created there.
        /// Calling InitBorder again builds a fresh set of controls and replaces every public
        /// control field.
        /// </summary>
        internal void InitBorder()
        {
            InitBorderChild();
            Child = _wrapPanel;
            BorderThickness = new Thickness(0);
            BorderBrush = Brushes.Black;
            Height = 28;
            Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void InitBorderChild()
        {
            // Column widths in order are 50, 80, 60, 60, 80 for the stars, 100, 80, and 120 for
            // the buttons, which together with the 5-pixel left margin make a row of 635. A
            // WrapPanel moves any column that does not fit onto a new line, outside the 28-pixel
            // height.
            _orderNumGrid = GetTextBoxGird();
            _orderNumGrid.Width = 50;
            _nickNameGrid = GetTextBoxGird();
            _nickNameGrid.Width = 80;
            _allTimeGiftValueGrid = GetTextBoxGird();
            _allTimeGiftValueGrid.Width = 60;
            _allTimeDanmuValueGrid = GetTextBoxGird();
            _allTimeDanmuValueGrid.Width = 60;
            _levelWrapPanel = new WrapPanel();
            _levelWrapPanel.Width = 80;
            _addReasonGrid = GetTextBoxGird();
            _addReasonGrid.Width = 100;
            _addTimeGrid = GetTextBoxGird();
            _addTimeGrid.Width = 80;

            OrderNumTextBox = GetTextBox();
            OrderNumTextBox.Background = System.Windows.Media.Brushes.Transparent;

            AllTimeGiftValueTextBox = GetTextBox();
            AllTimeGiftValueTextBox.Width = 60;
            AllTimeDanmuValueTextBox = GetTextBox();
            AllTimeDanmuValueTextBox.Width = 60;

            LevelOneTextBlock = GetLevelTextBlock();
            LevelTwoTextBlock = GetLevelTextBlock();
            LevelThreeTextBlock = GetLevelTextBlock();
            LevelFourTextBlock = GetLevelTextBlock();
            LevelFiveTextBlock = GetLevelTextBlock();

            // The 18-pixel left margin is the state for an element with the icon visible;
            // RefreshImage switches it to 0 or back to 18 for each element.
            NickNameTextBox = GetTextBox();
            NickNameTextBox.Width = 100;
            NickNameTextBox.Margin = new Thickness(18, 0, 0, 0);


            tycoonImage = GetImage();


            AddReasonTextBox = GetTextBox();
            AddTimeTextBox = GetTextBox();
            AddTimeTextBox.Background = System.Windows.Media.Brushes.Transparent;
            EditorButton = GetButton();
            EditorButton.Width = 55;
            DeleteButton = GetButton();

            EditorButton.Content = Encrypt.TEXT("查看详情");
            DeleteButton.Content = Encrypt.TEXT("删除");
            _wrapPanel = new System.Windows.Controls.WrapPanel();
            _wrapPanel.Margin = new Thickness(5, 3.8, 0, 0);
            _wrapPanelOperation = new WrapPanel();
            _wrapPanelOperation.Width = 120;
            _wrapPanelOperation.VerticalAlignment = System.Windows.VerticalAlignment.Center;

            _orderNumGrid.Children.Add(OrderNumTextBox);

            // The icon and NickNameTextBox are added to one grid without a column, so they share a
            // cell; the 16-pixel image sits at the left and the text box's 18-pixel margin starts
            // the text just past it.
            _nickNameGrid.Children.Add(tycoonImage);
            _nickNameGrid.Children.Add(NickNameTextBox);

            _allTimeGiftValueGrid.Children.Add(AllTimeGiftValueTextBox);
            _allTimeDanmuValueGrid.Children.Add(AllTimeDanmuValueTextBox);

            _levelWrapPanel.Children.Add(LevelOneTextBlock);
            _levelWrapPanel.Children.Add(LevelTwoTextBlock);
            _levelWrapPanel.Children.Add(LevelThreeTextBlock);
            _levelWrapPanel.Children.Add(LevelFourTextBlock);
            _levelWrapPanel.Children.Add(LevelFiveTextBlock);

            _addReasonGrid.Children.Add(AddReasonTextBox);
            _addTimeGrid.Children.Add(AddTimeTextBox);
            _wrapPanelOperation.Children.Add(EditorButton);
            _wrapPanelOperation.Children.Add(DeleteButton);
            _wrapPanel.Children.Add(_orderNumGrid);
            _wrapPanel.Children.Add(_nickNameGrid);
            _wrapPanel.Children.Add(_allTimeGiftValueGrid);
            _wrapPanel.Children.Add(_allTimeDanmuValueGrid);
            _wrapPanel.Children.Add(_levelWrapPanel);
            _wrapPanel.Children.Add(_addReasonGrid);
            _wrapPanel.Children.Add(_addTimeGrid);
            _wrapPanel.Children.Add(_wrapPanelOperation);

        }

        /// <summary>
        /// Each call returns a new star, so the five stars are separate controls whose visibility
        /// RefreshVipModel sets one by one; all use the same fixed foreground color literal.
        /// </summary>
        internal System.Windows.Controls.TextBlock GetLevelTextBlock()
        {
            var levelTextBlock = new TextBlock()
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                FontSize = 14,
                Text = "☆"
            };
            var color = ColorUtils.Convert("#FFFBB306");
            levelTextBlock.Foreground = new SolidColorBrush(color);
            levelTextBlock.Background = System.Windows.Media.Brushes.Transparent;
            return levelTextBlock;
        }

        /// <summary>
        /// Each row creates its own BitmapImage from the pack resource URI, sized 16 by 16 pixels.
        /// </summary>
        internal System.Windows.Controls.Image GetImage()
        {
            return new System.Windows.Controls.Image()
            {
                Margin = new Thickness(0, 0, 18, 0),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Source = new BitmapImage(new Uri(Encrypt.TEXT("pack://application:,,,/DanmuPro;component/Images/tycoon_flag.png"))),
                Height = 16,
                Width = 16,
            };
        }

        //更新用户组列表
        internal void RefreshVipModel(DanmuPro.Model.TycoonListSettingModel.Element vipElement)
        {
            // Every refresh overwrites all displayed values, so a reused row shows only the new
            // element's data. Name must be non-null, since its Length is read further down.
            this.vipElement = vipElement;
            NickNameTextBox.Text = vipElement.Name;
            AllTimeGiftValueTextBox.Text = PlatformBLL.SmartExpression(vipElement.AllTimeGiftValue);
            AllTimeDanmuValueTextBox.Text = PlatformBLL.SmartExpression(Convert.ToDouble(vipElement.AllTimeMsgNum));

            // The 万 suffix is chosen from the raw value, not from the formatted text: 9999 gets no
            // suffix, while 10000 or more gets it appended to whatever SmartExpression returned.
            if (vipElement.AllTimeGiftValue >= 10000)
            {
                AllTimeGiftValueTextBox.Text = AllTimeGiftValueTextBox.Text + Encrypt.TEXT("万");
            }

            if (vipElement.AllTimeMsgNum >= 10000)
            {
                AllTimeDanmuValueTextBox.Text = AllTimeDanmuValueTextBox.Text + Encrypt.TEXT("万");
            }
            AddReasonTextBox.Text = vipElement.Reason;
            // CreateStamp is cast to int before formatting, so it must fit in an int.
            AddTimeTextBox.Text = DateTimeBLL.Format2Date((int)vipElement.CreateStamp).ToString();
            NickNameTextBox.ToolTip = vipElement.Name;
            // Self-added elements hide all five stars and every other element shows all five, so
            // the number of stars shown never depends on any element value.
            LevelOneTextBlock.Visibility = vipElement.IsSelfAdd ? Visibility.Collapsed : Visibility.Visible;
            LevelTwoTextBlock.Visibility = vipElement.IsSelfAdd ? Visibility.Collapsed : Visibility.Visible;
            LevelThreeTextBlock.Visibility = vipElement.IsSelfAdd ? Visibility.Collapsed : Visibility.Visible;
            LevelFourTextBlock.Visibility = vipElement.IsSelfAdd ? Visibility.Collapsed : Visibility.Visible;
            LevelFiveTextBlock.Visibility = vipElement.IsSelfAdd ? Visibility.Collapsed : Visibility.Visible;
            // Names longer than four characters are cut to their first four plus "...", e.g. a
            // seven-character name shows four characters and the dots; the full name stays in the
            // tooltip.
            if (vipElement.Name.Length > 4)
            {
                NickNameTextBox.Text = vipElement.Name.Substring(0, 4) + "...";
                NickNameTextBox.ToolTip = vipElement.Name;
            }
            if (vipElement.Reason != null)
            {
                // The loop inserts a line break every 20 characters into a copy of Reason, so the
                // model keeps its text. Each insert lengthens the copy, so later breaks count the
                // inserted characters too.
                string reason = vipElement.Reason;
                // For a 45-character reason, a break is inserted at index 20 and the string grows
                // to 47. The next break, at index 40, lands before original character 38, so the
                // second line holds 18 characters. The loop reads the grown Length each pass.
                for (int i = 0; i < reason.Length; i++)
                {
                    if (i != 0 && i % 20 == 0)
                    {
                        reason = reason.Insert(i, Environment.NewLine);
                    }
                }
                AddReasonTextBox.ToolTip = reason;
            }
            // Runs after the stars are set, so the icon and nickname margin follow the same
            // IsSelfAdd value.
            RefreshImage(vipElement.IsSelfAdd);
        }




        //刷新图片触发和昵称距离
        private void RefreshImage(bool isAdd)
        {
            // Returns without change if the controls were never created. Otherwise self-added
            // elements lose the icon and the text moves flush left, while other elements get the
            // icon back with the 18-pixel offset.
            if (tycoonImage == null || NickNameTextBox == null)
            {
                return;
            }
            tycoonImage.Visibility = (isAdd) ? Visibility.Collapsed : Visibility.Visible;
            NickNameTextBox.Margin = (isAdd) ? new Thickness(0) : new Thickness(18, 0, 0, 0);
        }
    }
}
