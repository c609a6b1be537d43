/*
 * Lets the user find and store up to five install folders: classic x86/x64, Studio x86/x64 and one
 * other x86 tool. They are kept as JSON in the file whose path is passed to the constructor. On
 * open, the saved settings fill the text boxes, and if every slot that applies to the OS is empty,
 * a background search starts at once. The search runs on a BackgroundWorker and reports progress
 * and hits through callbacks that queue their work onto the UI thread, where each new hit fills
 * its box and is written to disk. The static isStop flag and the five has* flags tie together the
 * search, the cancel path and the closing path.
 */
using Calabash.Dialog.BLL;
using DanmuPro.BLL;
using Calabash.Dialog.Model;
using CalabashTools;
using ReportProcess;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Threading;
using System.ComponentModel;

namespace Calabash.Dialog
{
    [Obsolete("暂未开放")]
    public partial class DialogFindOBS : Window, IDialog
    {
        /// <summary>
        /// Static, so it is shared by every instance of this dialog. LoopDirectory sets it false
        /// while a search runs, and CancelButton_Click and the worker's completion handler set it
        /// back to true. The loading indicator and the search image both read it when their queued
        /// UI work runs.
        /// </summary>
        public static bool isStop = true;

        /// <summary>
        /// Filled from _sceneIniPath at construction. It is null when SerializeJson returns null
        /// for the file content; then InitOBSPath stops early, OnClosing skips saving, and
        /// listeners receive null.
        /// </summary>
        private OBSDirectoryList _sceneSettings;
        private string _sceneIniPath;

        /// <summary>
        /// Set once in InitControlVisibility. It decides whether the two x64 rows are shown and
        /// whether three or five filled slots count as a finished search.
        /// </summary>
        private bool is64BitOperatingSystem;
        /// <summary>
        /// One flag per slot. Each is set from the loaded text, from a search hit or from a refill
        /// in CancelButton_Click, and all are cleared together before a full search. They drive the
        /// first-use search, the first-hit-wins rule in SetFindedOBSLocation and the automatic end
        /// of a search.
        /// </summary>
        private bool hasOBSC86;
        private bool hasOBSC64;
        private bool hasOBSS86;
        private bool hasOBSS64;
        private bool hasOther86;

        //默认搜索出来的目录
        private string defaultxOBSC86 = string.Empty;
        /// <summary>
        /// These stay empty until FullLocationLoopButton_Click copies the boxes into them.
        /// CancelButton_Click refills only empty boxes from non-empty copies, so before any full
        /// search it restores nothing.
        /// </summary>
        private string defaultxOBSC64 = string.Empty;
        private string defaultxOBSS86 = string.Empty;
        private string defaultxOBSS64 = string.Empty;
        private string defaultxOther86 = string.Empty;

        public bool isCopyCef = true;


        /// <summary>
        /// 用于设计UI,请不要使用
        /// </summary>
        internal DialogFindOBS()
        {
        }


        /// <summary>
        /// InitializeComponent must run before InitControlVisibility and InitOBSPath, since both
        /// read and change the named controls it creates. InitOBSPath may also start a search from
        /// inside this constructor.
        /// </summary>
        internal DialogFindOBS(string sceneIniPath)
        {
            Calabash.Dialog.BLL.DialogViewBLL.LoadResources(this);
            this.InitializeComponent();
            this._sceneIniPath = sceneIniPath;
            this.InitControlVisibility();
            this.InitOBSPath();
        }

        /// <summary>
        /// On a 32-bit OS the two x64 rows are collapsed, and later checks in this class then count
        /// only the three x86 slots. Because isStop is static, the indicator shows any running
        /// search of this class, not only one started by this window.
        /// </summary>
        private void InitControlVisibility()
        {
            is64BitOperatingSystem = PCInfoBLL.Is64BitOperatingSystem();
            this.OBSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;
            this.OBSSLocation64StackPanel.Visibility = is64BitOperatingSystem ? Visibility.Visible : Visibility.Collapsed;

            //暂时隐藏缺失图标的功能
            this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;

            this.RefreshLeftImage();
        }

