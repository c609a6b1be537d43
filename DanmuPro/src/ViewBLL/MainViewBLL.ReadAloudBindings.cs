/*
 * Loads the saved read-aloud (text-to-speech) settings into the main window's controls, and saves
 * control edits back to Settings. The Bind* methods each follow the same path: return if the
 * window or settings is null, read a value from Settings, then queue the control update on the
 * window's dispatcher. The level binders also fill their combo box from the shared readDict and
 * then select the level decoded from stored JSON. The *_Changed handlers and the test, import and
 * export helpers touch controls directly, so they must run on the UI thread. Danmu cache and
 * cool-down edits are copied to the gift, join, follow and notice categories in both the UI and
 * the settings.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using static DanmuPro.Distribute.ShowItem;
using DanmuPro.Handler;
using DanmuPro.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DanmuPro;
using Calabash.Protocol.Daemon;
using Calabash.Protocol;
using Calabash.Platform;
using Calabash.Protocol.GameCapture;
using Calabash.Protocol.HotKeyCapture;
using Calabash.ASR;
using System.Speech.Recognition;
using Microsoft.VisualBasic;

namespace DanmuPro.ViewBLL
{
    partial class MainViewBLL
    {
        /// <summary>
        /// The flag is read on the calling thread and captured by the delegate. The check box and
        /// ReadGiftMinLevelWrapPanel change together: the panel is Visible only while the flag is
        /// true, and Collapsed (taking no layout space) otherwise.
        /// </summary>
        internal static void BindReadGiftMinLevel(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadGiftMinLevel();

            // WPF controls may only be touched on their dispatcher's thread, so the update is
            // queued there. BeginInvoke returns without waiting, so a caller cannot assume the
            // check box has changed by the time this method returns.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadGiftMinLevelCheckBox.IsChecked = isSelected;
                window.ReadGiftMinLevelWrapPanel.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Fills the gift level combo box from readDict and then selects the level decoded from the
        /// stored JSON. If readDict is null or empty, nothing is bound at all. If GetLevelModel
        /// returns null, the list is filled but nothing is selected.
        /// </summary>
        internal static void BindReadGiftLevel(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            if (window == null || settings == null || readDict == null || readDict.Count == 0) { return; }

            // Both delegates are queued at Normal priority on the same dispatcher, so they run in
            // the order they were queued. SelectedValuePath is therefore already "Key" when
            // SelectedValue is assigned. The selection then matches the item whose Key equals the
            // model's Level.
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadGiftLevelComboBox.ItemsSource = readDict;
                window.ReadGiftLevelComboBox.DisplayMemberPath = "Value";
                window.ReadGiftLevelComboBox.SelectedValuePath = "Key";
            }));

            // The JSON is read and decoded here on the calling thread. Only the final selection is
            // marshalled to the UI thread.
            string readGiftLevelJson = settings.FindReadGiftLevel();

            LevelModel giftLevelModel = GetLevelModel(readGiftLevelJson, clientProxy);
            if (giftLevelModel == null) { return; }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadGiftLevelComboBox.SelectedValue = giftLevelModel.Level;
            }));
        }

        /// <summary>
        /// Shows the shield-words text box only while the gift shield flag is true. When the flag
        /// is false the box is collapsed, but its text is left as it is.
        /// </summary>
        internal static void BindReadGiftShield(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadGiftShield();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadGiftShieldCheckBox.IsChecked = isSelected;
                window.ReadGiftShieldWordsTextBox.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Unlike the flag binders, this reads the setting inside the delegate. The box therefore
        /// gets the value stored when the dispatcher runs the delegate, not the value stored when
        /// this method was called.
        /// </summary>
        internal static void BindReadGiftShieldWords(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadGiftShieldWordsTextBox.Text = settings.FindReadGiftShieldWords();
            }));
        }

        /// <summary>
        /// The join check box takes the value of FindReadJoinEnable, read on the UI thread when the
        /// queued delegate runs.
        /// </summary>
        internal static void BindReadJoinFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinFlagCheckBox.IsChecked = settings.FindReadJoinEnable();
            }));
        }

        /// <summary>
        /// The integer is shown as plain digits, for example 20 becomes "20".
        /// ReadDanmuCacheTextBox_Changed below overwrites both this box and the stored join cache
        /// with the danmu cache value.
        /// </summary>
        internal static void BindReadJoinCache(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinCacheTextBox.Text = Convert.ToString(settings.FindReadJoinCache());
            }));
        }

        /// <summary>
        /// The stored value is shown as it is. The 60 cap applies only when the value is written
        /// through ReadDanmuCdTextBox_Changed, not when it is loaded here.
        /// </summary>
        internal static void BindReadJoinCd(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinCdTextBox.Text = Convert.ToString(settings.FindReadJoinCd());
            }));
        }

        /// <summary>
        /// Line breaks in the stored format are kept as the DanmuConfig.NEW_LINE marker. They are
        /// turned back into Environment.NewLine so the text box shows several lines. A null or
        /// empty stored format leaves the box's current text untouched. The setting is read twice:
        /// once for the test and again on the UI thread.
        /// </summary>
        internal static void BindReadJoinFormat(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            if (!string.IsNullOrEmpty(settings.FindReadJoinFormat()))
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    window.ReadJoinFormatTextBox.Text = settings.FindReadJoinFormat().Replace(DanmuConfig.NEW_LINE, Environment.NewLine);
                }));
            }
        }

        /// <summary>
        /// Binds the VIP flag for join messages to its check box.
        /// </summary>
        internal static void BindReadJoinVip(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinVipCheckBox.IsChecked = settings.FindReadJoinVip();
            }));
        }

        /// <summary>
        /// Same pattern as the gift min-level binder: ReadJoinRoleWrapPanel is shown only while the
        /// role flag is true.
        /// </summary>
        internal static void BindReadJoinRole(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadJoinRole();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinRoleCheckBox.IsChecked = isSelected;
                window.ReadJoinRoleWrapPanel.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// The anchor, room manager, super manager and audience check boxes each bind to their own
        /// boolean setting. None of them depends on the others here.
        /// </summary>
        internal static void BindReadJoinAnchor(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinAnchorCheckBox.IsChecked = settings.FindReadJoinAnchor();
            }));
        }

        internal static void BindReadJoinRoomManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinRoomManagerCheckBox.IsChecked = settings.FindReadJoinRoomManager();
            }));
        }

        internal static void BindReadJoinSuperManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinSuperManagerCheckBox.IsChecked = settings.FindReadJoinSuperManager();
            }));
        }

        internal static void BindReadJoinAudience(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinAudienceCheckBox.IsChecked = settings.FindReadJoinAudience();
            }));
        }

        /// <summary>
        /// ReadJoinMinLevelWrapPanel is collapsed whenever the min-level flag is false. The
        /// selected level stays stored and is rebound by BindReadJoinLevel.
        /// </summary>
        internal static void BindReadJoinMinLevel(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadJoinMinLevel();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinMinLevelCheckBox.IsChecked = isSelected;
                window.ReadJoinMinLevelWrapPanel.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Same two-step bind as the gift level. The gift, join and follow level combo boxes all
        /// use the same readDict instance as ItemsSource, so they offer the same items. A level
        /// saved in one category selects the matching Key in this list.
        /// </summary>
        internal static void BindReadJoinLevel(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            if (window == null || settings == null || readDict == null || readDict.Count == 0) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinLevelComboBox.ItemsSource = readDict;
                window.ReadJoinLevelComboBox.DisplayMemberPath = "Value";
                window.ReadJoinLevelComboBox.SelectedValuePath = "Key";
            }));

            string readJoinLevelJson = settings.FindReadJoinLevel();

            LevelModel joinLevelModel = GetLevelModel(readJoinLevelJson, clientProxy);
            if (joinLevelModel == null) { return; }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinLevelComboBox.SelectedValue = joinLevelModel.Level;
            }));
        }

        /// <summary>
        /// Shows the join shield-words box only while the join shield flag is true.
        /// </summary>
        internal static void BindReadJoinShield(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadJoinShield();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinShieldCheckBox.IsChecked = isSelected;
                window.ReadJoinShieldWordsTextBox.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// As with the gift version, the words are read when the delegate runs on the UI thread.
        /// </summary>
        internal static void BindReadJoinShieldWords(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadJoinShieldWordsTextBox.Text = settings.FindReadJoinShieldWords();
            }));
        }

        /// <summary>
        /// Binds the follow-message enable flag, read inside the queued delegate.
        /// </summary>
        internal static void BindReadFollowFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowFlagCheckBox.IsChecked = settings.FindReadFollowEnable();
            }));
        }

        /// <summary>
        /// Shown as digits. This box is also overwritten when the danmu cache box changes.
        /// </summary>
        internal static void BindReadFollowCache(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowCacheTextBox.Text = Convert.ToString(settings.FindReadFollowCache());
            }));
        }

        internal static void BindReadFollowCd(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowCdTextBox.Text = Convert.ToString(settings.FindReadFollowCd());
            }));
        }

        /// <summary>
        /// The follow length limits are loaded as they are stored. Nothing here checks that the
        /// minimum does not exceed the maximum.
        /// </summary>
        internal static void BindReadFollowLimitMin(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowLimitMinTextBox.Text = Convert.ToString(settings.FindReadFollowLimitMin());
            }));
        }

        internal static void BindReadFollowLimitMax(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowLimitMaxTextBox.Text = Convert.ToString(settings.FindReadFollowLimitMax());
            }));
        }

        /// <summary>
        /// Same marker-to-newline conversion as the join format. An empty stored value keeps the
        /// existing text.
        /// </summary>
        internal static void BindReadFollowFormat(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            if (!string.IsNullOrEmpty(settings.FindReadFollowFormat()))
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    window.ReadFollowFormatTextBox.Text = settings.FindReadFollowFormat().Replace(DanmuConfig.NEW_LINE, Environment.NewLine);
                }));
            }
        }

        internal static void BindReadFollowVip(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowVipCheckBox.IsChecked = settings.FindReadFollowVip();
            }));
        }

        /// <summary>
        /// Binds the follow thanks flag to its check box.
        /// </summary>
        internal static void BindReadFollowThanks(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowThanksCheckBox.IsChecked = settings.FindReadFollowThanks();
            }));
        }

        /// <summary>
        /// Only the check box is set here. No panel visibility is changed, unlike in the join role
        /// binder.
        /// </summary>
        internal static void BindReadFollowRole(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadFollowRole();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowRoleCheckBox.IsChecked = isSelected;
            }));
        }

        internal static void BindReadFollowAnchor(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowAnchorCheckBox.IsChecked = settings.FindReadFollowAnchor();
            }));
        }

        internal static void BindReadFollowRoomManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowRoomManagerCheckBox.IsChecked = settings.FindReadFollowRoomManager();
            }));
        }

        internal static void BindReadFollowSuperManager(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowSuperManagerCheckBox.IsChecked = settings.FindReadFollowSuperManager();
            }));
        }

        internal static void BindReadFollowAudience(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowAudienceCheckBox.IsChecked = settings.FindReadFollowAudience();
            }));
        }

        /// <summary>
        /// Here the level combo box itself is shown or collapsed, not a wrap panel around it.
        /// </summary>
        internal static void BindReadFollowMinLevel(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadFollowMinLevel();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowMinLevelCheckBox.IsChecked = isSelected;
                window.ReadFollowLevelComboBox.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Same two-step bind as the gift and join levels. It shares readDict and depends on the
        /// queue order for SelectedValuePath.
        /// </summary>
        internal static void BindReadFollowLevel(MainWindow window, Settings settings, ClientProxy clientProxy)
        {
            if (window == null || settings == null || readDict == null || readDict.Count == 0) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowLevelComboBox.ItemsSource = readDict;
                window.ReadFollowLevelComboBox.DisplayMemberPath = "Value";
                window.ReadFollowLevelComboBox.SelectedValuePath = "Key";
            }));

            string readFollowLevelJson = settings.FindReadFollowLevel();

            LevelModel followLevelModel = GetLevelModel(readFollowLevelJson, clientProxy);
            if (followLevelModel == null) { return; }
            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowLevelComboBox.SelectedValue = followLevelModel.Level;
            }));
        }

        internal static void BindReadFollowShield(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            bool isSelected = settings.FindReadFollowShield();

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowShieldCheckBox.IsChecked = isSelected;
                window.ReadFollowShieldWordsTextBox.Visibility = isSelected ? Visibility.Visible : Visibility.Collapsed;
            }));
        }

        internal static void BindReadFollowShieldWords(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadFollowShieldWordsTextBox.Text = settings.FindReadFollowShieldWords();
            }));
        }

        /// <summary>
        /// Binds the notice enable flag to its check box.
        /// </summary>
        internal static void BindReadNoticeFlag(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadNoticeFlagCheckBox.IsChecked = settings.FindReadNoticeEnable();
            }));
        }

        /// <summary>
        /// Shown as digits. Overwritten whenever the danmu cache box changes.
        /// </summary>
        internal static void BindReadNoticeCache(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadNoticeCacheTextBox.Text = Convert.ToString(settings.FindReadNoticeCache());
            }));
        }

        internal static void BindReadNoticeCd(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadNoticeCdTextBox.Text = Convert.ToString(settings.FindReadNoticeCd());
            }));
        }

        /// <summary>
        /// Loaded unchanged. The danmu limit handlers below do not copy values into the notice
        /// limits.
        /// </summary>
        internal static void BindReadNoticeLimitMin(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadNoticeLimitMinTextBox.Text = Convert.ToString(settings.FindReadNoticeLimitMin());
            }));
        }

        internal static void BindReadNoticeLimitMax(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                window.ReadNoticeLimitMaxTextBox.Text = Convert.ToString(settings.FindReadNoticeLimitMax());
            }));
        }

        /// <summary>
        /// Same marker-to-newline conversion as the other format binders. An empty format leaves
        /// the box as it is.
        /// </summary>
        internal static void BindReadNoticeFormat(MainWindow window, Settings settings)
        {
            if (window == null || settings == null) { return; }

            if (!string.IsNullOrEmpty(settings.FindReadNoticeFormat()))
            {
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    window.ReadNoticeFormatTextBox.Text = settings.FindReadNoticeFormat().Replace(DanmuConfig.NEW_LINE, Environment.NewLine);
                }));
            }
        }

        /// <summary>
        /// Plays a prerecorded sample for the currently saved speaker; no speech is synthesized
        /// here. It returns silently if voiceDanmuListHandler is null or the sample file does not
        /// exist.
        /// </summary>
        internal static void TestReadDanmu(MainWindow window, Settings setting)
        {
            if (window == null || setting == null || window.voiceDanmuListHandler == null) { return; }

            VoiceModel voice = new VoiceModel();
            voice.Speaker = setting.FindReadSpeaker();
            voice.Speed = setting.FindReadSpeed();
            voice.Tone = setting.FindReadTone();
            voice.Volume = setting.FindReadVolume();
            voice.Server = setting.FindReadTTSServer();
            voice.ReadType = VoiceConfig.READ_DANMU;

            string speakerFileName = VoiceBLL.GetSpeakerFile(setting.FindReadSpeaker());

            // The sample is looked up as CurrentDirectory\TestRead\<name from
            // VoiceBLL.GetSpeakerFile>. A missing file gives no message to the user.
            string speakerFilePath = Path.Combine(DirectoryBLL.CurrentDirectory, "TestRead", speakerFileName);
            if (!FileIO.ExistFile(speakerFilePath))
            {
                return;
            }

            window.voiceDanmuListHandler.TestReading(speakerFilePath);
        }

        /// <summary>
        /// SelectedItem must be a KeyValuePair&lt;string, string&gt;: its Key is the server id that
        /// gets saved, and its Value becomes the tooltip. Unboxing a null SelectedItem throws
        /// NullReferenceException, so this should only run when an item is selected.
        /// </summary>
        internal static void ReadTTSServerComboBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            KeyValuePair<string, string> kv = (KeyValuePair<string, string>)window.ReadTTSServerComboBox.SelectedItem;

            string server = kv.Key;
            string tip = kv.Value;

            setting.SaveReadTTSServer(server);
            window.ReadTTSServerComboBox.ToolTip = tip;

            // With no CurrentPackage, package type 0 is passed to the speaker refresh.
            int type = window.CurrentPackage == null ? 0 : window.CurrentPackage.PackageType;

            // The speaker list is rebuilt for the new server, and the currently saved speaker is
            // passed as the preferred selection.
            RefreshSpeakerComboBox(server, setting.FindReadSpeaker(), window.ReadSpeakerComboBox, type);

            // The comparison is exact and case-sensitive. Only the key "Baidu" shows the Baidu
            // panel, while "baidu" would hide it.
            window.BaiduVoiceContent.Visibility = (server == "Baidu" ? Visibility.Visible : Visibility.Collapsed);
        }

        internal static void ReadSpeakerComboBox_Changed(MainWindow window, Settings setting)
        {
            // A null selection, for example while the list is empty or being rebuilt, returns
            // without saving anything. That also avoids the unboxing exception in the cast below.
            if (window == null || window.ReadSpeakerComboBox.SelectedItem == null || setting == null) { return; }

            KeyValuePair<string, string> kv = (KeyValuePair<string, string>)window.ReadSpeakerComboBox.SelectedItem;

            string speaker = kv.Key;
            string tip = kv.Value;

            setting.SaveReadSpeaker(speaker);
            window.ReadSpeakerComboBox.ToolTip = tip;
        }

        /// <summary>
        /// Saves the slider value as an integer and mirrors it in ReadVolumeText. The null checks
        /// let this run before the slider or its label exists.
        /// </summary>
        internal static void ReadVolumeSlider_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            if (window.ReadVolumeSlider != null)
            {
                int volume = 50;
                // int.TryParse always assigns its out argument, so the initial 50 is replaced
                // either way. A whole value such as 37.0 becomes "37" and then 37. A fractional
                // value such as 37.5 fails to parse and gives 0.
                int.TryParse(Convert.ToString(window.ReadVolumeSlider.Value), out volume);
                setting.SaveReadVolume(volume);

                if (window.ReadVolumeText != null)
                {
                    window.ReadVolumeText.Text = Convert.ToString(volume);
                }
            }
        }

        /// <summary>
        /// Same conversion as the volume handler: whole slider values are saved as they are, and
        /// fractional ones parse to 0.
        /// </summary>
        internal static void ReadSpeedSlider_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            if (window.ReadSpeedSlider != null)
            {
                int speed = 50;
                int.TryParse(Convert.ToString(window.ReadSpeedSlider.Value), out speed);
                setting.SaveReadSpeed(speed);

                if (window.ReadSpeedText != null)
                {
                    window.ReadSpeedText.Text = Convert.ToString(speed);
                }
            }
        }

        /// <summary>
        /// Same conversion and label update as the volume and speed handlers, applied to tone.
        /// </summary>
        internal static void ReadToneSlider_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            if (window.ReadToneSlider != null)
            {
                int tone = 50;
                int.TryParse(Convert.ToString(window.ReadToneSlider.Value), out tone);
                setting.SaveReadTone(tone);

                if (window.ReadToneText != null)
                {
                    window.ReadToneText.Text = Convert.ToString(tone);
                }
            }
        }

        /// <summary>
        /// Saves the key of the chosen output backend, then refills the device list through the
        /// helper that matches it. The switch is case-sensitive, and an unknown key is still saved
        /// but leaves the device list as it is. The saved device index is read before the list is
        /// refilled.
        /// </summary>
        internal static void ReadAudioComboBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            KeyValuePair<string, string> kv = (KeyValuePair<string, string>)window.ReadAudioComboBox.SelectedItem;
            string audioValue = kv.Key;

            setting.SaveReadAudio(audioValue);

            int deviceIndex = setting.FindReadDevice();

            switch (audioValue)
            {
                case "WaveOut":
                    AudioWaveOut(deviceIndex, window.ReadDeviceComboBox);
                    break;
                case "DirectSound":
                    AudioDirectSound(deviceIndex, window.ReadDeviceComboBox);
                    break;
                case "WasapiOut":
                    AudioWasapiOut(deviceIndex, window.ReadDeviceComboBox);
                    break;
                case "AsioOut":
                    AudioAsioOut(deviceIndex, window.ReadDeviceComboBox);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the device's position in the list, not its value. A valid index with a null
        /// SelectedValue saves nothing.
        /// </summary>
        internal static void ReadDeviceComboBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            if (window.ReadDeviceComboBox.SelectedIndex > -1)
            {
                if (window.ReadDeviceComboBox.SelectedValue != null)
                {
                    setting.SaveReadDevice(window.ReadDeviceComboBox.SelectedIndex);
                }
            }
            else
            {
                // An index of -1 means nothing is selected, for example while the list is cleared.
                // The stored index is saved again, so clearing the list does not lose the device
                // choice.
                setting.SaveReadDevice(setting.FindReadDevice());
            }
        }

        /// <summary>
        /// Loads a text file into the danmu shield-words box. An empty or cancelled import changes
        /// nothing.
        /// </summary>
        internal static void ReadImport(MainWindow window)
        {
            if (window == null) { return; }

            string importText = FileIO.GetImportTxt();
            if (string.IsNullOrEmpty(importText)) { return; }

            // Length counts characters, not bytes. 1,049,088 characters gives exactly 1024.5,
            // which Math.Round rounds to even (1024), so it is accepted. 1,049,089 characters
            // rounds to 1025 and is rejected with a warning.
            if (Math.Round(importText.Length / 1024.0) > 1024)
            {
                BLL.DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                return;
            }

            // Only Environment.NewLine sequences are removed, so the words end up on one line; a
            // lone "\n" would stay. This method writes only to the text box.
            importText = importText.Replace(Environment.NewLine, string.Empty);
            window.ReadDanmuShieldWordsTextBox.Text = importText;
        }

        internal static void ReadExport(MainWindow window)
        {
            if (window == null) { return; }

            // The text is trimmed before the check, so a box holding only whitespace exports
            // nothing.
            string words = window.ReadDanmuShieldWordsTextBox.Text.Trim();

            if (string.IsNullOrEmpty(words)) { return; }

            FileIO.ExportTxt(words);
        }

        internal static void ReadDanmuFlagCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            // IsChecked.Value throws InvalidOperationException if the check box is indeterminate
            // (null). The box must therefore be two-state.
            bool isChecked = window.ReadDanmuFlagCheckBox.IsChecked.Value;
            // The flag is saved before the handler check, so it persists even when no read-list
            // handler exists yet.
            setting.SaveReadDanmuFlag(isChecked);

            if (window.voiceDanmuListHandler == null) { return; }

            // Passes the Chat item type and the new flag to the handler so the read list can be
            // updated for chat messages.
            window.voiceDanmuListHandler.CleanReadList(DanmuPro.Distribute.ShowItem.Type.Chat, isChecked);
        }

        internal static void ReadDanmuLevelComboBox_Changed(MainWindow window, Settings setting, ClientProxy clientProxy)
        {
            // Unlike the other handlers, this one also requires a ClientProxy, because the level
            // is converted to JSON with it.
            if (window == null || setting == null || clientProxy == null) { return; }

            object danmuLevelValue = window.ReadDanmuLevelComboBox.SelectedValue;

            if (danmuLevelValue == null) { return; }

            // The selected Key is stored as a JSON string rather than as the raw key. The level
            // binders above read this same kind of JSON back through GetLevelModel.
            string levelJson = GetLevelJson(danmuLevelValue, clientProxy);

            setting.SaveReadDanmuLevel(levelJson);
        }

        /// <summary>
        /// One cache size applies to every category. For example, entering 15 sets the gift, join,
        /// follow and notice boxes to "15" and saves 15 five times.
        /// </summary>
        internal static void ReadDanmuCacheTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            int cache = window.ReadDanmuCacheTextBox.Number;

            window.ReadGiftCacheTextBox.Text = Convert.ToString(cache);
            window.ReadJoinCacheTextBox.Text = Convert.ToString(cache);
            window.ReadFollowCacheTextBox.Text = Convert.ToString(cache);
            window.ReadNoticeCacheTextBox.Text = Convert.ToString(cache);

            // Rewriting the danmu box with the number it yielded keeps the displayed text equal to
            // the value that is saved.
            window.ReadDanmuCacheTextBox.Text = Convert.ToString(cache);

            setting.SaveReadDanmuCache(cache);
            setting.SaveReadGiftCache(cache);
            setting.SaveReadJoinCache(cache);
            setting.SaveReadFollowCache(cache);
            setting.SaveReadNoticeCache(cache);
        }

        internal static void ReadDanmuCdTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            int cache = window.ReadDanmuCdTextBox.Number;
            // The cool-down is capped at 60: entering 75 saves 60 everywhere and resets the box to
            // "60". There is no lower bound here, so smaller values pass through unchanged.
            if (cache >= 60)
            {
                cache = 60;
                window.ReadDanmuCdTextBox.Text = "60";
            }

            window.ReadGiftCdTextBox.Text = Convert.ToString(cache);
            window.ReadJoinCdTextBox.Text = Convert.ToString(cache);
            window.ReadFollowCdTextBox.Text = Convert.ToString(cache);
            window.ReadNoticeCdTextBox.Text = Convert.ToString(cache);

            // The box is rewritten with the clamped or parsed number so every category box and
            // every saved setting hold the same value.
            window.ReadDanmuCdTextBox.Text = Convert.ToString(cache);

            setting.SaveReadDanmuCd(cache);
            setting.SaveReadGiftCd(cache);
            setting.SaveReadJoinCd(cache);
            setting.SaveReadFollowCd(cache);
            setting.SaveReadNoticeCd(cache);
        }

        /// <summary>
        /// The danmu length limits are saved on their own. Unlike cache and cool-down, they are not
        /// copied to the other categories, and min and max are not checked against each other.
        /// </summary>
        internal static void ReadDanmuLimitMinTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            int cache = window.ReadDanmuLimitMinTextBox.Number;
            setting.SaveReadDanmuLimitMin(cache);
        }

        internal static void ReadDanmuLimitMaxTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            int cache = window.ReadDanmuLimitMaxTextBox.Number;
            setting.SaveReadDanmuLimitMax(cache);
        }

        /// <summary>
        /// Like the danmu flag handler, this needs a two-state check box, because IsChecked.Value
        /// throws on null.
        /// </summary>
        internal static void ReadDanmuVipCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null) { return; }

            bool isChecked = window.ReadDanmuVipCheckBox.IsChecked.Value;
            setting.SaveReadDanmuVip(isChecked);
        }
    }
}
