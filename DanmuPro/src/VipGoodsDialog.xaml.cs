/*
 * Lets the user pick one of two VIP tiers, lists that tier's online goods with prices and the new
 * expiry date, then places an order and shows its payment link as a QR code. InitGoods sets up the
 * tier cards and the default choice. BuyButton_Click runs UpdateChargeInfo against
 * shopService.ProductList, which fills the goods list and the pay panel. PayButton_Click starts
 * CreateOrder on a background task, which places the order, starts the status monitor and fetches
 * the payment link through GetQRCode. GenerateQRCodeSource then renders the link, and UI changes
 * go back through the dispatcher. The monitor polls every two seconds until the order reads paid,
 * then raises OnPaySuccess and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DanmuPro.Conf;
using DanmuPro.BelraNo;
using System.Drawing;
using System.Drawing.Imaging;
using QRCoder;
using System.IO;
using System.Threading.Tasks;
using DanmuPro.UserControls;
using DanmuPro.BLL;
using System.Windows.Media.Imaging;
using CalabashTools;

namespace DanmuPro
{
    /// <summary>
    /// The VIP dialog for goods selection and payment.
    /// </summary>
    public partial class VipGoodsDialog : Window
    {
        /// <summary>
        /// Raised on the UI thread by the monitor once the order status is 1, just before the
        /// dialog closes; the sender is the dialog and the event args are null.
        /// </summary>
        public System.EventHandler OnPaySuccess;

        /// <summary>
        /// Holds the two tier cards built in InitGoods, so a click can reset their checked state.
        /// </summary>
        private List<VipGoodsItem> goods;
        /// <summary>
        /// UpdateChargeInfo looks up the charge in shopService.ProductList by this id.
        /// </summary>
        private string checkedProductId;

        public event BuyGoods OnBuyGoods;
        public delegate void BuyGoods(string goodsId);

        /// <summary>
        /// Bound as the ItemsSource of ProductGoodsListBox in InitGoods, so Clear and Add in
        /// UpdateChargeInfo redraw the list directly.
        /// </summary>
        private ObservableCollection<GoodsDetail> productGoods = new ObservableCollection<GoodsDetail>();
        private ShopService shopService;
        private ChargeInfo currentCharge;
        private GoodsDetail currentGoods;
        /// <summary>
        /// While this is non-null, StartMonitor will not start a second poller; it is set back to
        /// null after a paid status.
        /// </summary>
        private Task monitor;

        /// <summary>
        /// "0" selects the first payment path and "1" the second everywhere: order URL, link check
        /// in GetQRCode, tip text and error text.
        /// </summary>
        private string payType = "1";
        /// <summary>
        /// Written by the background order task and read by the monitor task.
        /// </summary>
        private string orderId = "";

        /// <summary>
        /// Loop condition of the monitor; it is cleared once the order is paid.
        /// </summary>
        private bool isAlive = true;

        public VipGoodsDialog()
        {
            InitializeComponent();
            this.shopService = ShopService.Instance();
            InitGoods();
        }

        private void InitGoods()
        {
            // This id must match an Id in shopService.ProductList, and it also names the icon file
            // Images/Pay/<id>.png used in UpdatePayInfo.
            BaiduBase.ProductId = "V051";
            BaiduBase.Title = "基础版";
            BaiduBase.Desc = "支持4种基础发言人\n签到数据自动备份\n可供入门用户体验购买";
            BaiduBase.OnClick += OnGoodsItemClick;

            BaiduSuper.ProductId = "V052";
            BaiduSuper.Title = "高级版";
            BaiduSuper.Desc = "畅享全部11种高级语音库\n各种语音风格随心变\n签到数据自动备份\n数据随时恢复没烦恼";
            BaiduSuper.IsRecommend = true;
            // Starts checked to match checkedProductId, which is set to this card's id below.
            BaiduSuper.IsChecked = true;
            BaiduSuper.OnClick += OnGoodsItemClick;

            goods = new List<VipGoodsItem>();
            goods.Add(BaiduBase);
            goods.Add(BaiduSuper);
            checkedProductId = BaiduSuper.ProductId;
            ProductGoodsListBox.ItemsSource = productGoods;
        }

        private void OnGoodsItemClick(string productId)
        {
            checkedProductId = productId;

            // Sets IsChecked to false on every card in goods; the handler receives only the
            // clicked product id.
            goods.ForEach(x => { x.IsChecked = false; });
        }

        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            // The payment panel opens only when a matching charge with at least one online goods
            // item was found.
            if (UpdateChargeInfo())
            {
                this.PayGrid.Visibility = Visibility.Visible;
            }
        }

        private bool UpdateChargeInfo()
        {
            var productList = shopService.ProductList;
            // Null when the service holds no product list; the user gets a retry message and the
            // panel stays hidden.
            if (productList == null)
            {
                ShowMessage("服务器未返回商品信息，请稍后重试！");
                return false;
            }
            currentCharge = productList.FirstOrDefault(x => x.Id == checkedProductId);
            if (currentCharge == null)
            {
                ShowMessage("服务器未返回商品信息，请稍后重试！");
                return false;
            }

            // 控制商品是否显示
            productGoods.Clear();
            // Only goods with IsOnline set are listed; when none remain, the method reports
            // failure like a missing charge.
            foreach (GoodsDetail item in currentCharge.GoodsList)
            {
                if (item.IsOnline)
                {
                    productGoods.Add(item);
                }
            }
            if (productGoods.Count == 0)
            {
                ShowMessage("服务器未返回商品信息，请稍后重试！");
                return false;
            }
            currentGoods = productGoods[0];
            // Setting SelectedItem can also raise SelectionChanged, which calls UpdatePayInfo for
            // the same goods item.
            ProductGoodsListBox.SelectedItem = currentGoods;

            // 更新支付信息
            UpdatePayInfo();
            return true;
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            this.ShieldingTab(e);
        }

        private void OnVipChoose(object sender, MouseButtonEventArgs e)
        {
            Grid grid = sender as Grid;
            // The grid's Tag carries the product id, which is compared with the two ids below to
            // show one check image.
            this.checkedProductId = grid.Tag.ToString();
            this.VipBaseCkImg.Visibility = checkedProductId == "V051" ? Visibility.Visible : Visibility.Collapsed;
            this.VipSuperCkImg.Visibility = checkedProductId == "V052" ? Visibility.Visible : Visibility.Collapsed;
        }

        private void SwitchButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.PayGrid.Visibility = Visibility.Collapsed;
        }

        private void ProductGoodsListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GoodsDetail goods = ProductGoodsListBox.SelectedItem as GoodsDetail;
            // SelectedItem is null while the list is cleared in UpdateChargeInfo, so nothing is
            // updated then.
            if (goods == null)
            {
                return;
            }
            this.currentGoods = goods;
            UpdatePayInfo();
        }

        /// <summary>
        /// 更新支付界面的支付信息
        /// </summary>
        private void UpdatePayInfo()
        {
            ProductIconImage.Source = new BitmapImage(new Uri("Images/Pay/" + currentCharge.Id + ".png", UriKind.Relative));
            this.ProductNameTextBlock.Text = "OBS弹幕助手-" + currentCharge.Name;
            this.TotalPriceTextBlock.Text = "￥" + currentGoods.OriginalPrice;
            this.DiscountPriceTextBlock.Text = "- ￥" + currentGoods.DiscountPrice;
            this.DiscountRateTextBlock.Text = "（" + currentGoods.DiscountRate + "折优惠）";
            // A null PayablePrice shows as empty text rather than failing.
            this.PayablePriceTextBlock.Text = currentGoods.PayablePrice ?? "";
            this.QRPriceTextBlock.Text = "￥" + currentGoods.PayablePrice;
            // The int cast truncates toward zero: an expiry 2.7 days away gives 2, and one already
            // past gives a negative value.
            int remainDays = (int)((currentCharge.ExpireDate - DateTime.Now).TotalDays);
            // Extends from the current expiry: with 10 days left and Days = 30, the new date is 40
            // days from now.
            string lastDate = currentCharge.ExpireDate.AddDays(currentGoods.Days).ToString("yyyy-MM-dd");
            // An expired charge, or one under a full day away (0.5 days truncates to 0), shows 0
            // days and extends from today instead.
            if (remainDays <= 0)
            {
                remainDays = 0;
                lastDate = DateTime.Now.AddDays(currentGoods.Days).ToString("yyyy-MM-dd");
            }
            this.ExpireInfoTextBlock.Text = string.Format("（当前剩余天数：{0}天，有效期延至：{1}）", remainDays, lastDate);
        }

        private void AliPayButton_Click(object sender, MouseButtonEventArgs e)
        {
            payType = "0";
            UpdatePayType();
        }

        private void WeichatPayButton_Click(object sender, MouseButtonEventArgs e)
        {
            payType = "1";
            UpdatePayType();
        }

        private void UpdatePayType()
        {
            // Both borders get the same payType in Tag; nothing else changes here.
            AliPayBorder.Tag = payType;
            WeichatPayBorder.Tag = payType;
        }

        private void PayButton_Click(object sender, MouseButtonEventArgs e)
        {
            CreateOrder();
        }

        private void CreateOrder()
        {
            if (currentGoods == null)
            {
                ShowMessage("未选择商品！");
                return;
            }

            // 显示Loading界面
            this.QRGrid.Visibility = Visibility.Visible;
            this.QRBorder.Visibility = Visibility.Collapsed;

            // 异步防止交互动作卡顿
            Task.Run(() => {
                // 下订单
                orderId = shopService.CreateOrder(currentGoods.Id);
                if (string.IsNullOrEmpty(orderId))
                {
                    ShowMessage("服务器未返回订单信息，请稍后重试！");
                    return; 
                }

                // 开始监听订单状态
                StartMonitor();

                // 拼接支付处理页
                string orderUrl = payType == "0" ? DanmuConfig.BELRANO_PAY_ALI : DanmuConfig.BELRANO_PAY_WECHAT;
                orderUrl += "?id=" + orderId;
                string payTypeStr = payType == "0" ? "支付宝" : "微信";
                string qqNumber = Contact.qqNumber;

                // 获取支付二维码链接
                string qrCodeStr = GetQRCode(orderUrl);
                if (string.IsNullOrEmpty(qrCodeStr))
                {
                    ShowMessage(payTypeStr + "支付二维码获取错误，请加QQ群" + qqNumber + "咨询客服。");
                    return;
                }

                // 生成支付二维码
                if (GenerateQRCodeSource(qrCodeStr))
                {
                    App.Current.Dispatcher.Invoke(delegate {
                        this.PayTipTextBlock.Text = payType == "0" ? "打开手机支付宝(扫一扫)" : "打开手机微信(扫一扫)";
                        this.QRBorder.Visibility = Visibility.Visible;
                    });
                }
                else
                {
                    ShowMessage(payTypeStr + "支付二维码生成错误，请加QQ群" + qqNumber + "咨询客服。");
                    return;
                }
            });
        }

        /// <summary>
        /// Get qrcode with retry.
        /// </summary>
        /// <param name="orderUrl">order url.</param>
        /// <returns>qrcode.</returns>
        private string GetQRCode(string orderUrl)
        {
            string payUrl = "";
            // Allows three attempts in total.
            int maxTimes = 3;

            // 网络不佳重试3次
            while (maxTimes > 0)
            {
                payUrl = shopService.RequestQRCode(orderUrl);
                // A reply counts only when it is non-empty and contains the marker for the current
                // payType; anything else is retried.
                if (!string.IsNullOrEmpty(payUrl) &&
                    ((payType == "0" && payUrl.Contains("qr.alipay")) // 支付宝
                    || (payType == "1" && payUrl.Contains("weixin://wxpay")))) // 微信
                {
                    break;
                }
                // A success on the second try exits with maxTimes 2, while a third failure drops
                // it to 0 and ends the loop.
                --maxTimes;
                System.Threading.Thread.Sleep(2000);
            }
            // Only the retry count decides failure, so an exhausted loop returns an empty string
            // even if the last reply had text.
            if (maxTimes <= 0)
            {
                payUrl = "";
            }
            return payUrl;
        }

        /// <summary>
        /// 生成支付二维码图片
        /// </summary>
        /// <param name="qrCodeStr">支付链接</param>
        private bool GenerateQRCodeSource(string qrCodeStr)
        {
            try
            {
                QRCodeGenerator qrGenerator = new QRCodeGenerator();
                // ECC level H is QRCoder's highest error correction, and GetGraphic(5) draws five
                // pixels per module.
                QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrCodeStr, QRCodeGenerator.ECCLevel.H);
                QRCode qrcode = new QRCode(qrCodeData);
                Bitmap qrCodeImage = qrcode.GetGraphic(5);

                MemoryStream ms = new MemoryStream();
                // The PNG bytes are kept in memory and handed to ImageSourceConverter on the UI
                // thread.
                qrCodeImage.Save(ms, ImageFormat.Png);

                App.Current.Dispatcher.Invoke(delegate
                {
                    ImageSourceConverter imageSourceConverter = new ImageSourceConverter();
                    this.QRImage.Source = (ImageSource)imageSourceConverter.ConvertFrom(ms);
                });
                return true;
            }
            catch (Exception ex)
            {
                string logStr = "GeneratePayQRCode Exception：" + ex.Message;
                return false;
            }
        }

        private void StartMonitor()
        {
            // At most one poller runs, even if CreateOrder is called again.
            if (this.monitor != null)
            {
                return;
            }
            this.monitor = Task.Run(() => {
                while (isAlive)
                {
                    // 是否已支付成功
                    int orderStatus = shopService.RequestOrderStatus(orderId);
                    // Status 1 is treated as paid, and any other value keeps polling every two
                    // seconds.
                    if (orderStatus == 1)
                    {
                        // The flag and task reference are cleared before the success callback, so
                        // the loop ends after this pass.
                        isAlive = false;
                        this.monitor = null;
                        // 支付成功回调
                        App.Current.Dispatcher.Invoke(delegate
                        {
                            // Subscribers run before Close, while the dialog is still open.
                            this.OnPaySuccess?.Invoke(this, null);
                            this.Close();
                        });
                        break; 
                    }
                    System.Threading.Thread.Sleep(2000);
                }
            });
        }

        private void CloseQRButton_Click(object sender, MouseButtonEventArgs e)
        {
            this.QRGrid.Visibility = Visibility.Collapsed;
        }

        private void ShowMessage(string content)
        {
            // Every message, including those raised from background tasks, is shown as a tip
            // through this.Refresh.
            this.Refresh(() =>
            {
                DialogBLL.Tip(content, "提示");
            });
        }
    }
}
