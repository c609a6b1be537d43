/*
 * A purchase dialog that offers two VIP product tiles and reports the chosen product id when the
 * buy button is pressed. InitGoods fills both tiles, marks the second one as recommended and
 * checked, and collects them in goods. Each tile's click is routed to OnGoodsItemClick.
 * checkedProductId holds the current choice, and BuyButton_Click passes it to OnBuyGoods before
 * the dialog closes.
 */
using DanmuPro.UserControls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DanmuPro
{
    /// <summary>
    /// VipGoodsDialog.xaml 的交互逻辑
    /// </summary>
    public partial class VipGoodsDialog : Window
    {
        public delegate void BuyGoods(string goodsId);
        public event BuyGoods OnBuyGoods;

        List<VipGoodsItem> goods;
        string checkedProductId;

        public VipGoodsDialog()
        {
            InitializeComponent();
            InitGoods();
        }

        private void InitGoods()
        {
            BaiduBase.ProductId = "V051";
            BaiduBase.Title = "基础版";
            BaiduBase.Desc = "支持4种基础发言人\n签到数据自动备份\n可供入门用户体验购买";
            BaiduBase.OnClick += OnGoodsItemClick;

            BaiduSuper.ProductId = "V052";
            BaiduSuper.Title = "高级版";
            BaiduSuper.Desc = "畅享全部11种高级语音库\n各种语音风格随心变\n签到数据自动备份\n数据随时恢复没烦恼";
            BaiduSuper.IsRecommend = true;
            BaiduSuper.IsChecked = true;
            BaiduSuper.OnClick += OnGoodsItemClick;

            goods = new List<VipGoodsItem>();
            goods.Add(BaiduBase);
            goods.Add(BaiduSuper);

            // This starts on the pre-checked tile's id, so pressing buy without clicking any tile
            // buys that product.
            checkedProductId = BaiduSuper.ProductId;
        }

        private void OnGoodsItemClick(string productId)
        {
            // Records the clicked tile's id, then sets IsChecked to false on every tile in goods.
            checkedProductId = productId;
            goods.ForEach(x => x.IsChecked = false);
        } 

        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            // With no subscriber nothing is reported, but the dialog still closes.
            OnBuyGoods?.Invoke(checkedProductId);
            Close();
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            WindowExtention.ShieldingTab(this, e);
        }
    }
}
