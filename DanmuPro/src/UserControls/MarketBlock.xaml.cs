/*
 * A tile for a template in the online store. It shows its name/label and download areas on hover,
 * reports a click on the name area through a TemplateChosenHandler, and starts a download through
 * the OnTemplateSelectedToDownload event, using the Tag as the template id for both. When a
 * download starts, a background thread disables the download area and cycles a "下载中" text with one
 * to three dots on DownloadTextBlock about once a second until the owner sets StopDownload to
 * true. The download event receives that same text block.
 */
namespace DanmuPro.UserControls
{
    using CalabashTools;
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Market;

    /// <summary>
    /// MarketBlock.xaml 的交互逻辑
    /// </summary>
    public partial class MarketBlock : UserControl
    {
        #region 成员

        /// <summary>
        /// 模板选中事件句柄
        /// </summary>
        private TemplateChosenHandler _handler;

        /// <summary>
        /// 模板选中下载的事件句柄
        /// </summary>
        public event TemplateDownloadHandler OnTemplateSelectedToDownload;



        /// <summary>
        /// Polled by the dots thread; once it is true the loop ends. It is only written through
        /// StopDownload, so a later download shows the dots only if the owner sets it back to
        /// false.
        /// </summary>
        private bool _stopDownload;

        #endregion

        #region 属性

        /// <summary>
        /// 是否停止下载
        /// </summary>
        internal bool StopDownload
        {
            set { _stopDownload = value; }
        }

        #endregion

        #region 构造

        /// <summary>
        /// With this constructor _handler stays null, so clicks on the name area do nothing.
        /// </summary>
        public MarketBlock()
        {
            InitializeComponent();
        }


        /// <summary>
        /// 使用指定onTemplateSelected构造
        /// </summary>
        /// <param name="handler"></param>
        public MarketBlock(TemplateChosenHandler handler)
        {
            this._handler = handler;
            InitializeComponent();
        }
        #endregion

        #region 实现
        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mouse_Enter(
            object sender,
            MouseEventArgs e)
        {
            NameAndLabelGrid.Visibility = Visibility.Visible;
            DownloadGrid.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 鼠标移出事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mouse_Leave(
            object sender,
            MouseEventArgs e)
        {
            NameAndLabelGrid.Visibility = Visibility.Hidden;
            DownloadGrid.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 模板被点击的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameAndLabelGrid_MouseLeftButtonDown(
            object sender, 
            MouseButtonEventArgs e)
        {
            if (this.Tag != null)
            {
                if (_handler != null)
                {
                    // Nothing is reported when Tag is null or no handler was supplied.
                    _handler(this, Tag.ToString());
                }
            }
        }

        /// <summary>
        /// 下载模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDownloadButton_Click(
            object sender,
            MouseButtonEventArgs e)
        {
            if (this.Tag == null)
            {
                return;
            }

            if (this.OnTemplateSelectedToDownload != null)
            {
                // The dots start only when someone subscribes to the event, and they start before
                // the event is raised.
                this.RefreshDownloadbarStatus();
                this.OnTemplateSelectedToDownload(
                    this.DownloadTextBlock,
                    this.Tag.ToString());
            }
        }

        /// <summary>
        /// 更新下载状态条状态
        /// </summary>
        private void RefreshDownloadbarStatus()
        {
            // Marked as a background thread so it does not keep the process alive; when it ends it
            // does not re-enable DownloadGrid or reset the text.
            new Thread(new ThreadStart(() =>
            {
                string suffix = ".";
                while (!_stopDownload)
                {
                    // Controls may only be touched on the UI thread, so each update is queued to
                    // the Dispatcher; suffix is captured by the closure and changed inside the
                    // queued work.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        this.DownloadGrid.IsEnabled = false;
                        this.DownloadTextBlock.Text = String.Format("下载中{0}", suffix);
                        // Cycles the dots as "." then ".." then "..." and back to ".".
                        suffix = 3 == suffix.Length ? "." : suffix + ".";
                    }));

                    // 大约停顿1s
                    for (int i = 0; i < 40; i++)
                    {
                        if (_stopDownload)
                        {
                            break;
                        }
                        // Forty sleeps of 25 ms make about one second per update, and a stop
                        // request is noticed within about 25 ms rather than after a full second.
                        Thread.Sleep(25);
                    }
                }
            })) { IsBackground = true }.Start();
        }
        #endregion
    }
}
