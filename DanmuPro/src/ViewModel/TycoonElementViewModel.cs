/*
 * Builds one read-only row of a ranked list as a Border holding a WrapPanel of fixed-width cells.
 * The constructor creates every child control once through InitBorderChild, which uses the Get
 * helpers for the shared look. Only after that is the panel attached as the Border's Child.
 * Refresh later copies one TycoonListSettingModel.Element into the text boxes and keeps a
 * reference to it in element.
 */
using System;
using System.Text;

namespace DanmuPro.ViewModel {
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	public class TycoonElementViewModel : Border {

		public bool isEditor = false;

		WrapPanel _wrapPanel = null;

		/// <summary>
		/// The only public panel; it holds the five star blocks in order from one to five.
		/// </summary>
		public WrapPanel _wrapPanelLevel = null;

		WrapPanel _wrapPanelOperation = null;

		Grid _orderNumGrid = null;

		Grid _nickNameGrid = null;

		Grid _sevenGiftValueGrid = null;

		Grid _allTimeGiftValueGrid = null;

		Grid _favStyleGrid = null;

		Grid _activeTimesGrid = null;
		/// <summary>
		/// 排名
		/// </summary>
		public TextBox OrderNumTextBox = null;

		/// <summary>
		/// 昵称
		/// </summary>
		public TextBox NickNameTextBox = null;

		/// <summary>
		/// 近七天礼物值
		/// </summary>
		public TextBox SevenGiftValueTextBox = null;

		/// <summary>
		/// 历史礼物值
		/// </summary>
		public TextBox AllTimeGiftValueTextBox = null;

		/// <summary>
		/// 最爱弹幕样式
		/// </summary>
		public TextBox FavStyleTextBox = null;

		/// <summary>
		/// 活跃度
		/// </summary>
		public TextBox ActiveTimesTextBox = null;

		/// <summary>
		/// 等级/星级
		/// </summary>
		public TextBlock LevelOneTextBlock = null;
		public TextBlock LevelTwoTextBlock = null;
		public TextBlock LevelThreeTextBlock = null;
		public TextBlock LevelFourTextBlock = null;
		public TextBlock LevelFiveTextBlock = null;

		/// <summary>
		/// 详情按钮
		/// </summary>
		public Button DetailButton = null;


		/// <summary>
		/// 加入按钮
		/// </summary>
		public Button AddButton = null;

		/// <summary>
		/// Set by Refresh to the element last shown; null until the first Refresh.
		/// </summary>
		internal DanmuPro.Model.TycoonListSettingModel.Element element = null;
		public TycoonElementViewModel() {
			InitBorder();//初始化元素边框
		}

		/// <summary>
		/// 初始化边框
		/// </summary>
		internal void InitBorder() {
			// The children must exist before Child is assigned below; otherwise _wrapPanel would
			// still be null and the Border would stay empty.
			InitBorderChild();//初始化元素对象

			Child = _wrapPanel;
			BorderThickness = new Thickness(0d);
			BorderBrush = Brushes.Black;
			// Fixed row height: the panel's 3.8 top margin plus the 20-high buttons, 23.8 in all,
			// fits inside 28.
			Height = 28d;
			Cursor = System.Windows.Input.Cursors.Arrow;
		}

		private void InitBorderChild() {
			// Each cell Grid gets the same width as the TextBox it will hold, so the cells line up
			// as columns across rows: 30, 80, 85, 70, 80 and 70.
			this._orderNumGrid = GetTextBoxGird();
			this._orderNumGrid.Width = 30;

			this._nickNameGrid = GetTextBoxGird();
			this._nickNameGrid.Width = 80;

			this._sevenGiftValueGrid = GetTextBoxGird();
			this._sevenGiftValueGrid.Width = 85;

			this._allTimeGiftValueGrid = GetTextBoxGird();
			this._allTimeGiftValueGrid.Width = 70;

			this._favStyleGrid = GetTextBoxGird();
			this._favStyleGrid.Width = 80;

			this._activeTimesGrid = GetTextBoxGird();
			this._activeTimesGrid.Width = 70;


			this.OrderNumTextBox = GetTextBox();
			this.OrderNumTextBox.Width = 30;
			this.OrderNumTextBox.Background = Brushes.Transparent;

			this.NickNameTextBox = GetTextBox();
			this.NickNameTextBox.Width = 80;
			this.NickNameTextBox.Background = Brushes.Transparent;

			this.SevenGiftValueTextBox = GetTextBox();
			this.SevenGiftValueTextBox.Width = 85d;
			this.SevenGiftValueTextBox.Background = Brushes.Transparent;

			this.AllTimeGiftValueTextBox = GetTextBox();
			this.AllTimeGiftValueTextBox.Width = 70d;
			this.AllTimeGiftValueTextBox.Background = Brushes.Transparent;

			this.FavStyleTextBox = GetTextBox();
			this.FavStyleTextBox.Width = 80d;
			this.FavStyleTextBox.Background = Brushes.Transparent;

			this.ActiveTimesTextBox = GetTextBox();
			this.ActiveTimesTextBox.Width = 70d;
			this.ActiveTimesTextBox.Background = Brushes.Transparent;

			this.LevelOneTextBlock = GetLevelTextBlock();
			this.LevelTwoTextBlock = GetLevelTextBlock();
			this.LevelThreeTextBlock = GetLevelTextBlock();
			this.LevelFourTextBlock = GetLevelTextBlock();
			this.LevelFiveTextBlock = GetLevelTextBlock();

			this.DetailButton = GetButton();
			this.AddButton = GetButton();

			this.DetailButton.Content = CalabashTools.Encrypt.TEXT("查看详情");
			this.AddButton.Content = CalabashTools.Encrypt.TEXT("添加至VIP名单");

			// Widths 55 and 85, plus the detail button's 5 right margin (the add button's margin
			// is cleared to 0), add up to exactly the operation panel's 145, so both buttons stay
			// on one line.
			this.DetailButton.Width = 55d;
			this.AddButton.Width = 85d;
			this.AddButton.Margin = new Thickness(0d);

			this._wrapPanel = new WrapPanel();
			this._wrapPanel.Margin = new Thickness(5d, 3.8d, 0d, 0d);

			this._wrapPanelOperation = new WrapPanel();
			this._wrapPanelOperation.Width = 145d;
			this._wrapPanelOperation.VerticalAlignment = VerticalAlignment.Center;

			// 70 width split over five stars leaves 14 for each star at font size 14.
			this._wrapPanelLevel = new WrapPanel();
			this._wrapPanelLevel.Margin = new Thickness(0d, 0d, 10d, 0d);
			this._wrapPanelLevel.Width = 70;

			this._orderNumGrid.Children.Add(this.OrderNumTextBox);
			this._nickNameGrid.Children.Add(this.NickNameTextBox);
			this._sevenGiftValueGrid.Children.Add(this.SevenGiftValueTextBox);
			this._allTimeGiftValueGrid.Children.Add(this.AllTimeGiftValueTextBox);
			this._favStyleGrid.Children.Add(this.FavStyleTextBox);
			this._activeTimesGrid.Children.Add(this.ActiveTimesTextBox);
			this._wrapPanelLevel.Children.Add(this.LevelOneTextBlock);
			this._wrapPanelLevel.Children.Add(this.LevelTwoTextBlock);
			this._wrapPanelLevel.Children.Add(this.LevelThreeTextBlock);
			this._wrapPanelLevel.Children.Add(this.LevelFourTextBlock);
			this._wrapPanelLevel.Children.Add(this.LevelFiveTextBlock);
			this._wrapPanelOperation.Children.Add(this.DetailButton);
			this._wrapPanelOperation.Children.Add(this.AddButton);

			// The adding order sets the column order. With margins the row needs 5 + 40 + 90 + 80
			// + 95 + 80 + 90 + 80 + 145 = 705 width; in narrower space the WrapPanel moves
			// trailing cells to a second line that the fixed 28 height cannot fit.
			this._wrapPanel.Children.Add(this._orderNumGrid);
			this._wrapPanel.Children.Add(this._nickNameGrid);
			this._wrapPanel.Children.Add(this._wrapPanelLevel);
			this._wrapPanel.Children.Add(this._sevenGiftValueGrid);
			this._wrapPanel.Children.Add(this._allTimeGiftValueGrid);
			this._wrapPanel.Children.Add(this._favStyleGrid);
			this._wrapPanel.Children.Add(this._activeTimesGrid);
			this._wrapPanel.Children.Add(this._wrapPanelOperation);

		}


		/// <summary>
		/// The 50 width is only a default that InitBorderChild overrides for every cell; the 10
		/// right margin is the gap between columns.
		/// </summary>
		internal Grid GetTextBoxGird() {
			return new Grid {
				Width = 50,
				Margin = new Thickness(0d, 0d, 10d, 0d),
				VerticalAlignment = VerticalAlignment.Center
			};
		}


		/// <summary>
		/// Read-only, borderless and single-line, so a cell reads like a label while its text can
		/// still be selected and copied.
		/// </summary>
		internal TextBox GetTextBox() {
			TextBox textBox = new TextBox {
				IsReadOnly = true,
				BorderThickness = new Thickness(0d),
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Top,
				FontSize = 12,
			};

			var color = CalabashTools.ColorUtils.Convert("#FF606264");
			textBox.Foreground = new SolidColorBrush(color);
			textBox.MaxLines = 1;
			textBox.Background = Brushes.Transparent;
			return textBox;
		}

		internal Button GetButton() {
			Button button = new Button();
			// FindResource on a button that is not yet in any tree resolves through the
			// application resources; it throws if ButtonStyle_white is not found there.
			button.Style = button.FindResource("ButtonStyle_white") as Style;
			button.HorizontalAlignment = HorizontalAlignment.Left;
			button.Height = 20;
			button.Width = 45;
			button.VerticalAlignment = VerticalAlignment.Center;
			button.Margin = new Thickness(0d, 0d, 5d, 0d);


			var color = new Color();
			color = CalabashTools.ColorUtils.Convert("#FF606264");
			button.Foreground = new SolidColorBrush(color);

			return button;

		}

		internal TextBlock GetLevelTextBlock() {

			TextBlock textBlock = new TextBlock {
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Top,
				FontSize = 14,
				Text = "☆"
			};

			var color = CalabashTools.ColorUtils.Convert("#FFFBB306");
			textBlock.Foreground = new SolidColorBrush(color);
			textBlock.Background = Brushes.Transparent;
			return textBlock;
		}

		/// <summary>
		/// Requires element, element.Name and element.FavStyle to be non-null; a null one throws
		/// partway through, after some boxes have already changed. OrderNumTextBox and the star
		/// blocks are not touched here and keep whatever was last assigned.
		/// </summary>
		internal void Refresh(DanmuPro.Model.TycoonListSettingModel.Element element) {

			this.element = element;
			
			NickNameTextBox.Text = element.Name;
			SevenGiftValueTextBox.Text = BLL.PlatformBLL.SmartExpression(element.SevenGiftValue);
			AllTimeGiftValueTextBox.Text = BLL.PlatformBLL.SmartExpression(element.AllTimeGiftValue);
			// The suffix is appended to SmartExpression's output whenever the raw value is 10000
			// or more: 9999 gets none and 10000 gets it.
			SevenGiftValueTextBox.Text += (element.SevenGiftValue >= 10000) ? CalabashTools.Encrypt.TEXT("万") : "";
			AllTimeGiftValueTextBox.Text += (element.AllTimeGiftValue >= 10000) ? CalabashTools.Encrypt.TEXT("万") : "";
			FavStyleTextBox.Text = element.FavStyle;
			ActiveTimesTextBox.Text = element.ActiveTimes;

			// Names longer than six characters are cut. An eight-character name shows its first
			// six plus "...", while the tooltip below always holds the full name.
			if (element.Name.Length > 6) {
				NickNameTextBox.Text = element.Name.Substring(0, 6) + "...";
			}
			NickNameTextBox.ToolTip = element.Name;

			// Same six-character cut for the favourite style, with the full text kept as the
			// tooltip.
			if (element.FavStyle.Length > 6) {
				FavStyleTextBox.Text = element.FavStyle.Substring(0, 6) + "...";
			}
			FavStyleTextBox.ToolTip = element.FavStyle;
		}
	}
}
