/*
 * Lets the user find, check and choose the install folders for five slots: classic x86 and x64,
 * studio x86 and x64, and one "other" x86 slot. The slots are kept in a JSON list file that is
 * loaded into `_sceneSettings` when the window is built and rewritten after scan hits, folder
 * choices, cancels and on close. If no applicable slot is filled, the constructor starts a
 * background scan through FindOBSBLL, and its progress and hit callbacks are passed back to the UI
 * thread through the Dispatcher. The text boxes, the has-flags and the model describe the same
 * slots and are kept in step by LoadOBSLocation, SaveOBSLocation and CancelButton_Click. Closing
 * saves the list, may hand it to OBSPluginsBLL, and raises OnWindowClosed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Log;
using DanmuPro.Obj;

namespace DanmuPro
{
    public partial class FindOBSWindow : Window
    {
        /// <summary>
        /// Static, so every instance of this window shares one flag. LoopDirectory clears it and
        /// CancelButton_Click and the scan's end set it; RefreshLeftImage and RefreshLoopImageByIsStop read it to
        /// choose what to show.
        /// </summary>
        public static bool isStop { get { return global::Calabash.Dialog.FindOBSWindow.isStop; } set { global::Calabash.Dialog.FindOBSWindow.isStop = value; } }

        /// <summary>
        /// Set in InitControlVisibility; every logging call checks it for null first, so logging is
        /// skipped if Logger.Instance returns nothing.
        /// </summary>
        private Logger _logger;

        /// <summary>
        /// Replaced with the runtime full type name in InitControlVisibility, so this literal is
        /// only the value before that runs.
        /// </summary>
        private string _typeFullName = "FindOBSWindow";

        /// <summary>
        /// The in-memory copy of the list file and the value passed to OBSPluginsBLL and
        /// OnWindowClosed. SaveOBSLocation checks it for null. isExistPath and the TextChanged
        /// handlers read its slot values directly, so they rely on the file having been loaded.
        /// </summary>
        private Calabash.Dialog.Model.OBSDirectoryList _sceneSettings;

        //OBS位置
        private bool is64BitOperatingSystem = false;
        /// <summary>
        /// One flag per slot, true once that slot holds a path. SetFindedOBSLocation uses them to
        /// keep only the first scan hit for each slot. FullLocationLoopButton_Click clears them all
        /// before a full scan, and CancelButton_Click sets them again when it restores a value.
        /// </summary>
        private bool hasOBSC86 = false;
        private bool hasOBSC64 = false;
        private bool hasOBSS86 = false;
        private bool hasOBSS64 = false;
        private bool hasOther86 = false;

        /// <summary>
        /// Snapshot of the five text boxes taken just before a full scan clears them.
        /// CancelButton_Click copies each one back only into a slot the scan left empty, so a full
        /// scan can add new paths without losing previously known ones.
        /// </summary>
        private string defaultxOBSC86 = string.Empty;
        private string defaultxOBSC64 = string.Empty;
        private string defaultxOBSS86 = string.Empty;
        private string defaultxOBSS64 = string.Empty;
        private string defaultxOther86 = string.Empty;

        /// <summary>
        /// 关闭窗口时是否处理OBS插件
        /// </summary>
        public bool isCopyCef = true;

        /// <summary>
        /// InitControlVisibility must run before InitOBSPath, because InitOBSPath reads
        /// is64BitOperatingSystem and _logger, which InitControlVisibility sets.
        /// </summary>
        public FindOBSWindow()
        {
            InitializeComponent();
            this.ShieldingAlt();
            InitControlVisibility();
            InitOBSPath();
        }

        /// <summary>
        /// 初始化控件默认显示
        /// </summary>
        private void InitControlVisibility()
        {
            // Gives log entries the real runtime type name, including the namespace.
            _typeFullName = this.GetType().FullName;
            _logger = Logger.Instance();

            //CPU架构检测
            is64BitOperatingSystem = PCInfoBLL.Is64BitOperatingSystem();
            //显示对应的选项框架
            OBSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            // On a 32-bit system both 64-bit rows are collapsed. Only the three x86 slots then
            // matter for the "anything found" checks in InitOBSPath and SetFindedOBSLocation.
            OBSSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            //目前不支持自动安装OBS
            InstallOBSButton.Visibility = Visibility.Collapsed;

            //剪头：旋转状态
            RefreshLeftImage();
        }

        /// <summary>
        /// 初始化OBS路径
        /// </summary>
        private void InitOBSPath()
        {
            // Reads the list file and deserializes it. If the result is null, nothing is loaded
            // and no automatic scan starts, so the window opens with empty boxes.
            _sceneSettings = CalabashTools.SerializeJson<Calabash.Dialog.Model.OBSDirectoryList>.Instance(CalabashTools.FileIO.ReadFromFile(DanmuConfig.OBSLIST_PATH));
            if (_sceneSettings != null)
            {

                // Fills the text boxes and has-flags from the model before the checks below read
                // those flags.
                LoadOBSLocation();

                // Which slots count depends on bitness. Example: on a 64-bit system where only the
                // studio x64 path is saved, hasOBSS64 is true, so no scan runs and the OK button
                // is shown at once.
                if (is64BitOperatingSystem)
                {
                    if (!hasOBSC86 && !hasOBSC64 && !hasOBSS86 && !hasOBSS64 && !hasOther86)
                    {
                        // No applicable slot is known, so a default-location scan (isFull = false)
                        // starts right away while the window is being constructed.
                        if (_logger != null) _logger.LogFindOBSInfo(string.Format("正在进行默认定位"), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                        LoopDirectory(false);
                    }
                    else
                    {
                        // A saved path already exists, so the window offers OK instead of another
                        // default scan.
                        DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                        OKButton.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    // On 32-bit only the three x86 flags are tested. A leftover x64 value in the
                    // file does not stop the default scan here.
                    if (!hasOBSC86 && !hasOBSS86 && !hasOther86)
                    {
                        if (_logger != null) _logger.LogFindOBSInfo(string.Format("正在进行默认定位"), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                        LoopDirectory(false);
                    }
                    else
                    {
                        DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                        OKButton.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// 保存路径
        /// </summary>
        private void SaveOBSLocation()
        {
            // Copies the five trimmed text box values into the model and rewrites the whole list
            // file. The text boxes are treated as the source of truth, so any code that changes a
            // box must call this for the file to follow.
            if (_sceneSettings == null) return;
            //1、修改内存的数据
            _sceneSettings.OBSClassical.x86 = OBSLocation86TextBox.Text.Trim();
            _sceneSettings.OBSClassical.x64 = OBSLocation64TextBox.Text.Trim();
            _sceneSettings.OBSStudio.x86 = OBSSLocation86TextBox.Text.Trim();
            _sceneSettings.OBSStudio.x64 = OBSSLocation64TextBox.Text.Trim();
            _sceneSettings.OtherClassical.x86 = OtherLocation86TextBox.Text.Trim();
            //2、保存文件
            FileIO.Write2File(DanmuConfig.OBSLIST_PATH, CalabashTools.SerializeJson<Calabash.Dialog.Model.OBSDirectoryList>.ConvertJson(_sceneSettings));
        }

        //顺时针旋转
        private void RefreshLeftImage()
        {
            // Queued with BeginInvoke, so isStop is read when the dispatcher runs the delegate,
            // not when this method is called. A later change to isStop before the queue drains
            // decides what is shown.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
           {
               LoopLoadingIndicator.Visibility = isStop ? Visibility.Collapsed : Visibility.Visible;
           }));
        }

        #region 主进程方法 - 加载、显示确定的OBS路径
        /// <summary>
        /// 加载配置的OBS完整路径
        /// </summary>
        private void LoadOBSLocation()
        {
            // Copies each model value into its box. The flags below are derived from the boxes,
            // not from the model.
            OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            OtherLocation86TextBox.Text = _sceneSettings.OtherClassical.x86;

            // Values are trimmed before the test, so a value that is only whitespace counts as an
            // empty slot.
            hasOBSC86 = !string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim());
            hasOBSC64 = !string.IsNullOrEmpty(OBSLocation64TextBox.Text.Trim());
            hasOBSS86 = !string.IsNullOrEmpty(OBSSLocation86TextBox.Text.Trim());
            hasOBSS64 = !string.IsNullOrEmpty(OBSSLocation64TextBox.Text.Trim());
            hasOther86 = !string.IsNullOrEmpty(OtherLocation86TextBox.Text.Trim());

            RefreshControlContent();
        }

        /// <summary>
        /// Sets the title and picture from the five boxes. `b` forces the "found" state even when
        /// every box is empty; SetFindedOBSLocation and the scan's end pass true after a hit.
        /// Example: with all boxes blank, RefreshControlContent() shows the "not found" title,
        /// while RefreshControlContent(true) shows the "click OK" title.
        /// </summary>
        private void RefreshControlContent(bool b = false)
        {
            bool hasOBS = b;
            if (!string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(OBSLocation64TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(OBSSLocation86TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(OBSSLocation64TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(OtherLocation86TextBox.Text.Trim()))
            {
                hasOBS = true;
            }

            // Chooses between the two title strings using the combined result of `b` and the five
            // box checks.
            TitleTextBlock.Text = hasOBS ? "点击确定自动安装对应插件" : "未发现OBS安装位置";
            RefreshLoopImageByHasOBS(hasOBS);
        }

        private void RefreshLoopImageByHasOBS(bool hasOBS)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // A relative pack URI picks pic_2.png when something was found and pic_1.png
                // otherwise. Because it runs through BeginInvoke, it can overwrite an image set by
                // RefreshLoopImageByIsStop that was queued earlier.
                LoopImage.Source = new BitmapImage(new Uri(@"Images/findOBS/" + (hasOBS ? "pic_2.png" : "pic_1.png"), UriKind.Relative));
            }));
        }

        /// <summary>
        /// Uses the same two images, but chooses them by the static isStop flag. LoopDirectory
        /// calls it right after clearing isStop, so a scan starts out showing pic_1.png.
        /// </summary>
        private void RefreshLoopImageByIsStop()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                LoopImage.Source = new BitmapImage(new Uri(@"Images/findOBS/" + (isStop ? "pic_2.png" : "pic_1.png"), UriKind.Relative));
            }));
        }
        #endregion

        #region 循环 - 循环查找新的OBS路径
        /// <summary>
        /// 循环查找所有扫描到的文件夹
        /// </summary>
        /// <param name="isFull"></param>
        private void LoopDirectory(bool isFull)
        {
            // Locks the path rows and the full-scan button and swaps in the cancel panel for the
            // length of the scan. RunWorkerCompleted and CancelButton_Click undo these settings.
            FunctionButtonWrapPanel.Visibility = Visibility.Collapsed;
            CancelButtonWrapPanel.Visibility = Visibility.Visible;
            OBSLocationGrid.IsEnabled = false;
            FullLocationLoopButton.IsEnabled = false;

            TitleTextBlock.Text = "扫描中...";
            // Clears the old progress text. SetLoopProcess then fills it from the worker thread.
            LocationLoopTextBox.Text = "";
            // Set to false before RefreshLeftImage runs, so the loading indicator is shown.
            // CancelButton_Click or the scan's end sets it back to true.
            isStop = false;

            // The indicator refresh is queued after isStop was cleared, so it shows the loading
            // indicator.
            RefreshLeftImage();
            RefreshLoopImageByIsStop();
            // DoWork runs on a thread-pool thread, so the two callbacks passed to FindOBSBLL must
            // marshal to the UI thread themselves, and both do so through the Dispatcher.
            // RunWorkerCompleted is raised on the UI thread because the worker is started from it.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (obj, e) =>
            {
                // isFull chooses between scanning the whole disk and scanning only default
                // locations. Both receive the same progress and hit callbacks.
                if (isFull)
                {
                    FindOBSBLL.LoopFullDirectory(SetLoopProcess, SetFindedOBSLocation);
                }
                else
                {
                    FindOBSBLL.LoopDefaultDirectory(SetLoopProcess, SetFindedOBSLocation);
                }
            };
            backgroundWorker.RunWorkerCompleted += (obj, e) =>
            {
                // If a full scan ends without being stopped, CancelButton_Click runs so that
                // snapshot values go back into empty slots and are saved. If isStop is already
                // true, because the user cancelled or every slot was filled, that already
                // happened. A default scan never restores anything.
                if (isFull && !isStop)
                {
                    this.CancelButton_Click(null, null);
                }
                FunctionButtonWrapPanel.Visibility = Visibility.Visible;
                CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
                OBSLocationGrid.IsEnabled = true;
                FullLocationLoopButton.IsEnabled = true;
                // The scan is now over, so isStop is set before the indicator refresh below. This
                // hides the loading indicator.
                isStop = true;
                RefreshLeftImage();
                // The final title depends only on the has-flags, which SetFindedOBSLocation and
                // CancelButton_Click may have set during the scan.
                if (!hasOBSC86 && !hasOBSC64 && !hasOBSS86 && !hasOBSS64 && !hasOther86)
                {
                    TitleTextBlock.Text = "未发现OBS安装位置";
                    LocationLoopTextBox.Text = "搜索完毕";
                    DefaultLocationLoopButton.Visibility = Visibility.Visible;
                }
                else
                {
                    TitleTextBlock.Text = "点击确定自动安装对应插件";
                    LocationLoopTextBox.Text = "搜索完毕";
                    DefaultLocationLoopButton.Visibility = Visibility.Collapsed;

                    // Forces the "found" picture and title even if the boxes were later edited to
                    // empty.
                    RefreshControlContent(true);
                }
                // GetCurrentMethod is called inside the lambda, so the logged method name is the
                // compiler-generated lambda method, not LoopDirectory.
                if (_logger != null) _logger.LogFindOBSInfo(string.Format("搜索完毕"), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// OnClosing raises this with the current model, after saving it and, if isCopyCef is set,
        /// after the plugin step.
        /// </summary>
        public delegate void WindowClosed(Calabash.Dialog.Model.OBSDirectoryList sceneSetting);

        public event WindowClosed OnWindowClosed;

        /// <summary>
        /// 设置遍历时的处理信息
        /// </summary>
        /// <param name="s"></param>
        public void SetLoopProcess(string s)
        {
            // Called from the scan's worker thread, so the text box is updated through the
            // dispatcher and not directly.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        LocationLoopTextBox.Text = s;
                        // Keeps only the last 56 characters behind an ellipsis. Example: a
                        // 70-character path becomes "..." followed by characters 14 to 69, 59
                        // characters in all, so the end of the path stays visible.
                        if (LocationLoopTextBox.Text.Length > 56)
                        {
                            LocationLoopTextBox.Text = "..." + LocationLoopTextBox.Text.Substring(LocationLoopTextBox.Text.Length - 56);
                        }
                    }));
        }

        /// <summary>
        /// 设置定义成功后的方法
        /// </summary>
        /// <param name="f"></param>
        private void SetFindedOBSLocation(FindOBSBLL.FindedDirectory f)
        {
            // Called from the worker thread for each hit and runs on the UI thread. For each slot,
            // only the first hit is taken: after hasX is set, later hits of the same type are
            // ignored. Every accepted hit saves the file at once, so a cancelled scan still keeps
            // what it found.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // Values of f.type not listed here fall to default and change nothing, but
                        // the all-found check below still runs.
                        switch (f.type)
                        {
                            case FindOBSBLL.Type.xOBSC86:
                                if (!hasOBSC86)
                                {
                                    OBSLocation86TextBox.Text = f.path;
                                    hasOBSC86 = true;

                                    // Passes true so the "found" title and picture appear even
                                    // though only this one slot may be filled.
                                    RefreshControlContent(true);
                                    SaveOBSLocation();
                                    if (_logger != null) _logger.LogFindOBSInfo(string.Format("obsc 32bit 定位成功，路径：{0}", f.path), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                                }
                                break;
                            case FindOBSBLL.Type.xOBSC64:
                                if (!hasOBSC64)
                                {
                                    OBSLocation64TextBox.Text = f.path;
                                    hasOBSC64 = true;

                                    RefreshControlContent(true);
                                    SaveOBSLocation();
                                    if (_logger != null) _logger.LogFindOBSInfo(string.Format("obsc 64bit 定位成功，路径：{0}", f.path), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                                }
                                break;
                            case FindOBSBLL.Type.xOBSS86:
                                if (!hasOBSS86)
                                {
                                    OBSSLocation86TextBox.Text = f.path;
                                    hasOBSS86 = true;

                                    RefreshControlContent(true);
                                    SaveOBSLocation();
                                    if (_logger != null) _logger.LogFindOBSInfo(string.Format("obss 32bit 定位成功，路径：{0}", f.path), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                                }
                                break;
                            case FindOBSBLL.Type.xOBSS64:
                                if (!hasOBSS64)
                                {
                                    OBSSLocation64TextBox.Text = f.path;
                                    hasOBSS64 = true;

                                    RefreshControlContent(true);
                                    SaveOBSLocation();
                                    if (_logger != null) _logger.LogFindOBSInfo(string.Format("obss 64bit 定位成功，路径：{0}", f.path), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                                }
                                break;
                            case FindOBSBLL.Type.xOther86:
                                if (!hasOther86)
                                {
                                    OtherLocation86TextBox.Text = f.path;
                                    hasOther86 = true;

                                    RefreshControlContent(true);
                                    SaveOBSLocation();
                                    if (_logger != null) _logger.LogFindOBSInfo(string.Format("obs other 定位成功，路径：{0}", f.path), _typeFullName, MethodInfo.GetCurrentMethod().Name);
                                }
                                break;
                            default:
                                break;
                        }


                        // When every slot that applies to this bitness is filled (three on 32-bit,
                        // five on 64-bit), the window calls CancelButton_Click to set isStop and
                        // restore the idle UI without waiting for the scan to finish.
                        if ((!is64BitOperatingSystem && hasOBSC86 && hasOBSS86 && hasOther86)
                        ||
                        (is64BitOperatingSystem && hasOBSC86 && hasOBSC64 && hasOBSS86 && hasOBSS64 && hasOther86)
                        )
                        {
                            this.CancelButton_Click(null, null);
                        }
                    }));
        }
        #endregion

        #region 窗口拖动事件
        /// <summary>
        /// 窗口拖动
        /// </summary>
        /// <param name="sender">主体窗口</param>
        /// <param name="e">触发事件</param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.ActivateDragMove();
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // The HwndSource exists only once the native window handle has been created, so the
            // message hook is attached here and not in the constructor.
            var source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // A window message with this number is handled as if OK were clicked, including the
            // running-process check and Close. handled is never set and IntPtr.Zero is returned,
            // so the message still reaches normal processing.
            if (msg == 0x403 /*WM_USER+3*/)
            {
                OKButton_Click(null, null);
            }

            return IntPtr.Zero;
        }
        #endregion

        #region 主按钮
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing is refused while a process with any of these five names is running. The list
            // matches the executable names the folder checks below look for.
            if (SysCtrl.IsProcessRunning("OBS")
                || SysCtrl.IsProcessRunning("obs32")
                || SysCtrl.IsProcessRunning("obs64")
                || SysCtrl.IsProcessRunning("Haibo")
                || SysCtrl.IsProcessRunning("PandaTool"))
            {
                DialogBLL.Warning("OBS正在运行，请关闭OBS后继续下一步！", "警告", true);
                return;
            }
            // Close raises OnClosing, which saves and may process plugins.
            Close();
        }

        /// <summary>
        /// Runs for every way the window closes, including Close from the OK and close buttons and
        /// closes from outside. It saves first so that the plugin step and the event receive the
        /// model holding the current box values.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SaveOBSLocation();
            // Public field that the creator of the window can set to false to skip the plugin
            // step. It defaults to true.
            if (isCopyCef)
            {
                OBSPluginsBLL.HandleOBSPlugins(_sceneSettings);
            }

            if (OnWindowClosed != null)
                OnWindowClosed(_sceneSettings);
        }

        /// <summary>
        /// Runs the same default scan as the constructor. Existing flags are not cleared, so slots
        /// that are already filled keep their values and ignore new hits.
        /// </summary>
        private void DefaultLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            if (_logger != null) _logger.LogFindOBSInfo(string.Format("正在进行默认定位"), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            LoopDirectory(false);
        }

        private void InstallOBSButton_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Runs the same checks as CloseButton_Click. The window message hook also reaches this
        /// handler, passing null for both arguments.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            if (SysCtrl.IsProcessRunning("OBS")
                || SysCtrl.IsProcessRunning("obs32")
                || SysCtrl.IsProcessRunning("obs64")
                || SysCtrl.IsProcessRunning("Haibo")
                || SysCtrl.IsProcessRunning("PandaTool"))
            {
                DialogBLL.Warning("OBS正在运行，请关闭OBS后继续下一步！", "警告", true);
                return;
            }
            Close();
        }

        /// <summary>
        /// Stops a scan or finishes one. This runs on a user click, when a full scan ends, and when
        /// SetFindedOBSLocation sees every applicable slot filled. Setting isStop first lets later
        /// indicator refreshes hide the loading indicator.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            isStop = true;
            //界面
            CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
            FunctionButtonWrapPanel.Visibility = Visibility.Visible;
            OBSLocationGrid.IsEnabled = true;
            //停止后去检测未检测到的数据（是否有之前一次搜索未检测的数据）
            if (string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(defaultxOBSC86))
            {
                // The snapshot is restored only where the box is empty, so scan results win.
                // Example: the snapshot held a classic x86 path and the full scan found only
                // studio x64. Classic x86 is restored and studio x64 keeps the new path.
                OBSLocation86TextBox.Text = defaultxOBSC86;
                hasOBSC86 = true;
            }
            if (string.IsNullOrEmpty(OBSLocation64TextBox.Text.Trim()) && !string.IsNullOrEmpty(defaultxOBSC64))
            {
                OBSLocation64TextBox.Text = defaultxOBSC64;
                hasOBSC64 = true;
            }
            if (string.IsNullOrEmpty(OBSSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(defaultxOBSS86))
            {
                OBSSLocation86TextBox.Text = defaultxOBSS86;
                hasOBSS86 = true;
            }
            if (string.IsNullOrEmpty(OBSSLocation64TextBox.Text.Trim()) && !string.IsNullOrEmpty(defaultxOBSS64))
            {
                OBSSLocation64TextBox.Text = defaultxOBSS64;
                hasOBSS64 = true;
            }
            if (string.IsNullOrEmpty(OtherLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(defaultxOther86))
            {
                OtherLocation86TextBox.Text = defaultxOther86;
                hasOther86 = true;
            }

            // Writes the merged result, scan hits plus restored values, back to the list file.
            SaveOBSLocation();

            // Called without forcing, so the title reflects only what the boxes actually hold
            // after the merge.
            RefreshControlContent();
            RefreshLeftImage();

            // Either way, the progress text becomes 搜索完毕 and OK replaces the default-scan button.
            if (hasOBSC86 || hasOBSC64 || hasOBSS86 || hasOBSS64 || hasOther86)
            {
                SetLoopProcess("搜索完毕");
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                SetLoopProcess("搜索完毕");
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
        }

        private void FullLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            // Saves the current box values so CancelButton_Click can put them back into any slot
            // the full scan leaves empty.
            defaultxOBSC86 = OBSLocation86TextBox.Text;
            defaultxOBSC64 = OBSLocation64TextBox.Text;
            defaultxOBSS86 = OBSSLocation86TextBox.Text;
            defaultxOBSS64 = OBSSLocation64TextBox.Text;
            defaultxOther86 = OtherLocation86TextBox.Text;

            OBSLocation86TextBox.Text = "";
            OBSLocation64TextBox.Text = "";
            OBSSLocation86TextBox.Text = "";
            OBSSLocation64TextBox.Text = "";
            OtherLocation86TextBox.Text = "";

            // Clearing the flags lets SetFindedOBSLocation accept a fresh hit for every slot.
            hasOBSC86 = false;
            hasOBSC64 = false;
            hasOBSS86 = false;
            hasOBSS64 = false;
            hasOther86 = false;

            // Writes the empty slots to the file, so while the full scan runs the file holds only
            // what it has found so far. The snapshot is merged back only through
            // CancelButton_Click.
            SaveOBSLocation();
            if (_logger != null) _logger.LogFindOBSInfo(string.Format("正在进行全盘定位"), _typeFullName, MethodInfo.GetCurrentMethod().Name);
            LoopDirectory(true);
        }
        #endregion
        #region 手动修改OBS路径 - OBS32
        /// <summary>
        /// 手动输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            // Checks a typed value against the saved model. Empty or whitespace text and folders
            // rejected by IsSecurityAccessFolder go back to the saved value without a message. A
            // folder containing OBS.exe is accepted as trimmed text; anything else warns and
            // reverts. An accepted value is neither saved to the file nor reflected in hasOBSC86
            // here.
            string selectedPath = OBSLocation86TextBox.Text;

            //无效：清空
            if (string.IsNullOrWhiteSpace(selectedPath))
            {
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
                return;
            }
            //只允许累加路径，格式在配置里面修改
            if (!FileIO.IsSecurityAccessFolder(selectedPath))
            {
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
                return;
            }
            //有效：obs.exe的父路径
            if (File.Exists(Path.Combine(selectedPath, "OBS.exe")))
            {
                // Stores the trimmed path. It reaches the model only on the next SaveOBSLocation,
                // for example on close.
                OBSLocation86TextBox.Text = selectedPath.Trim();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
                InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            //无效：选择的文件夹不正确，还原路径
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            }
        }

        /// <summary>
        /// 手动选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            //选择之前选中的文件夹 OBSLocation
            string serverOBSLocation = OBSLocation86TextBox.Text;
            // The folder dialog opens at the current value. An empty result means the dialog was
            // dismissed.
            string selectedPath = FileIO.BrowseFolder(serverOBSLocation);

            //过滤：空、原路径
            if (string.IsNullOrEmpty(selectedPath)) return;
            // Choosing the same folder again changes nothing and skips the checks below.
            if (selectedPath.Equals(serverOBSLocation)) return;
            //过滤：相同的OBS路径
            if (isExistPath(selectedPath))
            {
                DialogBLL.Tip("已存在相同的OBS路径", "提示", true);
                return;
            }

            // For the classic x86 slot, OBS.exe must sit directly in the chosen folder. Unlike
            // typing, a valid choice is saved to the file at once, but hasOBSC86 is not updated.
            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, "OBS.exe")))
            {
                OBSLocation86TextBox.Text = selectedPath.Trim();
                //立即保存
                SaveOBSLocation();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOBSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            // Only the emptiness of the box is checked before the folder is opened; whether the
            // folder exists is not tested here.
            string defaultOBSDirectory = OBSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(defaultOBSDirectory))
            {
                DirectoryBLL.OpenFolder(defaultOBSDirectory);
            }
            else
            {
                DialogBLL.Tip("打开文件夹失败, 未发现32位OBS", "提示", true);
            }
        }
        #endregion
        #region 手动修改OBS路径 - OBS64

        /// <summary>
        /// 手动输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            // Same rules as the classic x86 handler, applied to the classic x64 slot and its saved
            // value. The classic x64 slot also requires OBS.exe.
            string selectedPath = OBSLocation64TextBox.Text;

            //无效：清空
            if (string.IsNullOrWhiteSpace(selectedPath))
            {
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
                return;
            }
            //只允许累加路径，格式在配置里面修改
            if (!FileIO.IsSecurityAccessFolder(selectedPath))
            {
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
                return;
            }
            //有效：obs.exe的父路径
            if (File.Exists(Path.Combine(selectedPath, "OBS.exe")))
            {
                OBSLocation64TextBox.Text = selectedPath.Trim();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
                InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            //无效：选择的文件夹不正确，还原路径
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            }
        }

        /// <summary>
        /// 手动选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            //选择之前选中的文件夹 OBSLocation
            string serverOBSLocation = OBSLocation64TextBox.Text;
            // Opens at the current classic x64 path. Empty and unchanged choices are ignored, the
            // same as for the x86 slot.
            string selectedPath = FileIO.BrowseFolder(serverOBSLocation);

            //过滤：空、原路径
            if (string.IsNullOrEmpty(selectedPath)) return;
            if (selectedPath.Equals(serverOBSLocation)) return;
            //过滤：相同的OBS路径
            if (isExistPath(selectedPath))
            {
                DialogBLL.Tip("已存在相同的OBS路径", "提示", true);
                return;
            }

            // Requires OBS.exe in the folder, as for classic x86, and saves at once when it is
            // found.
            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, "OBS.exe")))
            {
                OBSLocation64TextBox.Text = selectedPath.Trim();
                //立即保存
                SaveOBSLocation();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOBSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the stored classic x64 folder, or shows a tip when the box is empty.
            string defaultOBSDirectory = OBSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(defaultOBSDirectory))
            {
                DirectoryBLL.OpenFolder(defaultOBSDirectory);
            }
            else
            {
                DialogBLL.Tip("打开文件夹失败, 未发现64位OBS", "提示", true);
            }
        }
        #endregion
        #region 手动修改OBS路径 - OBSS32
        /// <summary>
        /// 手动输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            // Studio x86 rules: whitespace or a rejected folder reverts quietly, and a folder is
            // valid only if obs32.exe is in it.
            string selectedPath = OBSSLocation86TextBox.Text;
            //无效：清空
            if (string.IsNullOrWhiteSpace(selectedPath))
            {
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
                return;
            }

            //只允许累加路径，格式在配置里面修改
            if (!FileIO.IsSecurityAccessFolder(selectedPath))
            {
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
                return;
            }
            //有效：obs.exe的父路径
            if (File.Exists(Path.Combine(selectedPath, "obs32.exe")))
            {
                OBSSLocation86TextBox.Text = selectedPath.Trim();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
                InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            //无效：选择的文件夹不正确，还原路径
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            }
        }

        /// <summary>
        /// 手动选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            //选择之前选中的文件夹 OBSLocation
            string serverOBSLocation = OBSSLocation86TextBox.Text;
            // Opens at the current studio x86 path and applies the same empty, unchanged and
            // duplicate filters.
            string selectedPath = FileIO.BrowseFolder(serverOBSLocation);

            //过滤：空、原路径
            if (string.IsNullOrEmpty(selectedPath)) return;
            if (selectedPath.Equals(serverOBSLocation)) return;
            //过滤：相同的OBS路径
            if (isExistPath(selectedPath))
            {
                DialogBLL.Tip("已存在相同的OBS路径", "提示", true);
                return;
            }

            // Studio x86 requires obs32.exe, not OBS.exe. The warning on failure names the
            // expected folder shape.
            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, "obs32.exe")))
            {
                OBSSLocation86TextBox.Text = selectedPath.Trim();
                //立即保存
                SaveOBSLocation();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                DialogBLL.Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\32bit\"这样的路径", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOBSSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the stored studio x86 folder, or shows a tip when the box is empty.
            string defaultOBSDirectory = OBSSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(defaultOBSDirectory))
            {
                DirectoryBLL.OpenFolder(defaultOBSDirectory);
            }
            else
            {
                DialogBLL.Tip("打开文件夹失败, 未发现32位OBS Studio", "提示", true);
            }
        }
        #endregion
        #region 手动修改OBS路径 - OBSS64
        /// <summary>
        /// 手动输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            // Studio x64 rules: the same reversions, and a folder is valid only if obs64.exe is in
            // it.
            string selectedPath = OBSSLocation64TextBox.Text;

            //无效：清空
            if (string.IsNullOrWhiteSpace(selectedPath))
            {
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
                return;
            }

            //只允许累加路径，格式在配置里面修改
            if (!FileIO.IsSecurityAccessFolder(selectedPath))
            {
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
                return;
            }
            //有效：obs.exe的父路径
            if (File.Exists(Path.Combine(selectedPath, "obs64.exe")))
            {
                OBSSLocation64TextBox.Text = selectedPath.Trim();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
                InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            //无效：选择的文件夹不正确，还原路径
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            }
        }

        /// <summary>
        /// 手动选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OBSSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            //选择之前选中的文件夹 OBSLocation
            string serverOBSLocation = OBSSLocation64TextBox.Text;
            // Opens at the current studio x64 path, with the same filters as the other browse
            // handlers.
            string selectedPath = FileIO.BrowseFolder(serverOBSLocation);

            //过滤：空、原路径
            if (string.IsNullOrEmpty(selectedPath)) return;
            if (selectedPath.Equals(serverOBSLocation)) return;
            //过滤：相同的OBS路径
            if (isExistPath(selectedPath))
            {
                DialogBLL.Tip("已存在相同的OBS路径", "提示", true);
                return;
            }

            // Studio x64 requires obs64.exe directly in the chosen folder, and a valid choice is
            // saved at once.
            if (selectedPath != string.Empty && File.Exists(Path.Combine(selectedPath, "obs64.exe")))
            {
                OBSSLocation64TextBox.Text = selectedPath.Trim();
                //立即保存
                SaveOBSLocation();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                DialogBLL.Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\64bit\"这样的路径", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOBSSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the stored studio x64 folder, or shows a tip when the box is empty.
            string defaultOBSDirectory = OBSSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(defaultOBSDirectory))
            {
                DirectoryBLL.OpenFolder(defaultOBSDirectory);
            }
            else
            {
                DialogBLL.Tip("打开文件夹失败, 未发现64位OBS Studio", "提示", true);
            }
        }
        #endregion
        #region 手动修改OBS路径 - Other
        /// <summary>
        /// 手动选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OtherLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            //选择之前选中的文件夹 OBSLocation
            string serverOBSLocation = OtherLocation86TextBox.Text;
            // The other slot can only be set by browsing or by a scan hit; no typed-input handler
            // for it appears here.
            string selectedPath = FileIO.BrowseFolder(serverOBSLocation);

            //过滤：空、原路径
            if (string.IsNullOrEmpty(selectedPath)) return;
            if (selectedPath.Equals(serverOBSLocation)) return;
            //过滤：相同的OBS路径
            if (isExistPath(selectedPath))
            {
                DialogBLL.Tip("已存在相同的OBS路径", "提示", true);
                return;
            }

            // The folder counts as valid if it contains either of the two executables; both names
            // appear in the running-process check.
            string pandaTool86Exe = Path.Combine(selectedPath, "PandaTool.exe");
            string haibo86Exe = Path.Combine(selectedPath, "Haibo.exe");
            bool exist = File.Exists(pandaTool86Exe) || File.Exists(haibo86Exe);

            if (selectedPath != string.Empty && exist)
            {
                OtherLocation86TextBox.Text = selectedPath.Trim();
                //立即保存
                SaveOBSLocation();
                //界面状态
                DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                InstallOBSButton.Visibility = Visibility.Collapsed;
                OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenOtherLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the stored folder of the other slot, or shows a tip when the box is empty.
            string defaultOBSDirectory = OtherLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(defaultOBSDirectory))
            {
                DirectoryBLL.OpenFolder(defaultOBSDirectory);
            }
            else
            {
                DialogBLL.Tip("打开文件夹失败, 未发现其他类型的直播工具", "提示", true);
            }
        }
        #endregion

        /// <summary>
        /// 是否存在重复的路径
        /// </summary>
        /// <param name="selectedPath"></param>
        /// <returns></returns>
        private bool isExistPath(string selectedPath)
        {
            // Compares against the saved model, not the text boxes, so a path typed but not yet
            // saved is not treated as taken. string.Equals is ordinal and case-sensitive: "C:\OBS"
            // and "c:\obs" do not match, and neither does a trailing backslash.
            bool isExist = false;
            if (selectedPath.Equals(_sceneSettings.OBSClassical.x86)) isExist = true;
            if (selectedPath.Equals(_sceneSettings.OBSClassical.x64)) isExist = true;
            if (selectedPath.Equals(_sceneSettings.OBSStudio.x86)) isExist = true;
            if (selectedPath.Equals(_sceneSettings.OBSStudio.x64)) isExist = true;
            if (selectedPath.Equals(_sceneSettings.OtherClassical.x86)) isExist = true;

            return isExist;
        }
    }
}
