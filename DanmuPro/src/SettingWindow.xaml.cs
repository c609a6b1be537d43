/*
 * Backs the settings window: it loads stored options from a Settings object into check boxes, text
 * boxes and radio buttons, and writes each change back as soon as the user clicks. Two hotkey
 * boxes, connect and pause, add their captured key combinations to a key list held in a static
 * field, and the whole list is registered again with the main window's hotkey capture client after
 * each addition or removal. Restoring defaults rewrites the layout, read, speak and hotkey
 * settings, empties the blacklist, VIP, speak content and record lists, and asks the main window
 * to refresh once every step has worked. Backup zips the config folder and part of the resource
 * folder, and import unpacks such a zip and copies it back over those folders.
 */
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Hotkey;
using DanmuPro.Model;
using static DanmuPro.Model.BlacklistSettingModel;
using static DanmuPro.Model.DefaultConfigModel;
using static DanmuPro.Model.DesktopSettingModel;
using static DanmuPro.Model.FullScreenSettingModel;
using static DanmuPro.Model.ObsSettingModel;
using static DanmuPro.Model.SpeakSettingModel;
using static DanmuPro.Model.TycoonListSettingModel;
using static DanmuPro.Model.TycoonSettingModel;
using DanmuPro.OtherModule;
using DanmuPro.Resources;
using DanmuPro.UserControls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using static DanmuPro.BLL.ListBLL;
using static DanmuPro.ViewBLL.MainViewBLL;

namespace DanmuPro
{
    /// <summary>
    /// SettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SettingWindow : Window
    {
        /// <summary>
        /// Source of every stored value read and written here; the binding methods and most click
        /// handlers return early while it is null.
        /// </summary>
        private Settings _setting;
        /// <summary>
        /// Owner window: the constructor reads its platform configuration, hotkey client and proxy,
        /// and the handlers below call its ShowInTaskbar and refresh methods.
        /// </summary>
        private MainWindow _mainWindow;
        /// <summary>
        /// Platform message formats that SaveDesktopFormatSetting, SaveOBSFormatSetting and
        /// SaveFullFormatSetting copy into the layout lists when defaults are restored.
        /// </summary>
        private PlatformConf _paltformConf;
        /// <summary>
        /// Trimmed text of the connect hotkey box at the moment it got focus, set in
        /// SetTextBox_GotFocus.
        /// </summary>
        private string connectTextBefore;
        /// <summary>
        /// Trimmed text of the pause hotkey box at the moment it got focus, set in
        /// SetTextBox_GotFocus.
        /// </summary>
        private string pauseTextBefore;
        /// <summary>
        /// Static, so it is shared by every SettingWindow and keeps its value after a window
        /// closes; a new window replaces it only when the proxy has SpeakInfo. Each entry is one
        /// key combination as an int array, and the whole list goes to client.RegisteredHotkeys
        /// whenever an entry is added or removed.
        /// </summary>
        static List<int[]> keyList;
        /// <summary>
        /// Hotkey capture client taken from the main window's hotkey handler; hotkey registration
        /// is skipped while it is null.
        /// </summary>
        private HotKeyCaptureClient client;

        /// <summary>
        /// Proxy holding SpeakInfo, whose key list, content list and record list this window reads
        /// and edits.
        /// </summary>
        OtherProxy _otherProxy;

        /// <summary>
        /// Called by the main window; its hotkeyEventHandler is read without a null check, so it
        /// must already be set when this window is built.
        /// </summary>
        internal SettingWindow(MainWindow mainWindow)
        {
            // Must run first, because the named controls used by the binding calls below are
            // created here.
            InitializeComponent();

            WindowExtention.ShieldingAlt(this);
            _setting = Settings.Instance("settings.ini");
            _mainWindow = mainWindow;
            _paltformConf = _mainWindow.platformConf;
            client = _mainWindow.hotkeyEventHandler.client;
            _otherProxy = _mainWindow.OtherProxy;
            // keyList is replaced only when SpeakInfo exists; otherwise it keeps whatever an
            // earlier window stored, or stays null.
            if (_otherProxy != null && _otherProxy.SpeakInfo != null)
            {
                keyList = _otherProxy.SpeakInfo.KeyList;
            }

            // Handlers are attached before the controls are filled. Setting IsChecked in code does
            // not raise Click, so the bind calls below fill the controls without saving anything
            // back.
            OnHotKeyUpdated();
            BindCheckBox();
            BindTextBox();
            BindRadioButton();
        }

        /// <summary>
        /// Hooks both hotkey boxes to one shared update check and to their own success handler,
        /// which validates the captured combination and stores it.
        /// </summary>
        private void OnHotKeyUpdated()
        {
            SetConnectDanmuHotkeyTextBox.OnHotkeyUpdated += OnHotkeyUpdated;
            SetPauseConnectHotkeyTextBox.OnHotkeyUpdated += OnHotkeyUpdated;
            SetConnectDanmuHotkeyTextBox.OnHotkeySuccess += OnHotkeySuccessConnect;
            SetPauseConnectHotkeyTextBox.OnHotkeySuccess += OnHotkeySuccessPause;
        }

        private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WindowExtention.ActivateDragMove(this);
        }

