/*
 * Lets the user find, pick and save the install folders of OBS Classical, OBS Studio and a third
 * kind of tool. Each has a 32-bit and a 64-bit slot, and the 64-bit rows show only on a 64-bit OS.
 * Saved paths are read from a JSON file into _sceneSettings and copied into five text boxes.
 * SaveOBSLocation writes the boxes back after automatic finds, cancels, most manual picks and on
 * close. A BackgroundWorker scan through BLL.FindOBSBLL reports progress and finds through
 * callbacks that hop to the UI thread via the Dispatcher; the has* flags track filled slots and
 * the shared isStop flag marks a running scan. Closing saves, may handle plugins when OK was used,
 * and passes the settings to OnWindowClosed subscribers.
 */
using System.Windows;
using System.Windows.Controls;
using CalabashTools;
using SerializeJsonTools = CalabashTools.SerializeJson<Calabash.Dialog.Model.OBSDirectoryList>;
using Calabash.Dialog.Model;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Windows.Threading;
using System;
using System.IO;

namespace DanmuPro
{
    /// <summary>
    /// FindOBSWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FindOBSWindow : Window
    {
        /// <summary>
        /// Replaced in InitControlVisibility by the runtime type's full name; it is only used as
        /// the source tag passed to the logger.
        /// </summary>
        private String _typeFullName = "FindOBSWindow";
        /// <summary>
        /// Set in InitControlVisibility from Log.Logger.Instance(); every use in this class is
        /// guarded by a null check.
        /// </summary>
        private Log.Logger _logger;
        /// <summary>
        /// Settings parsed from the JSON file at Conf.DanmuConfig.OBSLIST_PATH, mirrored into the
        /// five boxes by LoadOBSLocation and written back from them by SaveOBSLocation. When
        /// parsing yields null, InitOBSPath stops early and OnClosing skips saving.
        /// </summary>
        private OBSDirectoryList _sceneSettings;
        /// <summary>
        /// Static, so every instance of this window shares it. LoopDirectory sets it false, and
        /// CancelButton_Click or the scan's end sets it true.
        /// </summary>
        public static bool isStop { get { return global::Calabash.Dialog.FindOBSWindow.isStop; } set { global::Calabash.Dialog.FindOBSWindow.isStop = value; } }
        /// <summary>
        /// Snapshot of the five box values taken by FullLocationLoopButton_Click just before a full
        /// scan clears the boxes. CancelButton_Click copies a snapshot value back only into a box
        /// the scan left empty. They stay empty until the first full scan, so cancelling a default
        /// scan restores nothing.
        /// </summary>
        string defaultxOBSC86 = string.Empty;
        string defaultxOBSC64 = string.Empty;
        string defaultxOBSS86 = string.Empty;
        string defaultxOBSS64 = string.Empty;
        string defaultxOther86 = string.Empty;

        /// <summary>
        /// Set once at start from BLL.PCInfoBLL. It decides whether the 64-bit rows show, which
        /// slots InitOBSPath checks before starting a default scan, and which slots
        /// SetFindedOBSLocation needs filled before it stops a scan.
        /// </summary>
        bool is64BitOperatingSystem;
        /// <summary>
        /// True when the matching slot holds a path. Set from the boxes in LoadOBSLocation, by
        /// SetFindedOBSLocation on a find and by CancelButton_Click on a restore, and all reset to
        /// false before a full scan. The manual pick and text handlers below leave them as they
        /// are.
        /// </summary>
        bool hasOBSC86;
        bool hasOBSC64;
        bool hasOBSS86;
        bool hasOBSS64;
        bool hasOther86;

        /// <summary>
        /// Raised from OnClosing with the current settings object, which is null if loading failed
        /// at start.
        /// </summary>
        public delegate void WindowClosed(OBSDirectoryList sceneSetting);
        public event WindowClosed OnWindowClosed;

        /// <summary>
        /// Public so the caller can turn plugin handling off before the window closes; OnClosing
        /// needs both this and isInstallPlugin to be true.
        /// </summary>
        public bool isCopyCef = true;
        /// <summary>
        /// Set only by OKButton_Click, also reached through the window-message hook, so closing any
        /// other way never handles plugins.
        /// </summary>
        bool isInstallPlugin = false;

        /// <summary>
        /// Lowest OBS Studio file version for which CheckOBSSVersion hides the version tip; the
        /// comparison is done on the strings, not on parsed numbers.
        /// </summary>
        private string bestOBSSVersion = "27.1.3";

        public FindOBSWindow()
        {
            InitializeComponent();
            WindowExtention.ShieldingAlt(this);
            // Must run before InitOBSPath, which reads the _logger and is64BitOperatingSystem
            // values set here.
            InitControlVisibility();
            InitOBSPath();       
        }

        private void InitControlVisibility()
        {
            this._typeFullName = this.GetType().FullName;
            this._logger = Log.Logger.Instance();

            this.is64BitOperatingSystem = BLL.PCInfoBLL.Is64BitOperatingSystem();
            // On a 32-bit OS the 64-bit Classical and Studio rows are collapsed; the third tool
            // only has a 32-bit box in this class.
            this.OBSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            this.OBSSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            this.InstallOBSButton.Visibility = Visibility.Collapsed;
            // Shows the loading indicator only when the shared isStop flag is false at the moment
            // the queued update runs.
            this.RefreshLeftImage();
        }

        private void InitOBSPath()
        {
            // The file text is parsed into an OBSDirectoryList; any failure to produce one leaves
            // _sceneSettings null.
            this._sceneSettings = SerializeJsonTools.Instance(FileIO.ReadFromFile(Conf.DanmuConfig.OBSLIST_PATH));
            // With no settings the boxes stay empty, no scan starts and OnClosing writes nothing
            // back.
            if (_sceneSettings == null)
                return;

            // Fills the boxes and has* flags that the checks below depend on, so it must come
            // first.
            LoadOBSLocation();

            // On a 64-bit OS a default scan starts automatically only when all five slots are
            // empty.
            if (is64BitOperatingSystem)
            {
                if (!hasOBSC86 && !hasOBSC64 && !hasOBSS86 && !hasOBSS64 && !hasOther86)
                {
                    if (_logger != null)
                        _logger.LogFindOBSInfo(String.Format("正在进行默认定位"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    LoopDirectory(false);
                }
                else
                {
                    // At least one saved path exists, so the default-scan button is hidden and OK
                    // is offered straight away.
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // On a 32-bit OS only the three 32-bit slots count, so a saved 64-bit Studio path
                // alone still starts a default scan.
                if (!hasOBSC86 && !hasOBSS86 && !hasOther86)
                {
                    if (_logger != null)
                        _logger.LogFindOBSInfo(String.Format("正在进行默认定位"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);

                    LoopDirectory(false);
                }
                else
                {
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    this.OKButton.Visibility = Visibility.Visible;
                }
            }
        }

        private void SaveOBSLocation()
        {
            // Every slot is overwritten from its box, hidden 64-bit boxes included; Trim drops
            // surrounding spaces, so "  D:\obs " is stored as "D:\obs".
            this._sceneSettings.OBSClassical.x86 = OBSLocation86TextBox.Text.Trim();
            this._sceneSettings.OBSClassical.x64 = OBSLocation64TextBox.Text.Trim();
            this._sceneSettings.OBSStudio.x86 = OBSSLocation86TextBox.Text.Trim();
            this._sceneSettings.OBSStudio.x64 = OBSSLocation64TextBox.Text.Trim();
            this._sceneSettings.OtherClassical.x86 = OtherLocation86TextBox.Text.Trim();
            // The whole settings object is serialized and written over the file each time, not
            // only the changed slot.
            FileIO.Write2File(Conf.DanmuConfig.OBSLIST_PATH, SerializeJsonTools.ConvertJson(this._sceneSettings));
        }

        private void RefreshLeftImage()
        {
            // BeginInvoke queues the update on the UI thread, which lets the scan's worker thread
            // and the UI thread both call this; isStop is read when the queued work runs, not when
            // it is queued.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                LoopLoadingIndicator.Visibility = isStop ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        private void LoadOBSLocation()
        {
            OBSLocation86TextBox.Text = this._sceneSettings.OBSClassical.x86;
            OBSLocation64TextBox.Text = this._sceneSettings.OBSClassical.x64;
            OBSSLocation86TextBox.Text = this._sceneSettings.OBSStudio.x86;
            OBSSLocation64TextBox.Text = this._sceneSettings.OBSStudio.x64;
            OtherLocation86TextBox.Text = this._sceneSettings.OtherClassical.x86;

            // A slot counts as filled for any text that is not blank after trimming, so a box
            // holding only spaces gives false.
            hasOBSC86 = string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim()) ? false : true;
            hasOBSC64 = string.IsNullOrEmpty(OBSLocation64TextBox.Text.Trim()) ? false : true;
            hasOBSS86 = string.IsNullOrEmpty(OBSSLocation86TextBox.Text.Trim()) ? false : true;
            hasOBSS64 = string.IsNullOrEmpty(OBSSLocation64TextBox.Text.Trim()) ? false : true;
            hasOther86 = string.IsNullOrEmpty(OtherLocation86TextBox.Text.Trim()) ? false : true;

            // Version tips are refreshed before the title and image so they match the freshly
            // loaded Studio paths.
            CheckOBSSVersion();
            RefreshControlContent();
        }

		private void RefreshControlContent(bool b = false)
		{
			// b lets a caller force the found state even if every box is blank; otherwise any
			// non-blank box sets it.
			bool isHasOBS = b;
            if (!string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim())
                || !string.IsNullOrEmpty(OBSLocation64TextBox.Text.Trim())
                || !string.IsNullOrEmpty(OBSSLocation86TextBox.Text.Trim())
                || !string.IsNullOrEmpty(OBSSLocation64TextBox.Text.Trim())
                || !string.IsNullOrEmpty(OtherLocation86TextBox.Text.Trim()))
			{
                isHasOBS = true;
			}

            // The title switches between the found and not-found texts according to isHasOBS.
            TitleTextBlock.Text = isHasOBS ? Encrypt.TEXT("点击确定自动安装对应插件") : Encrypt.TEXT("未发现OBS安装位置");
			RefreshLoopImageByHasOBS(isHasOBS);
        }

        private void RefreshLoopImageByHasOBS(bool hasOBS)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                // pic_2 is shown when a path is known and pic_1 otherwise;
                // RefreshLoopImageByIsStop uses the same pair keyed on isStop, so a stopped scan
                // and a found path show the same image.
                LoopImage.Source = new BitmapImage(new Uri((Encrypt.TEXT("Images/findOBS/")) + (hasOBS ? Encrypt.TEXT("pic_2.png") : Encrypt.TEXT("pic_1.png")), UriKind.Relative));
            });
        }

        private void RefreshLoopImageByIsStop()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                LoopImage.Source = new BitmapImage(new Uri((Encrypt.TEXT("Images/findOBS/")) + (isStop ? Encrypt.TEXT("pic_2.png") : Encrypt.TEXT("pic_1.png")), UriKind.Relative));
            });
        }

        /// <summary>
        /// isFull picks BLL.FindOBSBLL.LoopFullDirectory over LoopDefaultDirectory; the UI is put
        /// in scanning state before the worker starts.
        /// </summary>
        private void LoopDirectory(Boolean isFull)
        {
            // Swaps the button panels and locks the path grid and full-scan button for the scan's
            // length. RunWorkerCompleted undoes all four, while CancelButton_Click re-enables the
            // grid but not the full-scan button.
            this.FunctionButtonWrapPanel.Visibility = Visibility.Collapsed;
            this.CancelButtonWrapPanel.Visibility = Visibility.Visible;
            OBSLocationGrid.IsEnabled = false;
            FullLocationLoopButton.IsEnabled = false;

            TitleTextBlock.Text = Encrypt.TEXT("扫描中...");
            LocationLoopTextBox.Text = Encrypt.TEXT("");
            // Cleared before the two refresh calls so the indicator and image are queued in the
            // running state.
            isStop = false;
            RefreshLeftImage();
            RefreshLoopImageByIsStop();

            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            // DoWork runs on a thread-pool thread; the progress and find callbacks are invoked
            // from there and each posts its UI work through the Dispatcher.
            bw.DoWork += (v1, e1) =>
            {
                if (isFull)
                {
                    BLL.FindOBSBLL.LoopFullDirectory(this.SetLoopProcess, this.SetFindedOBSLocation);
                }
                else
                {
                    BLL.FindOBSBLL.LoopDefaultDirectory(this.SetLoopProcess, this.SetFindedOBSLocation);
                }
            };
            // The worker was started from the UI thread, so RunWorkerCompleted is raised back on
            // it and touches controls directly.
            bw.RunWorkerCompleted += (e2, v2) =>
            {
                // A full scan that ended with isStop still false runs the cancel path to restore
                // snapshot values into boxes it left empty; when the user cancelled or every slot
                // was found, that path already ran.
                if (isFull && !isStop)
                {
                    this.CancelButton_Click(null, null);
                }
                this.FunctionButtonWrapPanel.Visibility = Visibility.Visible;
                this.CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
                OBSLocationGrid.IsEnabled = true;
                FullLocationLoopButton.IsEnabled = true;
                // Marks the scan finished even when a cancel had already set the flag, then hides
                // the indicator.
                isStop = true;
                RefreshLeftImage();


                // The outcome is read from the has* flags, which finds and cancel restores have
                // set by now.
                if (!hasOBSC86 && !hasOBSC64 && !hasOBSS86 && !hasOBSS64 && !hasOther86)
                {
                    TitleTextBlock.Text = Encrypt.TEXT("未发现OBS安装位置");
                    LocationLoopTextBox.Text = Encrypt.TEXT("搜索完毕");
                    this.DefaultLocationLoopButton.Visibility = Visibility.Visible;
                }
                else
                {
                    TitleTextBlock.Text = Encrypt.TEXT("点击确定自动安装对应插件");
                    LocationLoopTextBox.Text = Encrypt.TEXT("搜索完毕");
                    this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                    // Passing true forces the found title and image even if the boxes were since
                    // blanked.
                    RefreshControlContent(true);
                }
                if (_logger != null)
                    _logger.LogFindOBSInfo(String.Format("搜索完毕"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);

            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Called from the scan's worker thread with the folder currently being searched; the text
        /// is set through the Dispatcher.
        /// </summary>
        public void SetLoopProcess(string s)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {
                LocationLoopTextBox.Text = s;
                // Long paths keep only their tail: an 80-character path keeps its last 56
                // characters behind the leading marker text.
                if (LocationLoopTextBox.Text.Length > 56)
                {
                    LocationLoopTextBox.Text = Encrypt.TEXT("...") + LocationLoopTextBox.Text.Substring(LocationLoopTextBox.Text.Length - 56);
                }
            });
        }

        /// <summary>
        /// Each find is handled on the UI thread. Only the first find for a slot is taken and later
        /// ones are ignored; an accepted find is saved at once, so it stays in the file even if the
        /// scan is later cancelled.
        /// </summary>
        private void SetFindedOBSLocation(BLL.FindOBSBLL.FindedDirectory f)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
            {

                switch (f.type)
                {
                    case BLL.FindOBSBLL.Type.xOBSC86:
                        if (!hasOBSC86)
                        {
                            OBSLocation86TextBox.Text = f.path;
                            hasOBSC86 = true;

                            RefreshControlContent(true);
                            SaveOBSLocation();
                            if (_logger != null)
                                _logger.LogFindOBSInfo(String.Format("obsc 32bit 定位成功，路径：{0}", f.path), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        }
                        break;
                    case BLL.FindOBSBLL.Type.xOBSC64:
                        if (!hasOBSC64)
                        {
                            OBSLocation64TextBox.Text = f.path;
                            hasOBSC64 = true;

                            RefreshControlContent(true);
                            SaveOBSLocation();
                            if (_logger != null)
                                _logger.LogFindOBSInfo(String.Format("obsc 64bit 定位成功，路径：{0}", f.path), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        }
                        break;
                    case BLL.FindOBSBLL.Type.xOBSS86:
                        if (!hasOBSS86)
                        {
                            OBSSLocation86TextBox.Text = f.path;
                            hasOBSS86 = true;

                            RefreshControlContent(true);
                            SaveOBSLocation();
                            if (_logger != null)
                                _logger.LogFindOBSInfo(String.Format("obss 32bit 定位成功，路径：{0}", f.path), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        }
                        break;
                    case BLL.FindOBSBLL.Type.xOBSS64:
                        if (!hasOBSS64)
                        {
                            OBSSLocation64TextBox.Text = f.path;
                            hasOBSS64 = true;

                            RefreshControlContent(true);
                            SaveOBSLocation();
                            if (_logger != null)
                                _logger.LogFindOBSInfo(String.Format("obss 64bit 定位成功，路径：{0}", f.path), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        }
                        break;
                    case BLL.FindOBSBLL.Type.xOther86:
                        if (!hasOther86)
                        {
                            OtherLocation86TextBox.Text = f.path;
                            hasOther86 = true;

                            RefreshControlContent(true);
                            SaveOBSLocation();
                            if (_logger != null)
                                _logger.LogFindOBSInfo(String.Format("obs other 定位成功，路径：{0}", f.path), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
                        }
                        break;
                }

                // Stops the scan early once every slot that counts on this OS is filled: the three
                // 32-bit slots on a 32-bit OS, all five on a 64-bit one.
                if ((!is64BitOperatingSystem && hasOBSC86 && hasOBSS86 && hasOther86) || (is64BitOperatingSystem && hasOBSC86 && hasOBSC64 && hasOBSS86 && hasOBSS64 && hasOther86))
                {
                    CancelButton_Click(null, null);
                }
            });
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HwndSource only exists once the window handle is created, which is why the hook
            // is added here and not in the constructor.
            System.Windows.Interop.HwndSource source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }
        /// <summary>
        /// Sees every message sent to the window; only message number BUTTON acts like the OK
        /// button, closing with plugin handling. handled is never set, so every message still goes
        /// on to normal processing.
        /// </summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            var BUTTON = 1027;
            if (msg == BUTTON)
            {
                OKButton_Click(null, null);
            }
            return IntPtr.Zero;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves the current boxes on every close where settings were loaded, including the ✕ button. Plugins are handled only
        /// when isInstallPlugin was set by OKButton_Click and isCopyCef is still true. Subscribers
        /// receive the settings after both steps.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
			if (this._sceneSettings != null)
				SaveOBSLocation();
			if (isCopyCef && isInstallPlugin){
                BLL.OBSPluginsBLL.HandleOBSPlugins(this._sceneSettings);
            }
            if (OnWindowClosed != null)
            {
                OnWindowClosed(this._sceneSettings);
            }
        }

        private void FullScreenSourceNotice_Click(object sender, RoutedEventArgs e)
        {
            // Opens a help page in the default browser through Network.OpenSiteByDefaultBrowser.
            Network.OpenSiteByDefaultBrowser("https://docs.vendor.example/docs/fullscreen-source-notice");
        }

        /// <summary>
        /// Same default scan that InitOBSPath starts on its own when no saved path counts; this
        /// button lets the user run it again.
        /// </summary>
        private void DefaultLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            if(_logger!=null)
                _logger.LogFindOBSInfo(String.Format("正在进行默认定位"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            LoopDirectory(false);
        }

        private void InstallOBSButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Set before Close because OnClosing reads it to decide whether to call
            // BLL.OBSPluginsBLL.HandleOBSPlugins.
            isInstallPlugin = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Also serves as the end-of-scan path: RunWorkerCompleted and SetFindedOBSLocation
            // call it with null arguments.
            isStop = true;
            this.CancelButtonWrapPanel.Visibility = Visibility.Collapsed;
            this.FunctionButtonWrapPanel.Visibility = Visibility.Visible;
            OBSLocationGrid.IsEnabled = true;

            // Restores a pre-scan path only into a box left empty: if a box held "D:\obs" before a
            // full scan and the scan found nothing for that slot, the box gets "D:\obs" back and
            // its flag turns true.
            if (string.IsNullOrEmpty(OBSLocation86TextBox.Text.Trim()) && !string.IsNullOrEmpty(defaultxOBSC86))
            {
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
            // Saving here writes the restored values back into the file, which
            // FullLocationLoopButton_Click had emptied.
            SaveOBSLocation();
            RefreshControlContent();
            RefreshLeftImage();
            // Both branches set the same text and buttons, so after a cancel the OK button shows
            // whether or not a path was found.
            if (hasOBSC86 || hasOBSC64 || hasOBSS86 || hasOBSS64 || hasOther86)
            {
                SetLoopProcess(Encrypt.TEXT("搜索完毕"));
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                SetLoopProcess(Encrypt.TEXT("搜索完毕"));
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
            }
        }

        private void FullLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            // The current boxes are snapshotted so CancelButton_Click can restore any slot the
            // full scan does not find again.
            this.defaultxOBSC86 = OBSLocation86TextBox.Text;
            this.defaultxOBSC64 = OBSLocation64TextBox.Text;
            this.defaultxOBSS86 = OBSSLocation86TextBox.Text;
            this.defaultxOBSS64 = OBSSLocation64TextBox.Text;
            this.defaultxOther86 = OtherLocation86TextBox.Text;

            OBSLocation86TextBox.Text = "";
            OBSLocation64TextBox.Text = "";
            OBSSLocation86TextBox.Text = "";
            OBSSLocation64TextBox.Text = "";
            OtherLocation86TextBox.Text = "";

            hasOBSC86 = false;
            hasOBSC64 = false;
            hasOBSS86 = false;
            hasOBSS64 = false;
            hasOther86 = false;
            // Writes the cleared slots to the file before scanning; they only return through finds
            // or the cancel restore.
            SaveOBSLocation();
            if (_logger != null)
                _logger.LogFindOBSInfo(String.Format("正在进行全盘定位"), _typeFullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
            LoopDirectory(true);
        }

        /// <summary>
        /// Reverts the box to the saved 32-bit Classical path when the text is blank, rejected by
        /// FileIO.IsSecurityAccessFolder, or lacks OBS.exe; the last case also shows a warning.
        /// </summary>
        private void OBSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string path = OBSLocation86TextBox.Text;

            if (String.IsNullOrWhiteSpace(path))
            {
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
                return;
            }

            if (!FileIO.IsSecurityAccessFolder(path))
            {
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
                return;
            }

            // A folder counts as valid only with OBS.exe directly inside it; the box is not saved
            // here, only on the next SaveOBSLocation.
            if (System.IO.File.Exists(System.IO.Path.Combine(path, Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation86TextBox.Text = path.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
                OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            }
        }

        /// <summary>
        /// Checks run in order: dialog cancelled, same folder as now, folder already saved in any
        /// slot, then the OBS.exe check; only the last accepts and saves.
        /// </summary>
        private void OBSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = OBSLocation86TextBox.Text;

            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (String.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            // string.Equals is ordinal and case-sensitive, so "D:\OBS" and "d:\obs" count as
            // different folders.
            if (selectedPath.Equals(oldPath))
            {
                return;
            }

            // Compared with the saved settings, not the boxes, so a box holding an unsaved path
            // does not block picking it again.
            if (isExistPath(selectedPath))
            {
                BLL.DialogBLL.Tip("已存在相同的OBS路径");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation86TextBox.Text = selectedPath.Trim();
                // Saved at once so the pick survives even if the window is later closed without
                // OK.
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
            }
        }

        private void OpenOBSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                CalabashTools.DirectoryBLL.OpenFolder(path);
            }
            else
            {
                BLL.DialogBLL.Tip("打开文件夹失败, 未发现32位OBS");
            }
        }

        /// <summary>
        /// Same checks as the 32-bit handler, reverting to the saved 64-bit Classical path.
        /// </summary>
        private void OBSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string path = OBSLocation64TextBox.Text;
            if (String.IsNullOrWhiteSpace(path))
            {
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(path))
            {
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
                return;
            }
            if (System.IO.File.Exists(System.IO.Path.Combine(path, Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation64TextBox.Text = path.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
                OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            }
        }

        /// <summary>
        /// Unlike the other pick handlers this one does not save; the new path stays in the box
        /// until the next SaveOBSLocation, such as on close.
        /// </summary>
        private void OBSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = OBSLocation64TextBox.Text;

            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (String.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(oldPath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
				BLL.DialogBLL.Tip("已存在相同的OBS路径");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath,Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation64TextBox.Text = selectedPath.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
            }
        }

        private void OpenOBSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                CalabashTools.DirectoryBLL.OpenFolder(path);
            }
            else
            {
                BLL.DialogBLL.Tip("打开文件夹失败, 未发现64位OBS");
            }
        }

        /// <summary>
        /// OBS Studio folders must hold obs32.exe directly, so the accepted folder is the 32-bit
        /// bin subfolder, as the warning in the pick handler describes, not the install root.
        /// </summary>
        private void OBSSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string path = OBSSLocation86TextBox.Text;
            if (String.IsNullOrWhiteSpace(path))
            {
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(path))
            {
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
                return;
            }
            if (System.IO.File.Exists(System.IO.Path.Combine(path, Encrypt.TEXT("obs32.exe"))))
            {
                OBSSLocation86TextBox.Text = path.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
                OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            }
        }

        private void OBSSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = OBSSLocation86TextBox.Text;

            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (String.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(oldPath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
				BLL.DialogBLL.Tip("已存在相同的OBS路径");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("obs32.exe"))))
            {
                OBSSLocation86TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                // Refreshes the Studio version tips for the newly picked folder.
                this.CheckOBSSVersion();
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\32bit\"这样的路径", "手动选择文件夹");
            }
        }

        private void OpenOBSSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                CalabashTools.DirectoryBLL.OpenFolder(path);
            }
            else
            {
                BLL.DialogBLL.Tip("打开文件夹失败, 未发现32位OBS Studio");
            }
        }

        /// <summary>
        /// Same checks as the 32-bit Studio handler but requires obs64.exe and reverts to the saved
        /// 64-bit Studio path.
        /// </summary>
        private void OBSSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string path = OBSSLocation64TextBox.Text;
            if (String.IsNullOrWhiteSpace(path))
            {
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
                return;
            }
            if (!FileIO.IsSecurityAccessFolder(path))
            {
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
                return;
            }
            if (System.IO.File.Exists(System.IO.Path.Combine(path, Encrypt.TEXT("obs64.exe"))))
            {
                OBSSLocation64TextBox.Text = path.Trim();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
                OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            }
        }

        private void OBSSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = OBSSLocation64TextBox.Text;

            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (String.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(oldPath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
				BLL.DialogBLL.Tip("已存在相同的OBS路径");
                return;
            }

            if (selectedPath != string.Empty && System.IO.File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("obs64.exe"))))
            {
                OBSSLocation64TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
                this.CheckOBSSVersion();
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\64bit\"这样的路径", "手动选择文件夹");
            }
        }

        private void OpenOBSSLocation64Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSSLocation64TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                CalabashTools.DirectoryBLL.OpenFolder(path);
            }
            else
            {
                BLL.DialogBLL.Tip("打开文件夹失败, 未发现64位OBS Studio");
            }
        }

        /// <summary>
        /// The third slot accepts a folder holding either PandaTool.exe or Haibo.exe; the other
        /// checks match the OBS pick handlers.
        /// </summary>
        private void OtherLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string oldPath = OtherLocation86TextBox.Text;

            string selectedPath = FileIO.BrowseFolder(oldPath);
            if (String.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(oldPath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
				BLL.DialogBLL.Tip("已存在相同的OBS路径");
                return;
            }

            bool isPandaTool = File.Exists(Path.Combine(selectedPath, Encrypt.TEXT("PandaTool.exe")));
            bool isHaibo = File.Exists(Path.Combine(selectedPath, Encrypt.TEXT("Haibo.exe")));
            bool isDouyuSDK = isPandaTool||isHaibo;

            if (selectedPath != string.Empty && isDouyuSDK)
            {
                OtherLocation86TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = Visibility.Collapsed;
                this.InstallOBSButton.Visibility = Visibility.Collapsed;
                this.OKButton.Visibility = Visibility.Visible;
            }
            else
            {
                BLL.DialogBLL.Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹");
            }
        }

        /// <summary>
        /// Opens whatever non-empty text the box holds; the folder's existence is not checked here.
        /// </summary>
        private void OpenOtherLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OtherLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                DirectoryBLL.OpenFolder(path);
            }
            else
            {
                BLL.DialogBLL.Tip("打开文件夹失败, 未发现其他类型的直播工具");
            }
        }

        /// <summary>
        /// True when selectedPath equals any of the five saved slots exactly; with ordinal
        /// matching, "D:\obs" and "D:\obs\" do not match, and a null slot never matches.
        /// </summary>
        private bool isExistPath(string selectedPath)
        {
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

        /// <summary>
        /// Shows a tip for each Studio box whose executable's file version sorts below
        /// bestOBSSVersion; an empty box hides its tip.
        /// </summary>
        private void CheckOBSSVersion()
        {
            try
            {
                // OBS32
                if (String.IsNullOrEmpty(this.OBSSLocation86TextBox.Text))
                {
                    this.OBSS86VersionTip.Visibility = Visibility.Collapsed;
                }
                else
                {
                    String obsPath = Path.Combine(this.OBSSLocation86TextBox.Text, "obs32.exe");
                    // GetVersionInfo throws FileNotFoundException when the executable is missing,
                    // which lands in the catch below.
                    System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(obsPath);
                    String version = versionInfo.FileVersion; //版本号(文件属性->详细信息->文件版本)
                    // String.Compare orders the versions as text: "26.0.1" sorts below "27.1.3"
                    // and shows the tip, "27.1.3" itself gives 0 and hides it, and a null
                    // FileVersion sorts below any string and shows it.
                    Int32 result = String.Compare(version, this.bestOBSSVersion);
                    this.OBSS86VersionTip.Visibility = result >= 0 ? Visibility.Collapsed : Visibility.Visible;
                }
                // OBS64
                if (String.IsNullOrEmpty(this.OBSSLocation64TextBox.Text))
                {
                    this.OBSS64VersionTip.Visibility = Visibility.Collapsed;
                }
                else
                {
                    String obsPath = Path.Combine(this.OBSSLocation64TextBox.Text, "obs64.exe");
                    System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(obsPath);
                    String version = versionInfo.FileVersion; //版本号(文件属性->详细信息->文件版本)
                    Int32 result = String.Compare(version, this.bestOBSSVersion);
                    this.OBSS64VersionTip.Visibility = result >= 0 ? Visibility.Collapsed : Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                // Any failure hides both tips, even one already set by a 32-bit check that had
                // succeeded.
                this.OBSS86VersionTip.Visibility = Visibility.Collapsed;
                this.OBSS64VersionTip.Visibility = Visibility.Collapsed;
                Log.Logger.Instance().LogFindOBSError($"Exception:{ex.Message}", "DanmuPro.FindOBSWindow", nameof(this.CheckOBSSVersion));
            }
        }
    }
}
