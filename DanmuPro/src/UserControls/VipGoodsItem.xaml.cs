/*
 * Selectable product tile: setter-only properties write title, description and badge visibility
 * straight into named XAML elements, while selection lives in isChecked and is redrawn by
 * RefreshUI whenever IsChecked is set. A left press raises OnClick with ProductId, then marks the
 * tile checked; the tile never unchecks itself, so clearing it goes through the IsChecked setter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// VipGoodsItem.xaml 的交互逻辑
    /// </summary>
    public partial class VipGoodsItem : UserControl
    {
        #region 变量&属性

        /// <summary>
        /// 产品Id
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { set => this.TitleLabel.Content = value; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Desc { set => this.DescTextBlock.Text = value; }
        /// <summary>
        /// 是否推荐
        /// </summary>
        public bool IsRecommend { set => this.RecommendGrid.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { set { this.isChecked = value; this.RefreshUI(); } }
        private bool isChecked = false;

        #endregion

        #region 构造
        public VipGoodsItem()
        {
            InitializeComponent();
            // The recommend badge stays hidden until IsRecommend is set to true.
            this.RecommendGrid.Visibility = Visibility.Collapsed;
            this.RefreshUI();
        }
        #endregion

        #region 回调

        public delegate void Click(string productId);
        /// <summary>
        /// 点击回调
        /// </summary>
        public event Click OnClick;
        #endregion


        #region UI

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Listeners run before this tile marks itself checked, so a listener that unchecks
            // every tile, this one included, still leaves this tile checked.
            this.OnClick?.Invoke(this.ProductId);
            this.IsChecked = true;
        }
        /// <summary>
        /// Checked shows the tick and a 2-pixel outer border with no inner border; unchecked hides
        /// the tick and draws only the 1-pixel inner border.
        /// </summary>
        private void RefreshUI()
        {
            this.CkImg.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            this.OuterBD.BorderThickness = isChecked ? new Thickness(2) : new Thickness(0);
            this.InnerBD.BorderThickness = isChecked ? new Thickness(0) : new Thickness(1);
        }
        #endregion
    }
}