        private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //绑定本地设置
        private void BindCheckBox()
        {
            if (_setting == null)
            {
                return;
            }

            // Each log path box is enabled only while its log flag is on; SetCheckBox_Click keeps
            // that pairing when a flag changes later.
            SetLogAllCheckBox.IsChecked = _setting.FindSetLogAllFlag();
            SetLogAllPathTextBox.IsEnabled = _setting.FindSetLogAllFlag();
            SetLogDanmuCheckBox.IsChecked = _setting.FindSetLogDanmuFlag();
            SetLogDanmuPathTextBox.IsEnabled = _setting.FindSetLogDanmuFlag();
            SetLogGiftCheckBox.IsChecked = _setting.FindSetLogGiftFlag();
            SetLogGiftPathTextBox.IsEnabled = _setting.FindSetLogGiftFlag();
            SetLogSigninCheckBox.IsChecked = _setting.FindSetLogSigninFlag();
            SetLogSigninPathTextBox.IsEnabled = _setting.FindSetLogSigninFlag();
            SetShowQuitCheckBox.IsChecked = _setting.FindSetShowQuitFlag();
            SetMianTaskbarCheckBox.IsChecked = _setting.FindSetMainTaskbar();
            SetDanmuListTaskbarCheckBox.IsChecked = _setting.FindSetDanmuListTaskbar();
            SetSpeadHardwareCheckBox.IsChecked = _setting.FindSetSpeadHardware();
        }

        /// <summary>
        /// Fills the four log path boxes, then the hotkey boxes from the Display text of each
        /// stored HotkeyCell, returning as soon as a stored hotkey is null.
        /// </summary>
        private void BindTextBox()
        {
            if (_setting == null)
            {
                return;
            }

            SetLogAllPathTextBox.Text = _setting.FindSetLogAll();
            SetLogDanmuPathTextBox.Text = _setting.FindSetLogDanmu();
            SetLogGiftPathTextBox.Text = _setting.FindSetLogGift();
            SetLogSigninPathTextBox.Text = _setting.FindSetLogSignin();

            if (_setting.FindSetConnentDanmuHotkey() == null)
            {
                return;
            }
            // Display is the text saved by RegisterHotKeyCell from the trimmed box text, so the
            // box shows the combination as it was typed.
            SetConnectDanmuHotkeyTextBox.Text = _setting.FindSetConnentDanmuHotkey().Display;

            if (_setting.FindSetPauseConnectHotkey() == null)
            {
                return;
            }
            SetPauseConnectHotkeyTextBox.Text = (_setting.FindSetPauseConnectHotkey().Display);
        }

        /// <summary>
        /// Restores the quit behaviour pair first and then the log save rate group.
        /// </summary>
        private void BindRadioButton()
        {
            if (_setting == null)
            {
                return;
            }

            SetDireceQuitRadioButton.IsChecked = _setting.FindSetDirectQuit();
            SetMinimizeRaidoButton.IsChecked = _setting.FindSetMinimize();

            BindLogSaveRateRadioButton();
        }


        /// <summary>
        /// 绑定日志保存速率单选按钮
        /// </summary>
        private void BindLogSaveRateRadioButton()
        {
            // Only 1, 60 and 600 map to their own buttons; any other stored number, for example
            // 30, selects the second button as the comment below describes, and the stored value
            // itself is left unchanged.
            int saveRate = _setting.FindSetLogSaveRate();
            switch (saveRate)
            {
                case 1:
                    SaveRate1RadioButton.IsChecked = true;
                    // The tooltip takes the chosen button's Content, so it matches the label the
                    // user sees beside the selected rate.
                    UpdateToolTip(SaveRate1RadioButton.Content as string);
                    break;
                case 60:
                    SaveRate2RadioButton.IsChecked = true;
                    UpdateToolTip(SaveRate2RadioButton.Content as string);
                    break;
                case 600:
                    SaveRate3RadioButton.IsChecked = true;
                    UpdateToolTip(SaveRate3RadioButton.Content as string);
                    break;
                default:
                    //默认配置文件为每分钟保存一次
                    SaveRate2RadioButton.IsChecked = true;
                    UpdateToolTip(SaveRate2RadioButton.Content as string);
                    break;
            }
        }

        /// <summary>
        /// Puts cdText into a fixed sentence and sets it as the tooltip of the all, danmu and gift
        /// log boxes; the sign-in box's tooltip is not set here.
        /// </summary>
        private void UpdateToolTip(string cdText)
        {
            string toolTip = "日志记录为每" + cdText + "记录一次";
            SetLogAllCheckBox.ToolTip = toolTip;
            SetLogDanmuCheckBox.ToolTip = toolTip;
            SetLogGiftCheckBox.ToolTip = toolTip;
        }

