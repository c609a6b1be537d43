/*
 * Pop-up tip window with a title, an OK button, a close button and a function button; the owner
 * supplies their actions through OnFunctionClick and OnCloseClick. The owner sets the text via
 * ReTitle, which returns the window for chaining, and the look via Skin. The constructor arranges
 * for the Alt menu to be removed once the window handle exists. When OnCloseClick is subscribed,
 * both close paths call it instead of closing, which leaves closing to the subscriber.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Controls;
using CalabashTools;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogTipopup.xaml 的交互逻辑
    /// </summary>
    public partial class DialogTipopup : Window, IDialog
    {
        #region 成员
        #region 事件
        public delegate void FunctionClick();
        /// <summary>
        /// 供外部订阅的functionHandle
        /// </summary>
        public event FunctionClick OnFunctionClick;

        public delegate void CloseClick();
        /// <summary>
        /// 供外部订阅的closeHandle
        /// </summary>
        public event CloseClick OnCloseClick;
        #endregion
        #endregion

        #region 方法
        internal DialogTipopup()
        {
            InitializeComponent();

            // Hooked at SourceInitialized because that is when the window handle first exists.
            // DialogFactory has no builder for this dialog that would call ShieldingAlt.
            SourceInitialized += ( o, e ) => Calabash.Dialog.BLL.DialogViewBLL.DeleteAltMenuWindow_SourceInitialized( this );
        }

        public DialogTipopup ReTitle(string title)
        {
            // Sets both the visible title text and the window caption.
            this.TitleTextBlock.Text = title;
            this.Title = title;
            return this;
        }

        #region IDialog
        #region 属性
        /// <summary>
        /// 参数表:
        /// 0:系统图标地址(主窗体Icon)
        /// 1:自定义图标地址(LogoImage)
        /// 2:标题栏背景色RRGGBB(TopGrid) 如FF60D2
        /// 3:边框背景色RRGGBB(BorderBrush) 如FF60D2
        /// 4:按钮样式
        /// </summary>
        public Skin Skin
        {
            set
            {
                // Each field is applied only when non-empty. Any exception, such as a null Skin or
                // a missing style key, is swallowed and skips the later steps.
                try
                {
                    //主窗体Icon
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                    {
                        Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }

                    //CustomIcon
                    if (!string.IsNullOrEmpty(value.CustomIconSource))
                    {
                        LogoImage.Source = new BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    }

                    //标题栏背景色
                    if (!string.IsNullOrEmpty(value.TitleBackground))
                    {
                        TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    }

                    //边框背景色
                    if (!string.IsNullOrEmpty(value.FrameBackground))
                    {
                        BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    }

                    //按钮样式
                    if (!string.IsNullOrEmpty(value.ButtonStyle))
                    {
                        // Only the OK button is styled; the function and close buttons keep their
                        // XAML styles.
                        OKButton.Style = FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region 操作
        /// <summary>
        /// Explicit implementation, so it is reached only through an IDialog reference. It calls
        /// Window.Show, which does not block.
        /// </summary>
        void IDialog.Show()
        {
            Show();
        }
        #endregion
        #endregion

        #region 默认回调
        private void CloseDialog()
        {
            //如果存在自定义关闭事件，执行自定义关闭事件，否则直接关闭窗体
            if (OnCloseClick != null)
            {
                // The window stays open; a subscriber must close it if it should disappear.
                OnCloseClick();
            }
            else
            {
                this.Close();
            }
        }

        //右下角按钮回调
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog();
        }

        //功能按钮回调
        private void FunctionButton_Click(object sender, RoutedEventArgs e)
        {
            //只有在功能回调事件被定义的情况下才执行回调
            if (OnFunctionClick != null)
            {
                OnFunctionClick();
            }
        }

        //右上角关闭按钮回调
        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseDialog();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging anywhere on the window moves it, and ActivateDragMove swallows any DragMove
            // error.
            this.ActivateDragMove();
        }
        #endregion
        #endregion
    }
}