        private void InitOBSPath()
        {
            // When SerializeJson yields null, the boxes stay empty, no search starts and the OK
            // and default-search buttons keep their XAML state.
            _sceneSettings = SerializeJson<OBSDirectoryList>.Instance(CalabashTools.FileIO.ReadFromFile(_sceneIniPath,false));
            if (_sceneSettings == null)
            {
                return;
            }
            // LoadOBSLocation must run first, because the has* flags tested below are set only
            // there.
            LoadOBSLocation();


            // Example: on a 64-bit OS with only the Studio x64 path saved, hasOBSS64 is true. No
            // search runs, the default-search button is hidden and OK is shown.
            if (this.is64BitOperatingSystem)
            {
                //判断64位系统下是否需要搜索
                if (!this.hasOBSC86 && !this.hasOBSC64 && !this.hasOBSS86 && !this.hasOBSS64 && !this.hasOther86)
                {
                    //首次使用，进行搜索
                    LoopDirectory(false);
                }
                else
                {
                    this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                    this.OKButton.Visibility = System.Windows.Visibility.Visible;
                }
                return;
            }

            // On a 32-bit OS only the three x86 slots count, so saved x64 paths alone do not
            // prevent the first search.
            if (!this.hasOBSC86 && !this.hasOBSS86 && !this.hasOther86)
            {
                //首次使用，进行搜索
                LoopDirectory(false);
            }
            else
            {
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Copies all five trimmed box texts into _sceneSettings and rewrites the whole JSON file,
        /// so an empty box clears that slot on disk. It needs _sceneSettings to be non-null.
        /// </summary>
        private void SaveOBSLocation()
        {
            _sceneSettings.OBSClassical.x86 = this.OBSLocation86TextBox.Text.Trim();
            _sceneSettings.OBSClassical.x64 = this.OBSLocation64TextBox.Text.Trim();
            _sceneSettings.OBSStudio.x86 = this.OBSSLocation86TextBox.Text.Trim();
            _sceneSettings.OBSStudio.x64 = this.OBSSLocation64TextBox.Text.Trim();
            _sceneSettings.OtherClassical.x86 = this.OtherLocation86TextBox.Text.Trim();
            CalabashTools.FileIO.Write2File(_sceneIniPath, CalabashTools.SerializeJson<Calabash.Dialog.Model.OBSDirectoryList>.ConvertJson(_sceneSettings),false);
        }

        /// <summary>
        /// The update is posted to the dispatcher, so this can be called from any thread. isStop is
        /// read when the queued work runs, not when it is queued.
        /// </summary>
        private void RefreshLeftImage()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                this.LoopLoadingIndicator.Visibility = isStop ? Visibility.Collapsed : Visibility.Visible;
            }));
        }

        /// <summary>
        /// Whitespace-only text counts as empty, so a box holding "   " gives a false flag.
        /// RefreshControlContent then sets the title and image from the same texts.
        /// </summary>
        private void LoadOBSLocation()
        {
            this.OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            this.OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            this.OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            this.OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            this.OtherLocation86TextBox.Text = _sceneSettings.OtherClassical.x86;

            this.hasOBSC86 = !string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim()) ? true : false;
            this.hasOBSC64 = !string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim()) ? true : false;
            this.hasOBSS86 = !string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim()) ? true : false;
            this.hasOBSS64 = !string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim()) ? true : false;
            this.hasOther86 = !string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim()) ? true : false;

            this.RefreshControlContent();
        }

        /// <summary>
        /// b forces the found state: with b true the found title and image appear even if every box
        /// is blank. With b false the state follows the boxes, and it counts as found if any
        /// trimmed box text is non-empty.
        /// </summary>
        private void RefreshControlContent(bool b=false)
        {
            bool hasOBS = b;

            if (!string.IsNullOrEmpty(this.OBSLocation86TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OBSLocation64TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OBSSLocation86TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OBSSLocation64TextBox.Text.Trim()) ||
                !string.IsNullOrEmpty(this.OtherLocation86TextBox.Text.Trim()))
            {
                hasOBS = true;
            }

            // The title is set directly, so this method must run on the UI thread. Only the image
            // change below is queued.
            this.TitleTextBlock.Text = hasOBS ? Encrypt.TEXT("点击确定自动安装对应插件") : Encrypt.TEXT("未发现OBS安装位置");
            this.RefreshLoopImageByHasOBS(hasOBS);
        }

        /// <summary>
        /// pic_2 is shown for the found state and pic_1 otherwise.
        /// </summary>
        private void RefreshLoopImageByHasOBS(bool hasOBS)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                this.LoopImage.Source = new BitmapImage(new Uri(Encrypt.TEXT("Images/findOBS/") + (hasOBS ? Encrypt.TEXT("pic_2.png") : Encrypt.TEXT("pic_1.png")), UriKind.Relative));
            }));
        }

        /// <summary>
        /// Uses the same two images as RefreshLoopImageByHasOBS but chooses by isStop: pic_1 while
        /// a search runs, pic_2 once it has stopped.
        /// </summary>
        private void RefreshLoopImageByIsStop()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                this.LoopImage.Source = new BitmapImage(new Uri(Encrypt.TEXT("Images/findOBS/") + (isStop ? Encrypt.TEXT("pic_2.png") : Encrypt.TEXT("pic_1.png")), UriKind.Relative));
            }));
        }

        /// <summary>
        /// Switches the dialog into search mode on the UI thread, then runs FindOBSBLL's full or
        /// default search on a worker thread.
        /// </summary>
        private void LoopDirectory(bool isFull)
        {
            this.FunctionButtonWrapPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.CancelButtonWrapPanel.Visibility = System.Windows.Visibility.Visible;
            // The location rows and the full-search button are disabled so the boxes cannot be
            // edited while hits are written into them.
            this.OBSLocationGrid.IsEnabled = false;
            this.FullLocationLoopButton.IsEnabled = false;
            this.TitleTextBlock.Text = Encrypt.TEXT("扫描中...");
            this.LocationLoopTextBox.Text = Encrypt.TEXT("");
            // isStop is set before the worker starts so that the indicator and image below show
            // the running state.
            isStop = false;
            this.RefreshLeftImage();
            this.RefreshLoopImageByIsStop();
            // The worker receives SetLoopProcess and SetFindedOBSLocation as callbacks, and both
            // queue their control changes through the dispatcher.
            BackgroundWorker bw = new BackgroundWorker();
            //编写任务
            bw.DoWork += new DoWorkEventHandler((_sender, _e) =>
            {
                // isFull is true when called from FullLocationLoopButton_Click. It is false for
                // the first-use search and for the default-search button.
                if (isFull)
                {
                    FindOBSBLL.LoopFullDirectory(this.SetLoopProcess, this.SetFindedOBSLocation);
                }
                else
                {
                    FindOBSBLL.LoopDefaultDirectory(this.SetLoopProcess, this.SetFindedOBSLocation);
                }
            });
            //编写任务完成后所作操作
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler((_sender, _e) =>
            {
                // This handler runs on the UI thread, since RunWorkerCompleted is raised through
                // the synchronization context captured by RunWorkerAsync. isStop is still false
                // here only when the search ended without a cancel; CancelButton_Click then runs
                // the same refill-and-save step a cancel would.
                if (!isStop)
                {
                    this.CancelButton_Click(null, null);
                }
                this.FunctionButtonWrapPanel.Visibility = System.Windows.Visibility.Visible;
                this.CancelButtonWrapPanel.Visibility = System.Windows.Visibility.Collapsed;
                this.OBSLocationGrid.IsEnabled = true;
                this.FullLocationLoopButton.IsEnabled = true;
                // isStop is forced true so that later searches and the indicator see the idle
                // state.
                isStop = true;
                this.RefreshLeftImage();

                // Both branches report the end of the search. They differ in the title, in whether
                // the default-search button is shown, and in the forced found state passed to
                // RefreshControlContent.
                if (!this.hasOBSC86 && !this.hasOBSC64 && !this.hasOBSS86 && !this.hasOBSS64 && !this.hasOther86)
                {
                    this.TitleTextBlock.Text = Encrypt.TEXT("未发现OBS安装位置");
                    this.LocationLoopTextBox.Text = Encrypt.TEXT("搜索完毕");
                    this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.TitleTextBlock.Text = Encrypt.TEXT("点击确定自动安装对应插件");
                    this.LocationLoopTextBox.Text = Encrypt.TEXT("搜索完毕");
                    this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                    this.RefreshControlContent(true);
                }
            });
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Can be called from the worker thread because the update is queued on the dispatcher.
        /// Long text keeps its tail: a 70-character path becomes "..." plus its last 56 characters,
        /// while text of 56 characters or fewer is shown unchanged.
        /// </summary>
        public void SetLoopProcess(string s)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                this.LocationLoopTextBox.Text = s;
                if (this.LocationLoopTextBox.Text.Length > 56)
                {
                    this.LocationLoopTextBox.Text = Encrypt.TEXT("...") + this.LocationLoopTextBox.Text.Substring(this.LocationLoopTextBox.Text.Length - 56);
                }
            }));
        }

        /// <summary>
        /// Only the first hit per slot is kept. Once a slot's flag is true, later hits of that type
        /// are ignored even if their path differs. Each accepted hit is saved at once, so an
        /// interrupted search still keeps what it found so far.
        /// </summary>
        private void SetFindedOBSLocation(FindOBSBLL.FindedDirectory f)
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                switch (f.type)
                {
                    case FindOBSBLL.Type.xOBSC86:
                        if (!this.hasOBSC86)
                        {
                            this.OBSLocation86TextBox.Text = f.path;
                            this.hasOBSC86 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOBSC64:
                        if (!this.hasOBSC64)
                        {
                            this.OBSLocation64TextBox.Text = f.path;
                            this.hasOBSC64 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOBSS86:
                        if (!this.hasOBSS86)
                        {
                            this.OBSSLocation86TextBox.Text = f.path;
                            this.hasOBSS86 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOBSS64:
                        if (!this.hasOBSS64)
                        {
                            this.OBSSLocation64TextBox.Text = f.path;
                            this.hasOBSS64 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    case FindOBSBLL.Type.xOther86:
                        if (!this.hasOther86)
                        {
                            this.OtherLocation86TextBox.Text = f.path;
                            this.hasOther86 = true;
                            this.RefreshControlContent(true);
                            this.SaveOBSLocation();
                        }
                        break;
                    // Types other than the five listed change nothing but still reach the
                    // completion check below.
                    default: break;
                }


                //自动关闭搜索
                if (
                    (!is64BitOperatingSystem && this.hasOBSC86 && this.hasOBSS86 && this.hasOther86) ||
                    (is64BitOperatingSystem && this.hasOBSC86 && this.hasOBSC64 && this.hasOBSS86 && this.hasOBSS64 && this.hasOther86)
                    )
                {
                    // A search counts as complete with three slots filled on a 32-bit OS or all
                    // five on a 64-bit OS. Because CancelButton_Click sets isStop, the worker's
                    // completion handler later skips its own call to CancelButton_Click.
                    this.CancelButton_Click(null, null);
                }
            }));
        }

        /// <summary>
        /// DragMove throws when the left button is no longer pressed. Any exception from it is
        /// swallowed, so the click is simply ignored.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DragMove();
            }
            catch
            {
            }
        }



        /// <summary>
        /// The hook needs the window's HWND, which exists only from this point; before then
        /// FromVisual gives no HwndSource.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(WndProc);
            }
        }

        /// <summary>
        /// Message 1027 is handled like pressing OK and closes the window. handled stays false and
        /// zero is returned, so every message, 1027 included, still goes on to the window's normal
        /// handling.
        /// </summary>
        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam,
            ref bool handled)
        {
            #region 系统设置的热键
            switch (msg)
            {
                default:
                    break;
                case 1027:
                    OKButton_Click(null, null);
                    break;
            }
            #endregion

            return IntPtr.Zero;
        }


        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Every close path saves the boxes first when the settings were loaded, including the close
        /// button, OK, and the message hook, and then passes the settings to the listener. Closing
        /// is never cancelled.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (_sceneSettings != null)
            {
                if (!isStop)
                {
                    this.CancelButton_Click(null, null);
                }
                this.SaveOBSLocation();
            }
            if (OnWindowClosed != null)
            {
                OnWindowClosed(_sceneSettings);
            }
        }

        /// <summary>
        /// The setter ignores its value, so a skin passed through IDialog has no effect on this
        /// window.
        /// </summary>
        public Skin Skin
        {
            set { }
        }


        /// <summary>
        /// This explicit IDialog member opens the window without blocking, using Window.Show.
        /// </summary>
        void IDialog.Show()
        {
            Show();
        }

        //对外传递
        public delegate void WindowClosed(OBSDirectoryList sceneSetting);
        /// <summary>
        /// Raised from OnClosing with _sceneSettings as the argument.
        /// </summary>
        public event WindowClosed OnWindowClosed;

        /// <summary>
        /// Runs the default search again without clearing the boxes. Slots that are already flagged
        /// keep their paths, and hits for them are ignored.
        /// </summary>
        private void DefaultLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            this.LoopDirectory(false);
        }

        private void InstallOBSButton_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Close goes through OnClosing, which saves the boxes and notifies OnWindowClosed.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Ends search mode on the UI thread. It is also called by the worker's completion handler,
        /// by SetFindedOBSLocation and by OnClosing. Example: after a full search that found only
        /// Studio x64, the earlier classic x86 path comes back from defaultxOBSC86 and hasOBSC86
        /// becomes true.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // isStop is set first so that the indicator refreshed below shows the idle state.
            isStop = true;
            this.CancelButtonWrapPanel.Visibility = System.Windows.Visibility.Collapsed;
            this.FunctionButtonWrapPanel.Visibility = System.Windows.Visibility.Visible;
            this.OBSLocationGrid.IsEnabled = true;
            //防止搜索过程中关闭，使用之前的内容补齐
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
            // Saving after the refill writes the restored paths to disk as well.
            this.SaveOBSLocation();


            this.RefreshControlContent();
            this.RefreshLeftImage();

            //手动关闭搜索
            if (this.hasOBSC86 || this.hasOBSC64 || this.hasOBSS86 || this.hasOBSS64 || this.hasOther86)
            {
                SetLoopProcess(Encrypt.TEXT("搜索完毕"));
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                SetLoopProcess(Encrypt.TEXT("搜索完毕"));
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void FullLocationLoopButton_Click(object sender, RoutedEventArgs e)
        {
            // The current paths are copied before the boxes are cleared. When a full search is
            // cancelled or ends, CancelButton_Click uses these copies to refill any slot the search
            // did not find again. Without the copies, the paths would be lost, because the cleared
            // boxes are saved to disk just below.
            this.defaultxOBSC86 = this.OBSLocation86TextBox.Text;
            this.defaultxOBSC64 = this.OBSLocation64TextBox.Text;
            this.defaultxOBSS86 = this.OBSSLocation86TextBox.Text;
            this.defaultxOBSS64 = this.OBSSLocation64TextBox.Text;
            this.defaultxOther86 = this.OtherLocation86TextBox.Text;

            OBSLocation86TextBox.Text = "";
            OBSLocation64TextBox.Text = "";
            OBSSLocation86TextBox.Text = "";
            OBSSLocation64TextBox.Text = "";
            OtherLocation86TextBox.Text = "";
            // The flags are cleared with the boxes so that SetFindedOBSLocation accepts the first
            // hit for every slot again.
            this.hasOBSC86 = false;
            this.hasOBSC64 = false;
            this.hasOBSS86 = false;
            this.hasOBSS64 = false;
            this.hasOther86 = false;
            this.SaveOBSLocation();
            LoopDirectory(true);
        }

        /// <summary>
        /// Keeps the text only when FileIO.IsSecurityAccessFolder accepts it and the folder holds
        /// the classic executable. Blank, rejected or non-matching text is replaced by the saved
        /// _sceneSettings.OBSClassical.x86, and the last case first shows a modal warning. The
        /// handler needs _sceneSettings to be loaded.
        /// </summary>
        private void OBSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
 {
            string filePath = this.OBSLocation86TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                this.OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            }
            else if (!FileIO.IsSecurityAccessFolder(filePath))
            {
                this.OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            }
            else if (File.Exists(System.IO.Path.Combine(filePath, Encrypt.TEXT("OBS.exe"))))
            {
                // File.Exists above tested the untrimmed text; only now is the trimmed form
                // written back.
                OBSLocation86TextBox.Text = filePath.Trim();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效","手动选择文件夹",true);
                this.OBSLocation86TextBox.Text = _sceneSettings.OBSClassical.x86;
            }
        }

        /// <summary>
        /// The picker opens at the current path. A cancelled pick, the same path, or a path already
        /// saved in any slot ends here, and the last case shows a tip. Only a folder holding the
        /// classic executable is put in the box and saved; otherwise a modal warning appears and
        /// the box keeps its value.
        /// </summary>
        private void OBSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string lastpath = this.OBSLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(lastpath);

            #region 防止重复
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            // Equals is an ordinal, case-sensitive compare, so "C:\Tools" and "c:\tools" count as
            // different paths here and in isExistPath.
            if (selectedPath.Equals(lastpath))
            {
                return;
            }

            // isExistPath checks the saved settings, not the boxes, so a path shown in a box but
            // not yet saved is not matched.
            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径");
                return;
            }
            #endregion

            if (selectedPath != string.Empty && File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation86TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;

                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        /// <summary>
        /// The box text is passed on unchanged. Only an empty box gives the tip, so whitespace or a
        /// missing folder still goes to OpenFolder.
        /// </summary>
        private void OpenOBSLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OBSLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                CalabashTools.DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现32位OBS");
            }
        }

        /// <summary>
        /// Same flow as OBSLocation86TextBox_TextChanged, but for the classic x64 slot; it falls
        /// back to _sceneSettings.OBSClassical.x64.
        /// </summary>
        private void OBSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string filePath = this.OBSLocation64TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                this.OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            }
            else if (!FileIO.IsSecurityAccessFolder(filePath))
            {
                this.OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            }
            else if (File.Exists(System.IO.Path.Combine(filePath, Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation64TextBox.Text = filePath.Trim();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                this.OBSLocation64TextBox.Text = _sceneSettings.OBSClassical.x64;
            }
        }

        /// <summary>
        /// Uses the same checks as OBSLocationSelect86Button_Click and tests the chosen folder for
        /// the classic executable before it replaces the x64 box.
        /// </summary>
        private void OBSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string lastpath = this.OBSLocation64TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(lastpath);

            #region 防止重复
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(lastpath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径");
                return;
            }
            #endregion

            if (selectedPath != string.Empty && File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("OBS.exe"))))
            {
                OBSLocation64TextBox.Text = selectedPath.Trim();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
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
                Tip("打开文件夹失败, 未发现64位OBS");
            }
        }

        /// <summary>
        /// Studio x86 box: the folder must contain obs32.exe, otherwise the text falls back to
        /// _sceneSettings.OBSStudio.x86.
        /// </summary>
        private void OBSSLocation86TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string filePath = this.OBSSLocation86TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                this.OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            }
            else if (!FileIO.IsSecurityAccessFolder(filePath))
            {
                this.OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            }
            else if (File.Exists(System.IO.Path.Combine(filePath, Encrypt.TEXT("obs32.exe"))))
            {
                OBSSLocation86TextBox.Text = filePath.Trim();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                this.OBSSLocation86TextBox.Text = _sceneSettings.OBSStudio.x86;
            }
        }

        /// <summary>
        /// Studio x86 picker: accepts and saves only a folder holding obs32.exe. Otherwise its
        /// warning describes the expected bin\32bit folder shape.
        /// </summary>
        private void OBSSLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string lastpath = this.OBSSLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(lastpath);

            #region 防止重复
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(lastpath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径");
                return;
            }
            #endregion

            if (selectedPath != string.Empty && File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("obs32.exe"))))
            {
                OBSSLocation86TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\32bit\"这样的路径", "手动选择文件夹", true);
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
                Tip("打开文件夹失败, 未发现32位OBS Studio");
            }
        }

        /// <summary>
        /// Studio x64 box: the folder must contain obs64.exe, otherwise the text falls back to
        /// _sceneSettings.OBSStudio.x64.
        /// </summary>
        private void OBSSLocation64TextBox_TextChanged(object sender, RoutedEventArgs e)
        {
            string filePath = this.OBSSLocation64TextBox.Text;
            if (string.IsNullOrWhiteSpace(filePath))
            {
                this.OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            }
            else if (!FileIO.IsSecurityAccessFolder(filePath))
            {
                this.OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            }
            else if (File.Exists(System.IO.Path.Combine(filePath, Encrypt.TEXT("obs64.exe"))))
            {
                OBSSLocation64TextBox.Text = filePath.Trim();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
                this.OBSSLocation64TextBox.Text = _sceneSettings.OBSStudio.x64;
            }
        }

        /// <summary>
        /// Studio x64 picker: same flow as the Studio x86 picker, but it tests for obs64.exe.
        /// </summary>
        private void OBSSLocationSelect64Button_Click(object sender, RoutedEventArgs e)
        {
            string lastpath = this.OBSSLocation64TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(lastpath);

            #region 防止重复
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(lastpath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径");
                return;
            }
            #endregion

            if (selectedPath != string.Empty && File.Exists(System.IO.Path.Combine(selectedPath, Encrypt.TEXT("obs64.exe"))))
            {
                OBSSLocation64TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不正确, 正确的文件夹应该类似\"obs-studio\\bin\\64bit\"这样的路径", "手动选择文件夹", true);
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
                Tip("打开文件夹失败, 未发现64位OBS Studio");
            }
        }

        /// <summary>
        /// The other-tool slot accepts a folder that holds either of the two executables checked
        /// below.
        /// </summary>
        private void OtherLocationSelect86Button_Click(object sender, RoutedEventArgs e)
        {
            string lastpath = this.OtherLocation86TextBox.Text;
            string selectedPath = FileIO.BrowseFolder(lastpath);

            #region 防止重复
            if (string.IsNullOrEmpty(selectedPath))
            {
                return;
            }

            if (selectedPath.Equals(lastpath))
            {
                return;
            }

            if (isExistPath(selectedPath))
            {
                Tip("已存在相同的OBS路径");
                return;
            }
            #endregion

            string checkPathA = System.IO.Path.Combine(selectedPath, Encrypt.TEXT("PandaTool.exe"));
            string checkPathB = System.IO.Path.Combine(selectedPath, Encrypt.TEXT("Haibo.exe"));
            bool checkPanda = File.Exists(checkPathA);
            bool checkHaibo = File.Exists(checkPathB);

            // & evaluates both sides, which are plain bools already computed above, so the result
            // matches &&.
            if (selectedPath != string.Empty & (checkPanda || checkHaibo))
            {
                OtherLocation86TextBox.Text = selectedPath.Trim();
                this.SaveOBSLocation();
                this.DefaultLocationLoopButton.Visibility = System.Windows.Visibility.Collapsed;
                this.InstallOBSButton.Visibility = System.Windows.Visibility.Collapsed;
                this.OKButton.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Warning("选择的文件夹不是OBS文件夹, 选择无效", "手动选择文件夹", true);
            }
        }

        private void OpenOtherLocation86Button_Click(object sender, RoutedEventArgs e)
        {
            string path = OtherLocation86TextBox.Text;
            if (!string.IsNullOrEmpty(path))
            {
                CalabashTools.DirectoryBLL.OpenFolder(path);
            }
            else
            {
                Tip("打开文件夹失败, 未发现其他类型的直播工具");
            }
        }

        /// <summary>
        /// Returns true when the path equals any of the five saved values, using ordinal
        /// comparison. A null saved value never matches, since Equals(null) is false. All five are
        /// checked even after a match.
        /// </summary>
        private bool isExistPath(string selectedPath)
        {
            bool isExist = false;
            if (selectedPath.Equals(_sceneSettings.OBSClassical.x86))
            {
                isExist = true;
            }

            if (selectedPath.Equals(_sceneSettings.OBSClassical.x64))
            {
                isExist = true;
            }

            if (selectedPath.Equals(_sceneSettings.OBSStudio.x86))
            {
                isExist = true;
            }

            if (selectedPath.Equals(_sceneSettings.OBSStudio.x64))
            {
                isExist = true;
            }

            if (selectedPath.Equals(_sceneSettings.OtherClassical.x86))
            {
                isExist = true;
            }

            return isExist;
        }

        /// <summary>
        /// Non-modal: Show returns at once, and each caller returns right after calling Tip.
        /// </summary>
        private void Tip(string content, string title = "提示")
        {
            DialogTip dt = (DialogTip)DialogFactory.CreateDialog(typeof(DialogTip));
            dt.Title = title;
            dt.Content = content;
            dt.Show();
        }

        /// <summary>
        /// With mode true, ShowDialog blocks the caller until the warning closes, so the
        /// TextChanged handlers reset their box only after the user dismisses it. With mode false,
        /// Show returns at once.
        /// </summary>
        private void Warning(string content, string title = "警告", bool mode = false)
        {
            DialogWarning nd = (DialogWarning)DialogFactory.CreateDialog(typeof(DialogWarning));
            nd.Title = title;
            nd.Content = content;
            if (mode)
            {
                nd.ShowDialog();
            }
            else { 
                nd.Show();
            }
        }
    }
}
