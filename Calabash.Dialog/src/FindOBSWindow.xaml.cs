/*
 * A WPF dialog that finds the install folders for up to five tool slots and keeps them in a JSON
 * file at the path it is given. The slots are classic OBS 32/64-bit, OBS Studio 32/64-bit and one
 * other 32-bit tool. The constructor reads the file into _sceneSettings, fills the five text boxes
 * and their has-flags, and starts a default background scan through FindOBSBLL when no usable slot
 * is filled. The scan reports progress and found folders through two callbacks, which are queued
 * onto the UI thread; each slot found for the first time fills its box and is saved at once.
 * Cancelling, finishing or closing goes through CancelButton_Click, which puts back folders
 * cleared before a full scan and saves. Closing then raises OnWindowClosed with the settings
 * object.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using LoadingIndicators.WPF;
using Calabash.Dialog.BLL;
using DanmuPro.BLL;
using Calabash.Dialog.Model;
using CalabashTools;

namespace Calabash.Dialog
{
    /// <summary>
    /// 查找OBS路径窗口
    /// </summary>
    public partial class FindOBSWindow : Window, IDialog
    {
        /// <summary>
        /// True when no scan is running. LoopDirectory sets it to false and CancelButton_Click sets
        /// it back to true. It controls the loading indicator and tells the completion handler and
        /// OnClosing whether the finishing steps still have to run. It is static, so every window
        /// of this type reads and writes the same flag.
        /// </summary>
        public static bool isStop = true;
        /// <summary>
        /// These five fields are a snapshot of the five boxes, taken by
        /// FullLocationLoopButton_Click just before it clears them. CancelButton_Click copies a
        /// snapshot value back into any box the scan left empty. They start empty, so nothing is
        /// put back unless a full scan was started first.
        /// </summary>
        private string defaultxOBSC86 = string.Empty;
        private string defaultxOBSC64 = string.Empty;
        private string defaultxOBSS86 = string.Empty;
        private string defaultxOBSS64 = string.Empty;
        private string defaultxOther86 = string.Empty;
        public bool isCopyCef = true;

        public Skin Skin
        {
            set { }
        }

        /// <summary>
        /// The order matters. InitializeComponent must create the named controls before anything
        /// touches them. The path must be stored before InitOBSPath reads the file.
        /// InitControlVisibility must run first because it sets is64BitOperatingSystem, which
        /// InitOBSPath uses to decide which slots count.
        /// </summary>
        internal FindOBSWindow(string sceneIniPath)
        {
            InitializeComponent();

            _sceneIniPath = sceneIniPath;

            InitControlVisibility();
            InitOBSPath();
        }

        /// <summary>
        /// On a 32-bit system both 64-bit rows are collapsed, so only the three x86 slots can be
        /// seen. The install button is always hidden here. The indicator follows the current value
        /// of the static isStop.
        /// </summary>
        private void InitControlVisibility()
        {
            this.is64BitOperatingSystem = PCInfoBLL.Is64BitOperatingSystem();

            OBSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            OBSSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;

            InstallOBSButton.Visibility = Visibility.Collapsed;

            RefreshLeftImage();
        }

        /// <summary>
        /// 初始化OBS安装位置
        /// </summary>
        private void InitOBSPath()
        {
            // If the file content does not deserialize, the method returns with _sceneSettings
            // still null. In that state no box is filled and no scan starts. SaveOBSLocation and
            // every TextChanged handler then return at once.
            _sceneSettings = SerializeJson<OBSDirectoryList>.Instance(FileIO.ReadFromFile(_sceneIniPath, false));
            if (_sceneSettings == null) return;

            LoadOBSLocation();

            // On a 64-bit system any of the five slots counts as found. On a 32-bit system only
            // the three x86 slots count. For example, a file with only OBSClassical.x64 filled
            // still starts the default scan on a 32-bit system.
            if (this.is64BitOperatingSystem)
            {
                if (!this.hasOBSC86 && !this.hasOBSC64 && !this.hasOBSS86 && !this.hasOBSS64 && !this.hasOther86)
                {
                    LoopDirectory(false);
                }
                else
                {
                    // At least one usable slot is already known, so the scan button is hidden and
                    // OK is offered instead of scanning.
                    DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    OKButton.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (!this.hasOBSC86 && !this.hasOBSS86 && !this.hasOther86)
                {
                    LoopDirectory(false);
                }
                else
                {
                    DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    OKButton.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Copies the trimmed text of all five boxes into _sceneSettings and rewrites the whole
        /// file from it, so a blank box is stored as an empty string. It is called after each new
        /// find, after most manual selections, on cancel, before a full scan and on close. Other
        /// code reads _sceneSettings as the last saved state.
        /// </summary>
        private void SaveOBSLocation()
        {
            if (_sceneSettings == null) return;

            this._sceneSettings.OBSClassical.x86 = this.OBSLocation86TextBox.Text.Trim();
            this._sceneSettings.OBSClassical.x64 = this.OBSLocation64TextBox.Text.Trim();
            this._sceneSettings.OBSStudio.x86 = this.OBSSLocation86TextBox.Text.Trim();
            this._sceneSettings.OBSStudio.x64 = this.OBSSLocation64TextBox.Text.Trim();
            this._sceneSettings.OtherClassical.x86 = this.OtherLocation86TextBox.Text.Trim();

            FileIO.Write2File(_sceneIniPath, SerializeJson<OBSDirectoryList>.ConvertJson(_sceneSettings), false);
        }

        /// <summary>
        /// The work is queued through the Dispatcher, so this can be called from any thread. isStop
        /// is read when the queued work runs, not when the call is made.
        /// </summary>
        private void RefreshLeftImage()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                LoopLoadingIndicator.Visibility = isStop ? Visibility.Collapsed : Visibility.Visible;
            }));
        }

        /// <summary>
        /// The flags are computed from the trimmed box text. A value that is only whitespace
        /// therefore counts as missing, even though the box shows it unchanged.
        /// </summary>
        private void LoadOBSLocation()
        {
            this.OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            this.OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            this.OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            this.OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            this.OtherLocation86TextBox.Text = _sceneSettings.OtherClassical.x86;

            this.hasOBSC86 = !string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim());
            this.hasOBSC64 = !string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim());
            this.hasOBSS86 = !string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim());
            this.hasOBSS64 = !string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim());
            this.hasOther86 = !string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim());

            RefreshControlContent();
        }

        /// <summary>
        /// 刷新控件内容与状态
        /// </summary>
        /// <param name="b">有OBS路径</param>
        private void RefreshControlContent(bool b = false)
        {
            // hasOBS is true when the caller passes true or when any box has non-blank text.
            // Passing true forces the found title and image even while every box is empty; the
            // scan callbacks and the completion handler use this.
            bool hasOBS = b;
            if (!string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim()))
            {
                hasOBS = true;
            }

            TitleTextBlock.Text = hasOBS ? ("" + CalabashTools.Encrypt.TEXT("点击确定自动安装对应插件")) : ("" + CalabashTools.Encrypt.TEXT("未发现OBS安装位置"));

            RefreshLoopImageByHasOBS(hasOBS);
        }

        /// <summary>
        /// The image is chosen from the hasOBS value captured in the lambda: pic_2 when found,
        /// pic_1 otherwise. The relative URI is resolved by WPF when the queued work runs on the UI
        /// thread.
        /// </summary>
        private void RefreshLoopImageByHasOBS(bool hasOBS)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                LoopImage.Source = new BitmapImage(new Uri(CalabashTools.Encrypt.TEXT("Images/findOBS/") + (hasOBS ? CalabashTools.Encrypt.TEXT("pic_2.png") : CalabashTools.Encrypt.TEXT("pic_1.png")), UriKind.Relative));
            }));
        }

        /// <summary>
        /// Uses the same two images as RefreshLoopImageByHasOBS, but keyed on the static isStop as
        /// it stands when the queued work runs. LoopDirectory calls this right after setting isStop
        /// to false, so a running scan shows pic_1.
        /// </summary>
        private void RefreshLoopImageByIsStop()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                LoopImage.Source = new BitmapImage(new Uri(CalabashTools.Encrypt.TEXT("Images/findOBS/") + (isStop ? CalabashTools.Encrypt.TEXT("pic_2.png") : CalabashTools.Encrypt.TEXT("pic_1.png")), UriKind.Relative));
            }));
        }

        /// <summary>
        /// 循环执行扫描文件夹的操作
        /// </summary>
        /// <param name="isFull">从最外层文件夹开始</param>
        private void LoopDirectory(bool isFull)
        {
            // Swaps the button rows and locks the location grid and the full-scan button while the
            // worker runs. The callbacks write into the boxes during this time. Only the
            // completion handler re-enables FullLocationLoopButton.
            this.FunctionButtonWrapPanel.Visibility = Visibility.Collapsed;
            this.CancelButtonWrapPanel.Visibility = Visibility.Visible;
            this.OBSLocationGrid.IsEnabled = false;
            this.FullLocationLoopButton.IsEnabled = false;

            this.TitleTextBlock.Text = "" + CalabashTools.Encrypt.TEXT("扫描中...");
            this.LocationLoopTextBox.Text = "" + CalabashTools.Encrypt.TEXT("");

            // isStop must be false before the two refresh calls so the indicator and image show
            // the scanning state. It must also be false before the worker starts, or the
            // completion handler would skip its cancel step.
            isStop = false;
            RefreshLeftImage();
            RefreshLoopImageByIsStop();

            // DoWork runs on a thread-pool thread, so both callbacks below queue their UI work
            // through the Dispatcher. The worker is started from the UI thread, so
            // BackgroundWorker raises RunWorkerCompleted back on that thread, and the completion
            // handler may touch controls directly.
            BackgroundWorker bw = new BackgroundWorker();

            bw.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs e)
            {
                // isFull selects the full or the default search in FindOBSBLL. Both searches get
                // the same progress and found-folder callbacks.
                if (isFull)
                    FindOBSBLL.LoopFullDirectory(SetLoopProcess, SetFindedOBSLocation);
                else
                    FindOBSBLL.LoopDefaultDirectory(SetLoopProcess, SetFindedOBSLocation);
            });

            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs e)
            {
                // isStop is still false only when the search ended by itself rather than through a
                // cancel. In that case the cancel path runs, which puts back cleared folders,
                // saves and refreshes.
                if (!isStop)
                    CancelButton_Click(null, null);

                this.FunctionButtonWrapPanel.Visibility = Visibility.Visible;
                this.CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
                this.OBSLocationGrid.IsEnabled = true;
                this.FullLocationLoopButton.IsEnabled = true;

                // This test uses all five flags on both 32-bit and 64-bit systems. The not-found
                // branch shows the default-scan button again so the user can retry.
                if (!this.hasOBSC86 && !this.hasOBSC64 && !this.hasOBSS86 && !this.hasOBSS64 && !this.hasOther86)
                {
                    TitleTextBlock.Text = "" + CalabashTools.Encrypt.TEXT("未发现OBS安装位置");
                    LocationLoopTextBox.Text = "" + CalabashTools.Encrypt.TEXT("搜索完毕");

                    DefaultLocationLoopButton.Visibility = Visibility.Visible;
                }
                else
                {
                    TitleTextBlock.Text = "" + CalabashTools.Encrypt.TEXT("点击确定自动安装对应插件");
                    LocationLoopTextBox.Text = "" + CalabashTools.Encrypt.TEXT("搜索完毕");

                    DefaultLocationLoopButton.Visibility = Visibility.Collapsed;

                    // Passing true forces the found title and pic_2 after a successful search.
                    RefreshControlContent(true);
                }
            });

            bw.RunWorkerAsync();
        }

        /// <summary>
        /// This is handed to FindOBSBLL as the progress callback and may be called off the UI
        /// thread, so the update is queued. Text longer than 56 characters keeps only its last 56
        /// characters, with the "..." text in front; keeping the end shows the deepest folder. An
        /// 80-character path drops its first 24 characters, while a path of exactly 56 characters
        /// is shown unchanged.
        /// </summary>
        public void SetLoopProcess(string s)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                this.LocationLoopTextBox.Text = s;

                if (this.LocationLoopTextBox.Text.Length > 56)
                {
                    this.LocationLoopTextBox.Text = CalabashTools.Encrypt.TEXT("...") + this.LocationLoopTextBox.Text.Substring(this.LocationLoopTextBox.Text.Length - 56);
                }
            }));
        }

        /// <summary>
        /// Runs on the UI thread through the Dispatcher. The first folder reported for a slot wins,
        /// and later reports for a slot whose flag is already set are ignored. Each new find forces
        /// the found title and is written to the file at once rather than only on close.
        /// </summary>
        private void SetFindedOBSLocation(FindOBSBLL.FindedDirectory f)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
            {
                switch (f.type)
                {
                    case FindOBSBLL.Type.xOBSC86:
                        if (!hasOBSC86)
                        {
                            this.OBSLocation86TextBox.Text = f.path;
                            this.hasOBSC86 = true;
                            RefreshControlContent(true);
                            SaveOBSLocation();
                        }
                        break;

                    case FindOBSBLL.Type.xOBSC64:
                        if (!hasOBSC64)
                        {
                            this.OBSLocation64TextBox.Text = f.path;
                            this.hasOBSC64 = true;
                            RefreshControlContent(true);
                            SaveOBSLocation();
                        }
                        break;

                    case FindOBSBLL.Type.xOBSS86:
                        if (!hasOBSS86)
                        {
                            OBSSLocation86TextBox.Text = f.path;
                            this.hasOBSS86 = true;
                            RefreshControlContent(true);
                            SaveOBSLocation();
                        }
                        break;

                    case FindOBSBLL.Type.xOBSS64:
                        if (!hasOBSS64)
                        {
                            OBSSLocation64TextBox.Text = f.path;
                            this.hasOBSS64 = true;
                            RefreshControlContent(true);
                            SaveOBSLocation();
                        }
                        break;

                    case FindOBSBLL.Type.xOther86:
                        if (!hasOther86)
                        {
                            OtherLocation86TextBox.Text = f.path;
                            this.hasOther86 = true;
                            RefreshControlContent(true);
                            SaveOBSLocation();
                        }
                        break;
                }

                //若已发现对应的OBS, 自动退出扫描
                if (!is64BitOperatingSystem && hasOBSC86 && hasOBSS86 && hasOther86)
                    CancelButton_Click(null, null);
                // On a 64-bit system both 64-bit slots must be filled as well before the scan is
                // stopped early. Cancel sets isStop to true, so the completion handler later skips
                // its own cancel call.
                if (is64BitOperatingSystem && hasOBSC86 && hasOBSC64 && hasOBSS86 && hasOBSS64 && hasOther86)
                    CancelButton_Click(null, null);
            }));
        }

        /// <summary>
        /// 窗口头部鼠标拖动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws when the left mouse button is not pressed. The exception is logged
            // at DEBUG level instead of being raised.
            try
            {
                this.DragMove();
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, CalabashTools.Log.LogType.DEBUG);
            }
        }

        /// <summary>
        /// 处理消息
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The HwndSource exists only once the native window handle has been created, so the
            // message hook can be added here but not in the constructor.
            base.OnSourceInitialized(e);
            HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (hwndSource != null)
            {
                hwndSource.AddHook(WndProc);
            }
        }

        /// <summary>
        /// When this window receives WM_CALL_SAVE it closes through OKButton_Click, so OnClosing
        /// saves the boxes and raises OnWindowClosed. Any other message is ignored. handled is left
        /// false and zero is returned, so WPF still processes every message normally.
        /// </summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_CALL_SAVE = 0x403;

            switch (msg)
            {
                case WM_CALL_SAVE:
                    OKButton_Click(null, null);
                    break;
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing runs OnClosing, which stops any scan, saves and notifies the listener.
            this.Close();
        }

        /// <summary>
        /// 当窗口关闭时
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Stops a running scan and refills the slots it left empty, then saves the five boxes
            // on every close, whether from the close button, OK or the outside message, and hands
            // the settings to the listener. The close is never cancelled here.
            if (!isStop)
                CancelButton_Click(null, null);

            SaveOBSLocation();

            // The listener gets the same _sceneSettings instance that was just saved. It is null
            // when the file could not be deserialized.
            if (OnWindowClosed != null)
            {
                OnWindowClosed(_sceneSettings);
            }
        }

        /// <summary>
        /// Signature of the OnWindowClosed handler, which receives the settings as they stand after
        /// the closing save.
        /// </summary>
        public delegate void WindowClosed(OBSDirectoryList sceneSetting);

        public event WindowClosed OnWindowClosed;

        /// <summary>
        /// 从默认位置开始扫描
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DefaultLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            // Boxes and flags are not cleared here, so SetFindedOBSLocation skips every slot that
            // is already filled and only fills empty ones.
            this.LoopDirectory(false);
        }

        private void InstallOBSButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 以确定关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing is enough, because OnClosing does the saving.
            this.Close();
        }

        /// <summary>
        /// 停止扫描
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // This is reached from the cancel button, from scan completion, from the early stop
            // when every slot is found, and from OnClosing. Setting isStop first makes later
            // completion and close checks skip a second pass. FullLocationLoopButton is not
            // re-enabled here.
            isStop = true;
            this.CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
            this.FunctionButtonWrapPanel.Visibility = Visibility.Visible;
            this.OBSLocationGrid.IsEnabled = true;

            // This puts back a folder cleared by a full scan when the scan found nothing new for
            // that slot. For example, if the box held a folder before the full scan and stays
            // empty, the snapshot value is restored and the flag is set. If the scan filled the
            // box, the snapshot value is dropped.
            if (string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSC86))
            {
                this.OBSLocation86TextBox.Text = this.defaultxOBSC86;
                this.hasOBSC86 = true;
            }

            if (string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSC64))
            {
                this.OBSLocation64TextBox.Text = this.defaultxOBSC64;
                this.hasOBSC64 = true;
            }

            if (string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSS86))
            {
                this.OBSSLocation86TextBox.Text = this.defaultxOBSS86;
                this.hasOBSS86 = true;
            }

            if (string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOBSS64))
            {
                this.OBSSLocation64TextBox.Text = this.defaultxOBSS64;
                this.hasOBSS64 = true;
            }

            if (string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(this.defaultxOther86))
            {
                this.OtherLocation86TextBox.Text = this.defaultxOther86;
                this.hasOther86 = true;
            }

            // The restored values are saved first. Then the title and image are recomputed from
            // the box text alone, because the default argument is false.
            SaveOBSLocation();
            RefreshControlContent();
            RefreshLeftImage();

            if (this.hasOBSC86 || this.hasOBSC64 || this.hasOBSS86 || this.hasOBSS64 || this.hasOther86)
            {
                SetLoopProcess("" + CalabashTools.Encrypt.TEXT("搜索完毕"));
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                SetLoopProcess("" + CalabashTools.Encrypt.TEXT("搜索完毕"));
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Snapshots the untrimmed box text so a cancel can restore it. It then clears every box
        /// and flag, so each slot accepts the first folder the full search reports. The file is
        /// saved with all slots empty before the scan starts.
        /// </summary>
        private void FullLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            defaultxOBSC86 = OBSLocation86TextBox.Text;
            defaultxOBSC64 = OBSLocation64TextBox.Text;
            defaultxOBSS86 = OBSSLocation86TextBox.Text;
            defaultxOBSS64 = OBSSLocation64TextBox.Text;
            defaultxOther86 = OtherLocation86TextBox.Text;

            this.OBSLocation86TextBox.Text = "";
            this.OBSLocation64TextBox.Text = "";
            this.OBSSLocation86TextBox.Text = "";
            this.OBSSLocation64TextBox.Text = "";
            this.OtherLocation86TextBox.Text = "";
            this.hasOBSC86 = false;
            this.hasOBSC64 = false;
            this.hasOBSS86 = false;
            this.hasOBSS64 = false;
            this.hasOther86 = false;

            SaveOBSLocation();
            this.LoopDirectory(true);
        }

        /// <summary>
        /// 自动查找32位OBS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            // A blank value, a folder that FileIO.IsSecurityAccessFolder rejects, or a folder
            // without OBS.exe is replaced by the last saved value, not by the previous text. An
            // accepted value is trimmed but not saved and does not set hasOBSC86.
            if (_sceneSettings == null) return;
            string filePath = OBSLocation86TextBox.Text;

            if (string.IsNullOrWhiteSpace(filePath))
            {
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            }
            else
            {
                if (!FileIO.IsSecurityAccessFolder(filePath))
                {
                    OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
                }
                else
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(filePath, CalabashTools.Encrypt.TEXT("OBS.exe"))))
                    {
                        OBSLocation86TextBox.Text = filePath.Trim();

                        DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                        OKButton.Visibility = Visibility.Visible;
                        InstallOBSButton.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // Mode true shows the warning modally, so the box is reverted only after
                        // the user dismisses it.
                        Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);

                        OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
                    }
                }
            }
        }

        /// <summary>
        /// 选择32位OBS
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            // BrowseFolder starts at the current box text. An empty result or the same folder
            // changes nothing. A folder already stored in any of the five saved slots is refused
            // before the OBS.exe check.
            string oldPath = this.OBSLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (string.IsNullOrEmpty(selectedPath))
                return;
            if (selectedPath.Equals(oldPath))
                return;

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径", "提示");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, CalabashTools.Encrypt.TEXT("OBS.exe"))))
            {
                this.OBSLocation86TextBox.Text = selectedPath.Trim();
                SaveOBSLocation();

                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开32位OBS位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOBSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty string is refused; the raw box text is passed on as is.
            string path = this.OBSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现32位OBS", "提示");
            }
        }

        /// <summary>
        /// Same checks as the 32-bit classic handler, reverting to the saved OBSClassical.x64
        /// value.
        /// </summary>
        private void OBSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            if (_sceneSettings == null) return;
            string filePath = OBSLocation64TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            }
            else
            {
                if (!FileIO.IsSecurityAccessFolder(filePath))
                {
                    OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
                }
                else
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(filePath, CalabashTools.Encrypt.TEXT("OBS.exe"))))
                    {
                        OBSLocation64TextBox.Text = filePath.Trim();

                        DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                        OKButton.Visibility = Visibility.Visible;
                        InstallOBSButton.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);

                        OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the 32-bit classic selection. An accepted folder is not saved here, though;
        /// it reaches the file at the next SaveOBSLocation call, which may be a cancel, a new find,
        /// another selection or closing the window.
        /// </summary>
        private void OBSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = this.OBSLocation64TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (string.IsNullOrEmpty(selectedPath))
                return;
            if (selectedPath.Equals(oldPath))
                return;

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径", "提示");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, CalabashTools.Encrypt.TEXT("OBS.exe"))))
            {
                this.OBSLocation64TextBox.Text = selectedPath.Trim();

                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
                InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开64位OBS位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOBSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty string is refused; the raw box text is passed on as is.
            string path = this.OBSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现64位OBS", "提示");
            }
        }

        /// <summary>
        /// Checks for obs32.exe and reverts to the saved OBSStudio.x86 value.
        /// </summary>
        private void OBSSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            if (_sceneSettings == null) return;
            string filePath = OBSSLocation86TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            }
            else
            {
                if (!FileIO.IsSecurityAccessFolder(filePath))
                {
                    OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
                }
                else
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(filePath, CalabashTools.Encrypt.TEXT("obs32.exe"))))
                    {
                        OBSSLocation86TextBox.Text = filePath.Trim();

                        DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                        OKButton.Visibility = Visibility.Visible;
                        InstallOBSButton.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);

                        OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the classic selection, with obs32.exe as the required file. The warning is
        /// modal and shows an example folder layout.
        /// </summary>
        private void OBSSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = this.OBSSLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (string.IsNullOrEmpty(selectedPath))
                return;
            if (selectedPath.Equals(oldPath))
                return;

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径", "提示");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, CalabashTools.Encrypt.TEXT("obs32.exe"))))
            {
                this.OBSSLocation86TextBox.Text = selectedPath.Trim();
                SaveOBSLocation();

                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\32bit\"这样的路径", "手动选择文件夹", true);
            }
        }

        private void OpenOBSSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty string is refused; the raw box text is passed on as is.
            string path = this.OBSSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现32位OBS Studio", "提示");
            }
        }

        /// <summary>
        /// Checks for obs64.exe and reverts to the saved OBSStudio.x64 value.
        /// </summary>
        private void OBSSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            if (_sceneSettings == null) return;
            string filePath = OBSSLocation64TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            }
            else
            {
                if (!FileIO.IsSecurityAccessFolder(filePath))
                {
                    OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
                }
                else
                {
                    if (System.IO.File.Exists(System.IO.Path.Combine(filePath, CalabashTools.Encrypt.TEXT("obs64.exe"))))
                    {
                        OBSSLocation64TextBox.Text = filePath.Trim();

                        DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                        OKButton.Visibility = Visibility.Visible;
                        InstallOBSButton.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);

                        OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
                    }
                }
            }
        }

        /// <summary>
        /// Requires obs64.exe and saves an accepted folder. A rejected folder gets a non-modal
        /// warning.
        /// </summary>
        private void OBSSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = this.OBSSLocation64TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (string.IsNullOrEmpty(selectedPath))
                return;
            if (selectedPath.Equals(oldPath))
                return;

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径", "提示");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, CalabashTools.Encrypt.TEXT("obs64.exe"))))
            {
                this.OBSSLocation64TextBox.Text = selectedPath.Trim();
                SaveOBSLocation();

                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\64bit\"这样的路径", "手动选择文件夹", false);
            }
        }

        private void OpenOBSSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty string is refused; the raw box text is passed on as is.
            string path = this.OBSSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现64位OBS Studio", "提示");
            }
        }

        /// <summary>
        /// The folder is accepted when either of the two executables named below exists in it. A
        /// rejected folder gets a non-modal warning.
        /// </summary>
        private void OtherLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = this.OtherLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (string.IsNullOrEmpty(selectedPath))
                return;
            if (selectedPath.Equals(oldPath))
                return;

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径", "提示");
                return;
            }

            string exe1 = System.IO.Path.Combine(selectedPath, CalabashTools.Encrypt.TEXT("PandaTool.exe")); //熊猫
            string exe2 = System.IO.Path.Combine(selectedPath, CalabashTools.Encrypt.TEXT("Haibo.exe")); //海波

            bool ok = false;

            if (System.IO.File.Exists(exe1))
                ok = true;

            if (System.IO.File.Exists(exe2))
                ok = true;

            if (selectedPath != string.Empty & ok)
            {
                this.OtherLocation86TextBox.Text = selectedPath.Trim();
                SaveOBSLocation();

                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", false);
            }
        }

        private void OpenOtherLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            // Only an empty string is refused; the raw box text is passed on as is.
            string path = this.OtherLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现其他类型的直播工具", "提示");
            }
        }

        //判断路径是否已存在
        private bool isExistPath(string selectedPath)
        {
            // Compares against the five saved values, not the box text, using string.Equals, which
            // is ordinal and case-sensitive. A path that differs only in letter case or a trailing
            // separator is therefore not treated as a duplicate. A slot whose saved value is null
            // never matches.
            bool isExist = false;

            if (selectedPath.Equals(_sceneSettings.OBSClassical.x86))
                isExist = true;

            if (selectedPath.Equals(_sceneSettings.OBSClassical.x64))
                isExist = true;

            if (selectedPath.Equals(_sceneSettings.OBSStudio.x86))
                isExist = true;

            if (selectedPath.Equals(_sceneSettings.OBSStudio.x64))
                isExist = true;

            if (selectedPath.Equals(_sceneSettings.OtherClassical.x86))
                isExist = true;

            return isExist;
        }

        private void Tip(string content, string title = "提示")
        {
            // The dialog comes from DialogFactory and is shown non-modally, so the caller
            // continues at once.
            DialogTip dialog = DialogFactory.CreateDialog(typeof(DialogTip)) as DialogTip;
            dialog.Title = title;
            dialog.Content = content;
            dialog.Show();
        }

        private void Warning(string content, string title = "警告", bool mode = false)
        {
            // When mode is true the warning blocks through ShowDialog until it is closed.
            // Otherwise it is shown non-modally and the caller continues.
            DialogWarning dialog = DialogFactory.CreateDialog(typeof(DialogWarning)) as DialogWarning;
            dialog.Title = title;
            dialog.Content = content;
            if (mode)
            {
                dialog.ShowDialog();
                return;
            }
            dialog.Show();
        }

        #region Variables
        /// <summary>
        /// Holds the last saved state. It is null when the file did not deserialize, which makes
        /// saving and the TextChanged handlers do nothing.
        /// </summary>
        OBSDirectoryList _sceneSettings;
        string _sceneIniPath;

        bool is64BitOperatingSystem;
        /// <summary>
        /// Each flag becomes true when its slot gets a path from the file, a scan find or a cancel
        /// restore. Only a full scan clears them. Manual selection and the TextChanged handlers
        /// never change these flags.
        /// </summary>
        bool hasOBSC86;
        bool hasOBSC64;
        bool hasOBSS86;
        bool hasOBSS64;
        bool hasOther86;
        #endregion

        /// <summary>
        /// The IDialog call opens the window non-modally.
        /// </summary>
        void IDialog.Show()
        {
            Show();
        }
    }
}
