/*
 * Splash window that shows a cached advertisement image and a progress bar driven by weighted
 * startup work registered through Add. At construction the ad list is read from a local JSON
 * cache. Show wires progress events, displays the cached images, starts the DriveWidget and then
 * fetches the ad list from RequestURL in the background. Fetched images are downloaded into the
 * images folder and the list is written back to the cache, so new ads appear on a later
 * construction rather than in the running window. Closing the window or calling StopTask stops the
 * driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.IO;
using Calabash.Dialog.Model;
using Calabash.Dialog.Splash.Core;
using CalabashTools;
using System.Threading.Tasks;
using ReportProcess;
using DanmuPro.Model;

namespace Calabash.Dialog
{
    /// <summary>
    /// DialogSplash.xaml 的交互逻辑, 一期支持Image格式广告
    /// </summary>
    public partial class DialogSplash : Window, IDialog
    {
        #region 成员
        #region 静态成员
        /// <summary>
        /// Relative folder created at construction; downloads are saved in this folder under
        /// DirectoryBLL.CurrentDirectory.
        /// </summary>
        private const string IMAGES_DIR = "images";
        /// <summary>
        /// Read at construction and rewritten after a list with a different version is fetched.
        /// </summary>
        private const string CACHE_FILENAME = "splash_cache.json";
        #endregion

        #region 字段
        /// <summary>
        /// 缓存本地显示列表实例
        /// </summary>
        SplashDisplayModel _localModel;

        /// <summary>
        /// 驱动
        /// </summary>
        DriveWidget _drive = new DriveWidget();
        #endregion

        #region 事件
        /// <summary>
        /// InitializeEvent forwards these from the driver, copying the handlers attached at that
        /// moment. Subscribe before Show, because handlers added later are not forwarded.
        /// </summary>
        public event ProgressChangedHandler OnProgressChanged;
        public event ProgressChangedHandler OnProgressCompleted;
        #endregion

        #region 属性
        /// <summary>
        /// 进度条单元
        /// </summary>
        public int ProgressUnit
        {
            set
            {
                _drive.ProgressUnit = value;
            }
        }
        #endregion
        #endregion

        #region 方法
        internal DialogSplash()
        {
            InitializeDisplayModel();
            InitializeComponent();

            CalabashTools.DirectoryBLL.CreateFolder(IMAGES_DIR, FileAttributes.Normal);
        }

        public void Add(Delegate handler, int weight)
        {
            // Each handler and its weight go to the driver, which Show starts.
            _drive.Add(handler, weight);
        }

        #region IDialog
        #region 属性
        /// <summary>
        /// Ignores any value; the look comes from the cached ad data.
        /// </summary>
        public Skin Skin { set { } }

        public string RequestURL { get; set; }
        #endregion

        #region 操作
        public void Show()
        {
            // Order: events are wired before the driver starts so no progress update is missed.
            // Then the cached ad is shown, the window is shown, the driver is started, and finally
            // the fresh ad request runs, which only affects the cache.
            InitializeEvent();

            RefreshSplashDisplasyAsync();

            base.Show();

            _drive.Start();

            RequestSplashDisplayAsync();
        }

        public void StopTask()
        {
            _drive.Stop();
        }
        #endregion
        #endregion

        #region 默认回调
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            _drive.Stop();
        }
        #endregion

        #region 助手
        /// <summary>
        /// 从本地缓存文件初始化广告数据模型 
        /// </summary>
        private void InitializeDisplayModel()
        {
            _localModel = SerializeJson<SplashDisplayModel>
                .Instance(CalabashTools.FileIO.ReadFromFile(CACHE_FILENAME, false));
        }

        /// <summary>
        /// 刷新广告显示界面
        /// </summary>
        private void RefreshSplashDisplasyAsync()
        {
            // Clearing _localModel when the cache is unusable also makes RequestSplashDisplayAsync
            // skip the version comparison and always store the fetched list.
            if (_localModel == null || 0 == _localModel.List.Count || !CalabashTools.FileIO.ExistFile(_localModel.List.First().Image))
            {
                _localModel = null;
                return;
            }

            if (0 < _localModel.List.Count)
            {
                // The first image is shown at once so the window does not open empty.
                SplashDisplayImage.Source = new BitmapImage(new Uri(_localModel.List.First().Image, UriKind.Absolute));
            }

            // Each cell's update is queued on the UI thread through Refresh, in list order and
            // with no pause. As a result, the last cell's image, size and bar colour are what
            // remain visible.
            Task.Factory.StartNew(() =>
            {
                foreach (var cell in _localModel.List)
                {
                    this.Refresh(() =>
                    {
                        SplashDisplayImage.Source = new BitmapImage(new Uri(cell.Image, UriKind.Absolute));

                        SplashDisplayImage.Width = cell.Width;
                        SplashDisplayImage.Height = cell.Height;

                        SplashDisplayGrid.Width = cell.Width;
                        SplashDisplayGrid.Height = cell.Height;

                        System.Windows.Media.Color c = new Color();
                        c = ColorUtils.Convert(cell.ProgressbarBG);
                        ProgressbarGrid.Background = new SolidColorBrush(c);
                    });
                }
            });
        }


        private void InitializeEvent()
        {
            _drive.OnProgressChanged += OnProgressChanged;
            _drive.OnProgressCompleted += OnProgressCompleted;
            // Also resizes the bar on every progress event.
            _drive.OnProgressChanged += new ProgressChangedHandler((object sender, double percent) =>
            {
                RefreshProgressbar(percent);
            });
        }

        private void RefreshProgressbar(double percent)
        {
            this.Refresh(() =>
            {
                double width = ProgressBackgroundGrid.ActualWidth;
                // The bar's width is a share of the background's rendered width, with percent
                // taken as 0 to 100; percent 40 on a 300-wide background gives 120.
                ProgressbarGrid.Width = percent * width / 100.0;
            });
        }

        /// <summary>
        /// 异步请求广告服务器，显示新广告，无线程限制
        /// </summary>
        private void RequestSplashDisplayAsync()
        {
            new TaskFactory().StartNew(() =>
            {
                // With no RequestURL nothing is fetched and the cache is left as it is.
                if (string.IsNullOrEmpty(RequestURL))
                {
                    return;
                }

                string responseText = Network.HttpGetConnectToServer(RequestURL, 15000);
                SplashDisplayModel model = SerializeJson<SplashDisplayModel>.Instance(responseText);
                if (model == null)
                {
                    return;
                }

                // An equal Version means nothing new. A different version replaces the cache even
                // if the list itself is the same.
                if (_localModel != null && model.Version == _localModel.Version)
                {
                    return;
                }

                foreach (var cell in model.List)
                {
                    if (cell == null)
                    {
                        continue;
                    }

                    // Each file is named after the current millisecond stamp, as <stamp>.jpg, in
                    // the images folder.
                    string timestamp = CalabashTools.DateTimeBLL.CurrentMillisStamp().ToString();
                    string path = Path.Combine(DirectoryBLL.CurrentDirectory, IMAGES_DIR, string.Format("{0}.jpg", timestamp));
                    if (Network.DownloadImage(cell.Image, path))
                    {
                        // Only a successful download rewrites Image to the local path and sets
                        // Downloaded. A failed one keeps the remote address.
                        cell.Image = path;
                        cell.Downloaded = true;
                    }
                }

                try
                {
                    // Write failures are swallowed; the running window is not updated either way.
                    FileIO.Write2File(CACHE_FILENAME, SerializeJson<SplashDisplayModel>.ConvertJson(model), false);
                }
                catch (Exception)
                {
                }
            });
        }
        #endregion

        #region 左键打开 OBS 下载页
        private void SplashDisplayImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a fixed download page in the default browser, then reports the click.
            Network.OpenSiteByDefaultBrowser(@"https://www.streamtool.example/download/danmloading.php");

            //上报广告点击事件
            ReportMessage.GetInstance().SendSplashClick();
        }
        #endregion
        #endregion
    }
}