        /// <summary>
        /// One handler for every settings check box: sender decides which flag is saved, and for
        /// the four log flags the matching path box is enabled or disabled to follow it. Casting
        /// IsChecked to bool needs a two-state box, since a null value would throw.
        /// </summary>
        private void SetCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (_setting == null) { return; }
            if (sender == SetLogAllCheckBox)
            {
                bool isChecked = (bool)SetLogAllCheckBox.IsChecked;
                _setting.SaveSetLogAllFlag(isChecked);
                SetLogAllPathTextBox.IsEnabled = isChecked;
            }
            else if (sender == SetLogDanmuCheckBox)
            {
                bool isChecked = (bool)SetLogDanmuCheckBox.IsChecked;
                _setting.SaveSetLogDanmuFlag(isChecked);
                SetLogDanmuPathTextBox.IsEnabled = isChecked;
            }
            else if (sender == SetLogGiftCheckBox)
            {
                bool isChecked = (bool)SetLogGiftCheckBox.IsChecked;
                _setting.SaveSetLogGiftFlag(isChecked);
                SetLogGiftPathTextBox.IsEnabled = isChecked;
            }
            else if (sender == SetLogSigninCheckBox)
            {
                bool isChecked = (bool)SetLogSigninCheckBox.IsChecked;
                _setting.SaveSetLogSigninFlag(isChecked);
                SetLogSigninPathTextBox.IsEnabled = isChecked;
            }
            else if (sender == SetShowQuitCheckBox)
            {
                _setting.SaveSetShowQuitFlag((bool)SetShowQuitCheckBox.IsChecked);
            }
            else if (sender == SetMianTaskbarCheckBox)
            {
                bool isChecked = (bool)SetMianTaskbarCheckBox.IsChecked;
                _setting.SaveSetMainTaskbar(isChecked);
                if (_mainWindow != null)
                {
                    // Only the main window is changed straight away.
                    _mainWindow.ShowInTaskbar = isChecked;
                }
            }
            else if (sender == SetDanmuListTaskbarCheckBox)
            {
                _setting.SaveSetDanmuListTaskbar((bool)SetDanmuListTaskbarCheckBox.IsChecked);
            }
            else if (sender == SetSpeadHardwareCheckBox)
            {
                // Hardware acceleration switch: Default lets WPF use the graphics hardware when it
                // can, SoftwareOnly forces software rendering; RenderOptions.ProcessRenderMode
                // applies to every window in the process.
                bool isChecked = (bool)SetSpeadHardwareCheckBox.IsChecked;
                _setting.SaveSetSpeadHardware(isChecked);
                if (isChecked)
                {
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
                }
                else
                {
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
                }
            }
        }

        /// <summary>
        /// Saves all three values on any click in the group rather than only the clicked button, so
        /// the stored direct quit, minimize and show quit flags are written together from the
        /// current controls.
        /// </summary>
        private void SetRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (_setting == null) { return; }
            _setting.SaveSetDirectQuit((bool)SetDireceQuitRadioButton.IsChecked);
            _setting.SaveSetMinimize((bool)SetMinimizeRaidoButton.IsChecked);
            _setting.SaveSetShowQuitFlag((bool)SetShowQuitCheckBox.IsChecked);
        }

        private void SaveRateRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (_setting == null) { return; }

            // The clicked button carries its rate in Tag as an integer string; a Tag of "60" would
            // be saved as 60, which BindLogSaveRateRadioButton maps back to the second button on
            // the next load. int.Parse throws if the Tag is missing or not a number.
            RadioButton radioBtn = sender as RadioButton;
            string cdText = radioBtn.Content as string;
            int saveRate = int.Parse(radioBtn.Tag as string);
            _setting.SetLogSaveRate(saveRate);
            UpdateToolTip(cdText);
        }

        /// <summary>
        /// Routes every browse, open and hotkey clear button by sender. Browse buttons pass the
        /// current trimmed path to the folder picker and save what it returns; open buttons only
        /// open the path in their box and save nothing.
        /// </summary>
        private void SetButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == SetLogAllButton)
            {
                string content = SetLogAllPathTextBox.Text.Trim();
                // The box is updated before saving, so the stored path is exactly what the picker
                // returned, trimmed.
                SetLogAllPathTextBox.Text = CalabashTools.FileIO.BrowseFolder(content);
                _setting.SaveSetLogAll(SetLogAllPathTextBox.Text.Trim());
            }
            else if (sender == SetLogDanmuButton)
            {
                string content = SetLogDanmuPathTextBox.Text.Trim();
                SetLogDanmuPathTextBox.Text = (CalabashTools.FileIO.BrowseFolder(content));
                _setting.SaveSetLogDanmu(SetLogDanmuPathTextBox.Text.Trim());
            }
            else if (sender == SetLogGiftButton)
            {
                string content = SetLogGiftPathTextBox.Text.Trim();
                SetLogGiftPathTextBox.Text = (CalabashTools.FileIO.BrowseFolder(content));
                _setting.SaveSetLogGift(SetLogGiftPathTextBox.Text.Trim());
            }
            else if (sender == SetLogSigninButton)
            {
                string content = SetLogSigninPathTextBox.Text.Trim();
                SetLogSigninPathTextBox.Text = CalabashTools.FileIO.BrowseFolder(content);
                _setting.SaveSetLogSignin(SetLogSigninPathTextBox.Text.Trim());
            }
            else if (sender == SetLogAllOpenButton)
            {
                CalabashTools.DirectoryBLL.OpenFolder(SetLogAllPathTextBox.Text.Trim());
            }
            else if (sender == SetLogDanmuOpenButton)
            {
                CalabashTools.DirectoryBLL.OpenFolder(SetLogDanmuPathTextBox.Text.Trim());
            }
            else if (sender == SetLogGiftOpenButton)
            {
                CalabashTools.DirectoryBLL.OpenFolder(SetLogGiftPathTextBox.Text.Trim());
            }
            else if (sender == SetLogSigninOpenButton)
            {
                CalabashTools.DirectoryBLL.OpenFolder(SetLogSigninPathTextBox.Text.Trim());
            }
            else if (sender == SetConnectDanmuButton)//连接断开停止
            {

                // Clearing the connect hotkey: the box is emptied first, the old combination is
                // taken out of keyList and the rest registered again, and finally an empty
                // HotkeyCell replaces the stored one. With no client or no keyList the method
                // returns before the stored hotkey is replaced.
                SetConnectDanmuHotkeyTextBox.Text = "";
                if (client == null) { return; }
                if (_setting.FindSetConnentDanmuHotkey() != null)
                {


                    if (keyList == null)
                    {
                        return;
                    }
                    // The stored KeyList is copied into an array because KeyListRemove takes the
                    // combination as int[]; registration is refreshed only when it reports a
                    // removal.
                    int[] keyArray = new int[_setting.FindSetConnentDanmuHotkey().KeyList.Count];
                    _setting.FindSetConnentDanmuHotkey().KeyList.CopyTo(keyArray, 0);
                    if (HotKeyBLL.KeyListRemove(keyList, keyArray))
                    {
                        client.RegisteredHotkeys(keyList);
                    }
                }
                HotkeyCell cell = new HotkeyCell();
                _setting.SaveSetConnentDanmu(cell);
            }
            else if (sender == SetPauseConnectButton)
            {
                // Same sequence as the connect branch above, applied to the pause hotkey.
                SetPauseConnectHotkeyTextBox.Text = ("");
                if (client == null) { return; }
                if (_setting.FindSetPauseConnectHotkey() != null)
                {
                    if (keyList == null)
                    {
                        return;
                    }
                    int[] keyArray = new int[_setting.FindSetPauseConnectHotkey().KeyList.Count];
                    _setting.FindSetPauseConnectHotkey().KeyList.CopyTo(keyArray, 0);
                    if (HotKeyBLL.KeyListRemove(keyList, keyArray))
                    {
                        client.RegisteredHotkeys(keyList);
                    }
                }
                HotkeyCell cell = new HotkeyCell();
                _setting.SaveSetPauseConnect(cell);
            }
        }

        /// <summary>
        /// Records the trimmed hotkey text as it was when the box was entered.
        /// </summary>
        private void SetTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender == SetConnectDanmuHotkeyTextBox)
            {
                connectTextBefore = SetConnectDanmuHotkeyTextBox.Text.Trim();
            }
            else if (sender == SetPauseConnectHotkeyTextBox)
            {
                pauseTextBefore = SetPauseConnectHotkeyTextBox.Text.Trim();
            }
        }

        /// <summary>
        /// Gives the tab control focus when any tab's header equals the value
        /// CalabashTools.Encrypt.TEXT returns for "快捷键"; the loop looks at all items, not only the
        /// selected one, and stops at the first item that is not a TabItem.
        /// </summary>
        private void SetHotKeyTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            for (int i = 0; i < SetHotKeyTabControl.Items.Count; i++)
            {
                TabItem item = SetHotKeyTabControl.Items[i] as TabItem;
                if (item == null)
                {
                    return;
                }
                if (item.Header.Equals(CalabashTools.Encrypt.TEXT("快捷键")))
                {
                    SetHotKeyTabControl.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Accepts an update only from this window's two hotkey boxes; any other sender gets false.
        /// </summary>
        private bool OnHotkeyUpdated(HotkeyTextBox sender)
        {
            bool isOk = false;
            if (sender == SetConnectDanmuHotkeyTextBox)
            {
                isOk = true;
            }
            else if (sender == SetPauseConnectHotkeyTextBox)
            {
                isOk = true;
            }
            return isOk;
        }

        /// <summary>
        /// Runs once the pause box has captured a combination. The text is checked with
        /// IsSetConnectHotKeyExsit and IsSpeakContentHotKeyExsit; on a match the user is warned and
        /// the box is cleared, otherwise the combination is added to keyList, registered, and
        /// stored as the pause hotkey.
        /// </summary>
        private void OnHotkeySuccessPause(HotkeyTextBox hotkeyTextbox)
        {
            string txt = hotkeyTextbox.Text;
            if (HotKeyBLL.IsSetConnectHotKeyExsit(txt) || HotKeyBLL.IsSpeakContentHotKeyExsit(txt))
            {
                DanmuPro.BLL.DialogBLL.Warning("发言和设置的快捷键不能重复", "警告", false);
                SetPauseConnectHotkeyTextBox.Text = ("");
                return;
            }

            HotkeyCell cell = RegisterHotKeyCell(SetPauseConnectHotkeyTextBox);
            _setting.SaveSetPauseConnect(cell);
        }

        /// <summary>
        /// Mirror of OnHotkeySuccessPause for the connect box, checked with IsSetPauseHotKeyExsit
        /// in place of the connect check.
        /// </summary>
        private void OnHotkeySuccessConnect(HotkeyTextBox hotkeyTextbox)
        {
            string txt = hotkeyTextbox.Text;
            if (HotKeyBLL.IsSetPauseHotKeyExsit(txt) || HotKeyBLL.IsSpeakContentHotKeyExsit(txt))
            {
                DanmuPro.BLL.DialogBLL.Warning("发言和设置的快捷键不能重复", "警告", false);
                SetConnectDanmuHotkeyTextBox.Text = ("");
                return;
            }

            HotkeyCell cell = RegisterHotKeyCell(SetConnectDanmuHotkeyTextBox);
            _setting.SaveSetConnentDanmu(cell);
        }

        /// <summary>
        /// Builds a HotkeyCell from the box's lastKeyDict values in the dictionary's enumeration
        /// order, with the trimmed box text as Display. For two entries with values 3 and 7,
        /// cell.KeyList gets 3 then 7, and the array {3, 7} is appended to keyList before the whole
        /// list is registered again. Returns null, without registering, when client or keyList is
        /// null.
        /// </summary>
        private HotkeyCell RegisterHotKeyCell(HotkeyTextBox hotkeyTextBox)
        {
            HotkeyCell cell = new HotkeyCell();
            List<int> keyList2 = new List<int>();
            foreach (KeyValuePair<string, int> pair in hotkeyTextBox.lastKeyDict)
            {
                keyList2.Add(pair.Value);
                cell.KeyList.Add(pair.Value);
            }
            cell.Display = (hotkeyTextBox.Text.Trim());

            if (client == null)
            {
                return null;
            }
            int[] keyArray = keyList2.ToArray();

            if (keyList == null)
            {
                return null;
            }
            keyList.Add(keyArray);
            client.RegisteredHotkeys(keyList);

            return cell;
        }

        /// <summary>
        /// Takes a stored combination out of keyList; a null cell, a null KeyList or an empty one
        /// returns false and leaves keyList alone. The caller must register keyList again when this
        /// returns true.
        /// </summary>
        private bool RemoveStoredHotKey(HotkeyCell stored)
        {
            if (stored == null || stored.KeyList == null || stored.KeyList.Count == 0)
            {
                return false;
            }
            int[] keyArray = new int[stored.KeyList.Count];
            stored.KeyList.CopyTo(keyArray, 0);
            return HotKeyBLL.KeyListRemove(keyList, keyArray);
        }

        /// <summary>
        /// Needs settings, the main window and SpeakInfo; without any of them the button does
        /// nothing. All the restore work runs in the callback, and only after the user confirms
        /// with OK.
        /// </summary>
        private void SetDefaultButton_Click(object sender, RoutedEventArgs e)
        {
            if (_setting == null || _mainWindow == null || _otherProxy == null || _otherProxy.SpeakInfo == null)
            {
                return;
            }

            DialogBLL.Question("确定恢复默认设置吗？", "恢复默认设置", "确定", "取消", (dr) =>
            {
                if (Calabash.Dialog.DialogResult.OK == dr)
                {
                    // Each default layout JSON is saved first and then deserialized; the tycoon,
                    // desktop and OBS objects are used only in the success test at the end, as
                    // proof that their JSON parsed.
                    string tempTycoonJsonByte = DefaultLayoutResource.DefaultTycoonLayoutConfig;
                    _setting.SaveTycoonContent(tempTycoonJsonByte);

                    TycoonSetting tempTycoon = CalabashTools.SerializeJson<TycoonSetting>.Instance(tempTycoonJsonByte);

                    string tempDesktopListJsonByte = DefaultLayoutResource.DefaultDesktopLayoutConfig;
                    _setting.SaveDesktopList(tempDesktopListJsonByte);
                    ItemDesktopListSetting tempDesktopList = CalabashTools.SerializeJson<ItemDesktopListSetting>.Instance(tempDesktopListJsonByte);

                    string tempOBSListJsonByte = DefaultLayoutResource.DefaultOBSLayoutConfig;
                    _setting.SaveOBSList(tempOBSListJsonByte);
                    ItemObsListSetting tempOBSList = CalabashTools.SerializeJson<ItemObsListSetting>.Instance(tempOBSListJsonByte);

                    string tempFullListJsonByte = DefaultLayoutResource.DefaultFullScreenLayoutConfig;
                    _setting.SaveFullList(tempFullListJsonByte);
                    CalabashTools.SerializeJson<ItemFullScreenListSetting>.Instance(tempFullListJsonByte);

                    // These copy the platform's message formats into the layout lists held by
                    // _setting and save the desktop, OBS and full-screen lists again on top of the
                    // defaults just written.
                    SaveDesktopFormatSetting();
                    SaveOBSFormatSetting();
                    SaveFullFormatSetting();

                    // Read settings go back to defaults with only danmu reading switched on;
                    // follow, gift, join and notice reading are stored as off.
                    _setting.SetReadSummarySettingsToDefault();//设置信息
                    _setting.SetReadDanmuSettingsToDefault();
                    _setting.SaveReadDanmu(true);
                    _setting.SetReadFollowSettingsToDefault();
                    _setting.SaveReadFollow(false);
                    _setting.SetReadGiftSettingsToDefault();
                    _setting.SaveReadGift(false);
                    _setting.SetReadJoinSettingsToDefault();
                    _setting.SaveReadJoin(false);
                    _setting.SetReadNoticeSettingsToDefault();
                    _setting.SaveReadNotice(false);
                    _setting.SetSpeakFollowToDefault();//发言信息
                    _setting.SetSpeakGiftToDefault();
                    _setting.SetSpeakJoinToDefault();
                    _setting.SetConfigSettingDefault();

                    // This clears the stored connect and pause hotkeys and their boxes, and takes
                    // them out of the registered key list.
                    SetConfigHotKeyDefault();

                    // Each list below is emptied in memory and written to its file; its flag stays
                    // false when the list or its elements are null, which makes the restore report
                    // failure.
                    bool blackSaveFlag = false;
                    if (blacklistElementList != null && blacklistElementList.Elements != null)
                    {
                        blacklistElementList.Elements.Clear();
                        string path = blacklistFilePath;
                        // blacklistElementList, viplistElementList and their file paths come from
                        // the using static imports at the top.
                        blackSaveFlag = WriteListJsonToFile<DanmuPro.Model.BlacklistSettingModel.ElementList>(blacklistElementList, path);
                    }

                    bool vipSaveFlag = false;
                    if (viplistElementList != null && viplistElementList.Elements != null)
                    {
                        viplistElementList.Elements.Clear();
                        string path = viplistFilePath;
                        vipSaveFlag = WriteListJsonToFile<DanmuPro.Model.TycoonListSettingModel.ElementList>(viplistElementList, path);
                    }

                    bool contentSaveFlag = false;
                    if (_otherProxy.SpeakInfo.ContentList != null
                        && _otherProxy.SpeakInfo.ContentList.ContentElements != null)
                    {
                        _otherProxy.SpeakInfo.ContentList.ContentElements.Clear();
                        string path = _setting.FindSpeakContentPath();
                        // The speak content and record lists are written to the paths stored in
                        // settings, not to fixed paths.
                        contentSaveFlag = WriteListJsonToFile<ContentElementList>(_otherProxy.SpeakInfo.ContentList, path);
                    }

                    bool recordSaveFlag = false;
                    if (_otherProxy.SpeakInfo.RecordList != null
                    && _otherProxy.SpeakInfo.RecordList.RecordElements != null)
                    {
                        _otherProxy.SpeakInfo.RecordList.RecordElements.Clear();
                        string path = _setting.FindSpeakRecordPath();
                        recordSaveFlag = WriteListJsonToFile<RecordElementList>(_otherProxy.SpeakInfo.RecordList, path);
                    }

                    // Success needs every parse and all four list writes to have worked; otherwise
                    // the failure tip is shown, although everything above has already been saved.
                    if (tempTycoon != null
                        && tempDesktopList != null
                        && tempOBSList != null
                        && tempFullListJsonByte != null
                        && blackSaveFlag
                        && vipSaveFlag
                        && contentSaveFlag
                        && recordSaveFlag)
                    {
                        try
                        {
                            // BeginInvoke only queues the refreshes; they run after this callback
                            // returns, so exceptions they throw are not caught by the catch below.
                            // All four use the same priority, so they run in the order queued.
                            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                _mainWindow.RefreshDesktopList();
                            }));
                            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                _mainWindow.RefreshOBSList();
                            }));
                            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                _mainWindow.RefreshFullList();
                            }));
                            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                            {
                                _mainWindow.InitSpeakAndReadInfo();
                            }));
                            // Rebinding reads the restored values back into this window's
                            // controls; an exception here is swallowed and the success tip still
                            // shows.
                            BindCheckBox();
                            BindTextBox();
                            BindRadioButton();
                        }
                        catch
                        {

                        }

                        DialogBLL.Tip("恢复成功", "提示", true, "", null);
                    }
                    else
                    {
                        DialogBLL.Tip("恢复失败", "提示", true, "", null);
                    }
                }
            });
        }

        /// <summary>
        /// 恢复热键配置文件默认值
        /// </summary>
        private void SetConfigHotKeyDefault()
        {
            // Clears both stored hotkeys: their combinations leave keyList, the list is registered
            // once, and both boxes and stored cells are emptied. Nothing happens while keyList or
            // _setting is null.
            if (keyList == null || _setting == null)
            {
                return;
            }

            bool removed = RemoveStoredHotKey(_setting.FindSetConnentDanmuHotkey());
            // The call is written before || so the pause hotkey is removed even when the connect
            // hotkey already was; with the operands swapped, short-circuiting would skip the
            // second removal.
            removed = RemoveStoredHotKey(_setting.FindSetPauseConnectHotkey()) || removed;
            if (removed && client != null)
            {
                client.RegisteredHotkeys(keyList);
            }

            SetConnectDanmuHotkeyTextBox.Text = string.Empty;
            HotkeyCell cell = new HotkeyCell();
            _setting.SaveSetConnentDanmu(cell);

            SetPauseConnectHotkeyTextBox.Text = string.Empty;
            HotkeyCell cell2 = new HotkeyCell();
            _setting.SaveSetPauseConnect(cell2);
        }

        /// <summary>
        /// Saves a zip of the config folder and of the resource folder minus three excluded paths;
        /// the staging folder at TARGET_ZIP_PATH is zipped into the chosen file and then deleted.
        /// Cancelling the dialog does nothing, and any exception shows error 28007001 with the
        /// stack trace.
        /// </summary>
        private void SetBackupButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog exportDialog = new System.Windows.Forms.SaveFileDialog()
            {
                Title = "请选择备份文件路径",
                Filter = "压缩文件|*.zip"
            };
            try
            {
                exportDialog.FileName = SettingConfig.BACKUP_FILE_NAME;
                if (exportDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    // An existing file at the chosen name is deleted before anything is copied or
                    // zipped.
                    if (CalabashTools.FileIO.ExistFile(exportDialog.FileName))
                    {
                        CalabashTools.FileIO.DeleteFile(exportDialog.FileName);
                    }

                    //拷贝配置信息
                    CalabashTools.FileIO.CopyFolderWhole2(SettingConfig.CONFIG_PATH, SettingConfig.CONFIG_TARGET_PATH, false);
                    // These three paths are left out of the backup, and import leaves the same
                    // three in place.
                    List<string> filterList = new List<string>()
                    {
                        SettingConfig.UN_BACKUP_PATH_TEMP,
                        SettingConfig.UN_BACKUP_PATH_SPLASH,
                        SettingConfig.UN_BACKUP_PATH_CACHE
                    };
                    //拷贝资源信息
                    CalabashTools.FileIO.CopyFolderPart(SettingConfig.RESOURCE_PATH, SettingConfig.RESOURCE_TARGET_PATH, filterList, false);

                    //压缩文件
                    CalabashTools.FileIO.Zip(SettingConfig.TARGET_ZIP_PATH, exportDialog.FileName);
                    //删除目录
                    CalabashTools.FileIO.DeleteDirectory2(SettingConfig.TARGET_ZIP_PATH);

                    // Reached only when every copy, zip and delete above returned without
                    // throwing.
                    DialogBLL.Tip("备份成功", "提示", true, "", null);
                }

            }
            catch (Exception ex)
            {
                DanmuPro.BLL.DialogBLL.Error(28007001, $"备份失败{Environment.NewLine}{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Restores a backup zip: it is size checked, unpacked to a fresh folder, and its config
        /// and resource folders are copied over the live ones. The user is told to restart
        /// afterwards; nothing here reloads the running settings.
        /// </summary>
        private void SetImportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Makes sure the live resource and config folders exist before anything is copied
                // into them.
                ReadyConfigPath();

                string[] fileNames = CalabashTools.FileIO.GetOpenZipFileDialogReturnFileFullName(false);

                // A cancelled dialog returns here, and a chosen path that no longer exists returns
                // just below.
                if (fileNames == null || fileNames.Length == 0)
                {
                    return;
                }

                // Only the first chosen file is used.
                string zipPath = fileNames[0];
                if (!CalabashTools.FileIO.ExistFile(zipPath))
                {
                    return;
                }


                // The limit is 1024 * 1024 * 100 = 104,857,600 bytes; a file of exactly that size
                // still passes, because the test is strictly greater than.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(zipPath);
                //大于100MB
                if (fileInfo.Length > (1024 * 1024 * 100))
                {
                    DialogBLL.Tip("文件过大，不能超过100M", "提示", true, "", null);
                    return;
                }

                //解压文件
                string TARGET_UNZIP_PATH = System.IO.Path.Combine(CalabashTools.DirectoryBLL.PersonalFolder, CalabashTools.Encrypt.TEXT("Calabash"), CalabashTools.DateTimeBLL.CurrentSecondStamp() + CalabashTools.Encrypt.TEXT("backupZip"));
                // The unpack folder sits under the personal folder with the current second stamp
                // in its name, so each import unpacks into its own folder; the zip must hold
                // config and resource at its top level.
                string TARGET_UNZIP_PATH_CONFIG = System.IO.Path.Combine(TARGET_UNZIP_PATH, CalabashTools.Encrypt.TEXT("config"));
                string TARGET_UNZIP_PATH_RESOURCE = System.IO.Path.Combine(TARGET_UNZIP_PATH, CalabashTools.Encrypt.TEXT("resource"));

                bool unZipState = CalabashTools.FileIO.UnZip(zipPath, TARGET_UNZIP_PATH, false);

                bool directoryExistConfig = CalabashTools.DirectoryBLL.DirectoryExsits(TARGET_UNZIP_PATH_CONFIG);
                bool directoryExistRes = CalabashTools.DirectoryBLL.DirectoryExsits(TARGET_UNZIP_PATH_RESOURCE);

                // Import goes ahead only when unzipping reported success and both folders exist;
                // otherwise error 28007002 is shown.
                if (unZipState && directoryExistConfig && directoryExistRes)
                {
                    // DoWork only posts the copy back to the dispatcher, so the deleting and
                    // copying run on the UI thread after this handler returns, and this method's
                    // catch never sees their exceptions.
                    System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                    worker.DoWork += new System.ComponentModel.DoWorkEventHandler((s, e1) =>
                        {
                            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
                                {
                                    //删除目录中所有子目录和文件
                                    CalabashTools.FileIO.DelectDirChild(SettingConfig.CONFIG_PATH);
                                    // Config is emptied completely before the backup's config is
                                    // copied in, so no file from the old config survives.
                                    CalabashTools.FileIO.CopyFolderWhole2(TARGET_UNZIP_PATH_CONFIG, SettingConfig.CONFIG_PATH, false);

                                    //删除目录中子目录和文件，不包括指定文件
                                    List<string> unDelList = new List<string>()
                                    {
                                        SettingConfig.UN_BACKUP_PATH_TEMP,
                                        SettingConfig.UN_BACKUP_PATH_SPLASH,
                                        SettingConfig.UN_BACKUP_PATH_CACHE
                                    };
                                    // Resource is emptied except for the three kept paths, which
                                    // match the paths backup leaves out.
                                    CalabashTools.FileIO.DelectDirChild2(SettingConfig.RESOURCE_PATH, unDelList);
                                    CalabashTools.FileIO.CopyFolderWhole2(TARGET_UNZIP_PATH_RESOURCE, SettingConfig.RESOURCE_PATH, false);
                                    // Shown from the queued work, so it appears only after both
                                    // copies have finished.
                                    DialogBLL.Tip("导入成功，请重启助手", "提示", true, "", null);
                                }));

                        });
                    // RunWorkerAsync returns at once; the click handler ends before any copying
                    // starts.
                    worker.RunWorkerAsync();


                }
                else
                {
                    DanmuPro.BLL.DialogBLL.Error(28007002, $"导入失败");
                }

            }
            catch (Exception ex)
            {
                DanmuPro.BLL.DialogBLL.Error(28007003, $"备份失败{Environment.NewLine}{ex.StackTrace}");
            }
        }

        /// <summary>
        /// Static helper that creates the resource and config folders with normal attributes.
        /// </summary>
        private static void ReadyConfigPath()
        {
            //加载路径

            CalabashTools.DirectoryBLL.CreateFolder(SettingConfig.RESOURCE_PATH, System.IO.FileAttributes.Normal);

            CalabashTools.DirectoryBLL.CreateFolder(SettingConfig.CONFIG_PATH, System.IO.FileAttributes.Normal);
        }

        /// <summary>
        /// Marks Tab as handled, so that key press goes no further through this window's key
        /// handling.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the platform's desktop message formats into every item of the desktop layout list
        /// and saves that list as JSON. The tycoon layout then gets the same formats with "$role$"
        /// and "$level$" removed, so "a$role$b$level$c" becomes "abc"; that change stays in memory,
        /// since this method saves only the desktop list.
        /// </summary>
        private void SaveDesktopFormatSetting()
        {
            if (_setting == null || _setting.desktopSetting == null || _setting.desktopSetting.desktopListSetting == null)
            {
                return;
            }

            if (_paltformConf == null || _paltformConf.DesktopConf == null)
            {
                return;
            }

            ItemDesktopListSetting desktopListSetting = _setting.desktopSetting.desktopListSetting;
            for (int i = 0; i < desktopListSetting.list.Count; i++)
            {
                ItemDesktopListSetting.ShowItem item = desktopListSetting.list[i];
                if (item == null)
                {
                    return;
                }

                item.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.DesktopConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = _paltformConf.DesktopConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = _paltformConf.DesktopConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = _paltformConf.DesktopConf.DanmuConf.SuperConf.Format;

                item.FunctSetting.GiftSetting.FreeFormat = _paltformConf.DesktopConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = _paltformConf.DesktopConf.GiftConf.PayConf.Format;

                item.FunctSetting.JoinSetting.JoinFormat = _paltformConf.DesktopConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = _paltformConf.DesktopConf.JoinConf.SuperConf.Format;

                item.FunctSetting.FollowSetting.FollowFormat = _paltformConf.DesktopConf.FollowConf.Format;

                item.FunctSetting.SignInSetting.SignInFormat = _paltformConf.DesktopConf.SignInConf.Format;
            }

            _setting.SaveDesktopList(desktopListSetting.ToJson());

            //更新财主
            if (_setting.tycoonSetting != null && _setting.tycoonSetting.tycoonSetting != null)
            {
                // Only the audience danmu format is set for the tycoon; its anchor, manager and
                // super danmu formats keep their values.
                _setting.tycoonSetting.tycoonSetting.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.DesktopConf.DanmuConf.FansConf.Format.Replace("$role$", "").Replace("$level$", "");

                _setting.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.FreeFormat = _paltformConf.DesktopConf.GiftConf.FreeConf.Format.Replace("$role$", "").Replace("$level$", "");
                _setting.tycoonSetting.tycoonSetting.FunctSetting.GiftSetting.PayFormat = _paltformConf.DesktopConf.GiftConf.PayConf.Format.Replace("$role$", "").Replace("$level$", "");

                _setting.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.JoinFormat = _paltformConf.DesktopConf.JoinConf.FansConf.Format.Replace("$role$", "").Replace("$level$", "");
                _setting.tycoonSetting.tycoonSetting.FunctSetting.JoinSetting.SuperFormat = _paltformConf.DesktopConf.JoinConf.SuperConf.Format.Replace("$role$", "").Replace("$level$", "");

                _setting.tycoonSetting.tycoonSetting.FunctSetting.FollowSetting.FollowFormat = _paltformConf.DesktopConf.FollowConf.Format.Replace("$role$", "").Replace("$level$", "");

                _setting.tycoonSetting.tycoonSetting.FunctSetting.SignInSetting.SignInFormat = _paltformConf.DesktopConf.SignInConf.Format.Replace("$role$", "").Replace("$level$", "");

            }

        }

        /// <summary>
        /// Same copy as SaveDesktopFormatSetting, using the OBS formats and saving the OBS list;
        /// there is no tycoon step here.
        /// </summary>
        private void SaveOBSFormatSetting()
        {
            if (_setting == null || _setting.desktopSetting == null || _setting.obsSetting.obsListSetting == null)
            {
                return;
            }

            if (_paltformConf == null || _paltformConf.OBSConf == null)
            {
                return;
            }

            ItemObsListSetting obsListSetting = _setting.obsSetting.obsListSetting;
            for (int i = 0; i < obsListSetting.list.Count; i++)
            {
                ItemObsListSetting.ShowItem item = obsListSetting.list[i];
                if (item == null)
                {
                    return;
                }

                item.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.OBSConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = _paltformConf.OBSConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = _paltformConf.OBSConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = _paltformConf.OBSConf.DanmuConf.SuperConf.Format;

                item.FunctSetting.GiftSetting.FreeFormat = _paltformConf.OBSConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = _paltformConf.OBSConf.GiftConf.PayConf.Format;

                item.FunctSetting.JoinSetting.JoinFormat = _paltformConf.OBSConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = _paltformConf.OBSConf.JoinConf.SuperConf.Format;

                item.FunctSetting.FollowSetting.FollowFormat = _paltformConf.OBSConf.FollowConf.Format;

                item.FunctSetting.SignInSetting.SignInFormat = _paltformConf.OBSConf.SignInConf.Format;
            }

            _setting.SaveOBSList(obsListSetting.ToJson());

        }

        /// <summary>
        /// Same copy again, using the full-screen formats and saving the full-screen list.
        /// </summary>
        private void SaveFullFormatSetting()
        {
            if (_setting == null || _setting.desktopSetting == null || _setting.fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }

            if (_paltformConf == null || _paltformConf.FullScreenConf == null)
            {
                return;
            }

            ItemFullScreenListSetting fullListSetting = _setting.fullScreenSetting.fullScreenListSetting;
            for (int i = 0; i < fullListSetting.list.Count; i++)
            {
                ItemFullScreenListSetting.ShowItem item = fullListSetting.list[i];
                if (item == null)
                {
                    return;
                }

                item.FunctSetting.DanmuSetting.AudiFormat = _paltformConf.FullScreenConf.DanmuConf.FansConf.Format;
                item.FunctSetting.DanmuSetting.AnchorFormat = _paltformConf.FullScreenConf.DanmuConf.AnchorConf.Format;
                item.FunctSetting.DanmuSetting.ManagerFormat = _paltformConf.FullScreenConf.DanmuConf.ManagerConf.Format;
                item.FunctSetting.DanmuSetting.SuperFormat = _paltformConf.FullScreenConf.DanmuConf.SuperConf.Format;

                item.FunctSetting.GiftSetting.FreeFormat = _paltformConf.FullScreenConf.GiftConf.FreeConf.Format;
                item.FunctSetting.GiftSetting.PayFormat = _paltformConf.FullScreenConf.GiftConf.PayConf.Format;

                item.FunctSetting.JoinSetting.JoinFormat = _paltformConf.FullScreenConf.JoinConf.FansConf.Format;
                item.FunctSetting.JoinSetting.SuperFormat = _paltformConf.FullScreenConf.JoinConf.SuperConf.Format;

                item.FunctSetting.FollowSetting.FollowFormat = _paltformConf.FullScreenConf.FollowConf.Format;

                item.FunctSetting.SignInSetting.SignInFormat = _paltformConf.FullScreenConf.SignInConf.Format;
            }

            _setting.SaveFullList(fullListSetting.ToJson());
        }
    }
}
