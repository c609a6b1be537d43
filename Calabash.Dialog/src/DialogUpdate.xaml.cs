/*
 * A version-update window that lets the user either open the download URL in the default browser
 * or download automatically and then install. Its UpdateEntity is created along with the window
 * and subscribed to progress once, in the constructor. Show and ShowDialog copy URL into the
 * entity, so URL must be set before either is called. Progress updates resize the bar, and
 * reaching 100 opens a modal question dialog whose OK button starts installation. The close button
 * raises OnCloseButtonClick and then only hides the window, so the instance and its entity stay
 * alive.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CalabashTools;
using Calabash.Dialog.Update.Core;

namespace Calabash.Dialog
{
    /// <summary>
    /// 版本更新窗体（新版）
    /// </summary>
    public partial class DialogUpdate : Window, IDialog
    {
        /// <summary>
        /// 关闭按钮相关
        /// </summary>
        public event RegularHandler OnCloseButtonClick;

        /// <summary>
        /// 更新结果
        /// </summary>
        public enum DialogReturn 
        {
            /// <summary>
            /// The values are grouped by tens: 0–1, 11–12 and 21–22.
            /// </summary>
            Cancel = 0,
            OK = 1,
            Updated = 11 , 
            UserDownload = 12,
            AutoRestart = 21 ,
            UserRestart = 22
        }

        #region 字段&属性赋值

        /// <summary>
        /// Backing value returned by the getter. Its default is not copied into TitleTextBlock,
        /// which changes only when the setter runs.
        /// </summary>
        private string _title = "版本更新";
        public string Title
        {
            set
            {
                this.TitleTextBlock.Text = value;
                _title = value;
            }
            get { return _title; }
        }
        private string _content = string.Empty;
        public string Content
        {
            get { return _content; }
            set
            {
                this.ContentTextBlock.Text = value;
                _content = value;
            }
        }

        /// <summary>
        /// Read only when Show or ShowDialog runs, which copies it into _entity.URL. Later changes
        /// do not reach the entity until the window is shown again.
        /// </summary>
        public string URL { get; set; }

        private UpdateEntity _entity = new UpdateEntity();

        /// <summary>
        /// true shows ShowImageGrid; false collapses it so it takes no layout space.
        /// </summary>
        public bool IsShowImage
        {
            set
            {
                this.ShowImageGrid.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Skin Skin
        {
            set
            {
                // Empty entries are skipped, and any exception silently stops the remaining steps,
                // as in the other dialogs.
                try
                {
                    if (!string.IsNullOrEmpty(value.SystemIconSource))
                    {
                        this.Icon = new BitmapImage(new Uri(value.SystemIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.CustomIconSource))
                    {
                        this.LogoImage.Source = new BitmapImage(new Uri(value.CustomIconSource, UriKind.Absolute));
                    }
                    if (!string.IsNullOrEmpty(value.TitleBackground))
                    {
                        this.TopGrid.Background = new SolidColorBrush(ColorUtils.Convert(value.TitleBackground));
                    }
                    if (!string.IsNullOrEmpty(value.FrameBackground))
                    {
                        this.BorderBrush = new SolidColorBrush(ColorUtils.Convert(value.FrameBackground));
                    }
                    if (!string.IsNullOrEmpty(value.ButtonStyle))
                    {
                        // Both download buttons share the style, and FindResource is called once
                        // for each button.
                        this.DownloadAutoButton.Style = this.FindResource(value.ButtonStyle) as Style;
                        this.DownloadManualButton.Style = this.FindResource(value.ButtonStyle) as Style;
                    }
                }
                catch
                {
                }
            }
        }

        #endregion

        internal DialogUpdate()
        {
            // CleanWindowScene uses named XAML elements, so it must come after
            // InitializeComponent. The progress subscription is made once per window instance.
            InitializeComponent();
            CleanWindowScene();
            InitializeUpdateEntity();
        }

        public void Show()
        {
            // Copying URL at show time makes both download paths use the value current at that
            // moment.
            this._entity.URL = this.URL;
            base.Show();
        }

        public void ShowDialog()
        {
            this._entity.URL = this.URL;
            base.ShowDialog();
        }

        #region 私有方法

        private void InitializeUpdateEntity()
        {
            this._entity.OnProgressChanged += (s, p) => 
            {
                WindowExtention.Refresh(this, () => 
                {
                    // p is treated as a percentage of the track's current width. For example, p =
                    // 40 with a 300-pixel track gives a 120-pixel bar.
                    this.ProgressbarGrid.Width = ((p) * (this.ProgressBackgroundGrid.ActualWidth) / 100);

                    // Completion opens the install prompt from inside this callback.
                    if (p >= 100)
                    {
                        AskInstall();
                    }
                });
            };
        }

        /// <summary>
        /// 安装提示
        /// </summary>
        private void AskInstall()
        {
            // DialogQuestion.Show is modal, so this call does not return until the prompt is
            // answered or closed.
            DialogQuestion dialog = DialogFactory.CreateDialog(typeof(DialogQuestion)) as DialogQuestion;
            dialog.Title = "自动更新";
            dialog.Content = "安装文件下载完成，点击“安装”进行新版本安装";
            dialog.ButtonCouple = new Tuple<string, string>("立即安装", "关闭");
            // Added alongside the dialog's own OK handler, which reports OK and closes it. Install
            // runs only when the first button is clicked.
            dialog.OKButton.Click += (s1, e1) => 
            {
                this.InstallButton_Click(null, null);
            };
            dialog.Show();
        }

        /// <summary>
        /// 关闭窗体 
        /// </summary>
        private void CloseDialog(DialogReturn returnV = DialogReturn.Cancel)
        {
            // Hides instead of closing, so the window and _entity survive and the same instance
            // can be shown again.
            this.Hide();
        }

        /// <summary>
        /// 清理窗口场景~目前默认额清理
        /// </summary>
        private void CleanWindowScene()
        {
            UpdateProgressTextBlock.Visibility = Visibility.Collapsed;
            UnZipProgressTextBlock.Visibility = Visibility.Collapsed;
        }
        #endregion

        #region 交还内部管理事件

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            {//Close窗体前回调。
                // Subscribers run before the window hides, while it is still visible.
                if (this.OnCloseButtonClick != null)
                {
                    this.OnCloseButtonClick();
                }
            }//Close窗体前回调。

            CloseDialog(DialogReturn.Cancel);
        }

        #endregion

        #region 下载逻辑
        /// <summary>
        /// 客户端手动下载
        /// </summary>
        private void DownloadManualButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to open the browser is swallowed and leaves the window unchanged.
                Network.OpenSiteByDefaultBrowser(this._entity.URL);
            }
            catch { }
        }

        /// <summary>
        /// 客户端自动下载
        /// </summary>
        private void DownloadAutoButton_Click(object sender, RoutedEventArgs e)
        {
            // Any OnProgressChanged updates the entity raises after this drive the bar and the
            // install prompt.
            this._entity.Update();
        }

        /// <summary>
        /// 安装按钮
        /// </summary>
        private void InstallButton_Click(object sender, RoutedEventArgs e)
        {
            // Also reached from the install prompt, which passes null for both sender and
            // arguments.
            this._entity.Install();
        }
        #endregion

        /// <summary>
        /// Opens a DialogError through the factory with the given code, message and optional
        /// exception.
        /// </summary>
        private void Error(int code, string content, Exception ex = null)
        {
            DialogError dialog = DialogFactory.CreateDialog(typeof(DialogError)) as DialogError;

            dialog.Code = code;
            dialog.Content = content;
            dialog.Exception = ex;

            dialog.Show();
        }
    }
}
