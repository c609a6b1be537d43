/*
 * Event handlers for one part of the main window: switching between three speak panels, the many
 * Read* setting controls, the connect and reconnect button, the pause toggle, and leaving the
 * room. Most handlers serve several controls through one shared event, find the control that
 * raised it by comparing the sender reference, and pass the window and the shared settings object
 * to the MainViewBLL method with the matching name, where the real work happens. Connection state
 * lives in the isConnect, isStop and isPause fields and in the ConnectButton label, which decides
 * whether a click connects or reconnects. SwitchRoomButton_Click undoes what Connect starts: it
 * closes the room, detaches the proxy events, clears every list handler and then closes the
 * window.
 */
using CalabashTools;
using Calabash.Widget;
using Calabash.Protocol.GameCapture;
using DanmuPro.ViewBLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using DanmuPro.Model.Storage;
using ReportProcess;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Threading;
using Calabash.Protocol.HotKeyCapture;
using Calabash.Dialog;
using Microsoft.VisualBasic;
using System.Net.Sockets;
using System.Threading.Tasks;
using Calabash.Tools.Model;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
       
        #region 执行消息
        /// <summary>
        /// Shows one of the three speak scroll viewers and collapses the other two, depending on
        /// which menu button was clicked. The clicked button gets the blue style and white text,
        /// and the other two get the plain style and grey text. BindSpeakInfo runs after every
        /// click, even when the sender is none of the three buttons, so the bound panel content is
        /// refreshed even when no tab changes.
        /// </summary>
        private void SpeakMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // An ARGB hex string with full alpha, used for the text of the two buttons that are
            // not selected. A new SolidColorBrush is made for each button on each click.
            Color descriptInfoColor = ColorUtils.Convert("#FF606264");
            if (sender == SpeakGiftMenuButton)
            {
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Visible;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Collapsed;

                // All three styles are looked up through SpeakGiftMenuButton, whichever button was
                // clicked. The lookup therefore starts at that element's resources and moves up
                // through its parents. Casting with as leaves the Style null if the key is not
                // found.
                this.SpeakGiftMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_blue") as Style;
                this.SpeakFollowMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                this.SpeakJoinMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;

                this.SpeakFollowMenuButton.Foreground = new SolidColorBrush(descriptInfoColor);
                this.SpeakJoinMenuButton.Foreground = new SolidColorBrush(descriptInfoColor);
                this.SpeakGiftMenuButton.Foreground = Brushes.White;
            }
            else if (sender == SpeakFollowMenuButton)
            {
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Visible;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Collapsed;

                this.SpeakGiftMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                this.SpeakFollowMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_blue") as Style;
                this.SpeakJoinMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;

                this.SpeakGiftMenuButton.Foreground = new SolidColorBrush(descriptInfoColor);
                this.SpeakJoinMenuButton.Foreground = new SolidColorBrush(descriptInfoColor);
                this.SpeakFollowMenuButton.Foreground = Brushes.White;
            }
            else if (sender == SpeakJoinMenuButton)
            {
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Visible;

                this.SpeakGiftMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                this.SpeakFollowMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                this.SpeakJoinMenuButton.Style = this.SpeakGiftMenuButton.FindResource("RadiusButtonStyle_blue") as Style;

                this.SpeakGiftMenuButton.Foreground = new SolidColorBrush(descriptInfoColor);
                this.SpeakFollowMenuButton.Foreground = new SolidColorBrush(descriptInfoColor);
                this.SpeakJoinMenuButton.Foreground = Brushes.White;
            }
            BindSpeakInfo();
        }

        /// <summary>
        /// Runs a test read right away and locks the button for ten seconds, so one click can't be
        /// repeated in that time.
        /// </summary>
        private void ReadTestButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadTestButton)
            {
                ReadTestButton.IsEnabled = false;
                ReadTestButton.Style = this.FindResource("ButtonStyle_white_noclick") as Style;
                // The ten-second wait runs on a thread-pool thread so the UI doesn't freeze. The
                // code that enables the button again and restores its style is handed to
                // WindowExtention.Refresh instead of touching the button from that pool thread.
                Task.Run(delegate {
                    Thread.Sleep(10000);
                    WindowExtention.Refresh(this, delegate {
                        ReadTestButton.IsEnabled = true;
                        ReadTestButton.Style = this.FindResource("ButtonStyle_white") as Style;
                    });
                });


                // This call runs right after the timer task is queued, not when the ten seconds
                // are over, so the test starts at once while the button stays disabled.
                MainViewBLL.TestReadDanmu(this,settings);
            }
        }

        /// <summary>
        /// One SelectionChanged handler for four combo boxes. Each branch passes the window and
        /// settings to its own MainViewBLL method, which reads the new selection from the window. A
        /// sender that matches no branch is ignored.
        /// </summary>
        private void ReadSummaryComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.ReadTTSServerComboBox)
            {
                MainViewBLL.ReadTTSServerComboBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadSpeakerComboBox)
            {
                MainViewBLL.ReadSpeakerComboBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadAudioComboBox)
            {
                MainViewBLL.ReadAudioComboBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDeviceComboBox)
            {
                MainViewBLL.ReadDeviceComboBox_Changed(this, settings);
            }

        }

        /// <summary>
        /// ValueChanged is raised on every change of a slider's Value, including each step while
        /// the user drags, so the matching MainViewBLL method runs many times during one drag.
        /// </summary>
        private void ReadSummarySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sender == this.ReadVolumeSlider)
            {
                MainViewBLL.ReadVolumeSlider_Changed(this, settings);
            }
            else
            if (sender == this.ReadSpeedSlider)
            {
                MainViewBLL.ReadSpeedSlider_Changed(this, settings);
            }
            else
            if (sender == this.ReadToneSlider)
            {
                MainViewBLL.ReadToneSlider_Changed(this, settings);
            }

        }

        /// <summary>
        /// Import and export receive only the window, not the settings object, unlike the other
        /// Read handlers.
        /// </summary>
        private void ReadDanmuButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadImportButton)
            {
                MainViewBLL.ReadImport(this);
            }
            else
            if (sender == this.ReadExportButton)
            {
                MainViewBLL.ReadExport(this);
            }

        }

        /// <summary>
        /// One Click handler for the nine danmu filter check boxes. Each one goes to its own
        /// MainViewBLL method with the window and settings, and the method reads the check state
        /// from the window.
        /// </summary>
        private void ReadDanmuCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadDanmuFlagCheckBox)
            {
                MainViewBLL.ReadDanmuFlagCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuVipCheckBox)
            {
                MainViewBLL.ReadDanmuVipCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuRoleCheckBox)
            {
                MainViewBLL.ReadDanmuRoleCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuAnchorCheckBox)
            {
                MainViewBLL.ReadDanmuAnchorCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuRoomManagerCheckBox)
            {
                MainViewBLL.ReadDanmuRoomManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuSuperManagerCheckBox)
            {
                MainViewBLL.ReadDanmuSuperManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuAudienceCheckBox)
            {
                MainViewBLL.ReadDanmuAudienceCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuMinLevelCheckBox)
            {
                MainViewBLL.ReadDanmuMinLevelCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuShieldCheckBox)
            {
                MainViewBLL.ReadDanmuShieldCheckBox_Changed(this, settings);
            }

        }

        /// <summary>
        /// The level combo boxes are the only Read controls that also pass clientProxy to
        /// MainViewBLL, here and in the gift, join and follow versions below.
        /// </summary>
        private void ReadDanmuComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.ReadDanmuLevelComboBox)
            {
                MainViewBLL.ReadDanmuLevelComboBox_Changed(this, settings,clientProxy);
            }

        }

        /// <summary>
        /// These fields are handled on LostFocus, not on each keystroke, so a value goes to
        /// MainViewBLL only once the user leaves the text box. Text typed while the box still has
        /// focus is not applied yet.
        /// </summary>
        private void ReadDanmuTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadDanmuCacheTextBox)
            {
                MainViewBLL.ReadDanmuCacheTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuCdTextBox)
            {
                MainViewBLL.ReadDanmuCdTextBox_Changed(this,settings);
            }
            else
            if (sender == this.ReadDanmuLimitMinTextBox)
            {
                MainViewBLL.ReadDanmuLimitMinTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuLimitMaxTextBox)
            {
                MainViewBLL.ReadDanmuLimitMaxTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadDanmuFormatTextBox)
            {
                MainViewBLL.ReadDanmuFormatTextBox_Changed(this, settings);
            }

        }

        /// <summary>
        /// The danmu shield-word box is handled on TextChanged, so MainViewBLL runs on every edit.
        /// The gift, join and follow shield-word boxes are handled in their LostFocus handlers
        /// instead.
        /// </summary>
        private void ReadDanmuTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == this.ReadDanmuShieldWordsTextBox)
            {
                MainViewBLL.ReadDanmuShieldWordsTextBox_Changed(this, settings);
            }

        }

        /// <summary>
        /// Same dispatch pattern as the danmu check boxes, with extra branches for free, paid and
        /// merged gifts. Each of the twelve check boxes maps to exactly one MainViewBLL method.
        /// </summary>
        private void ReadGiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadGiftFlagCheckBox)
            {
                MainViewBLL.ReadGiftFlagCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftVipCheckBox)
            {
                MainViewBLL.ReadGiftVipCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftFreeCheckBox)
            {
                MainViewBLL.ReadGiftFreeCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftPayCheckBox)
            {
                MainViewBLL.ReadGiftPayCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftMergeCheckBox)
            {
                MainViewBLL.ReadGiftMergeCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftRoleCheckBox)
            {
                MainViewBLL.ReadGiftRoleCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftAnchorCheckBox)
            {
                MainViewBLL.ReadGiftAnchorCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftRoomManagerCheckBox)
            {
                MainViewBLL.ReadGiftRoomManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftSuperManagerCheckBox)
            {
                MainViewBLL.ReadGiftSuperManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftAudienceCheckBox)
            {
                MainViewBLL.ReadGiftAudienceCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftMinLevelCheckBox)
            {
                MainViewBLL.ReadGiftMinLevelCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftShieldCheckBox)
            {
                MainViewBLL.ReadGiftShieldCheckBox_Changed(this, settings);
            }

        }

        private void ReadGiftComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.ReadGiftLevelComboBox)
            {
                MainViewBLL.ReadGiftLevelComboBox_Changed(this, settings,clientProxy);
            }

        }

        private void ReadGiftSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        /// <summary>
        /// Besides cache, cooldown and format, this handler also takes the gift value and
        /// merge-seconds fields and the gift shield-word box, all applied when focus leaves the
        /// box.
        /// </summary>
        private void ReadGiftTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadGiftCacheTextBox)
            {
                MainViewBLL.ReadGiftCacheTextBox_Changed(this,settings);
            }
            else
            if (sender == this.ReadGiftCdTextBox)
            {
                MainViewBLL.ReadGiftCdTextBox_Changed(this, settings);
            }
            
            else
            if (sender == this.ReadGiftFormatTextBox)
            {
                MainViewBLL.ReadGiftFormatTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftValueTextBox)
            {
                MainViewBLL.ReadGiftValueTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftMergeSecondsTextBox)
            {
                MainViewBLL.ReadGiftMergeSecondsTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadGiftShieldWordsTextBox)
            {
                MainViewBLL.ReadGiftShieldWordsTextBox_Changed(this, settings);
            }

        }

        /// <summary>
        /// Join check boxes follow the danmu pattern: flag, vip, role, anchor, room manager, super
        /// manager, audience, minimum level and shield, one MainViewBLL method each.
        /// </summary>
        private void ReadJoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadJoinFlagCheckBox)
            {
                MainViewBLL.ReadJoinFlagCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinVipCheckBox)
            {
                MainViewBLL.ReadJoinVipCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinRoleCheckBox)
            {
                MainViewBLL.ReadJoinRoleCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinAnchorCheckBox)
            {
                MainViewBLL.ReadJoinAnchorCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinRoomManagerCheckBox)
            {
                MainViewBLL.ReadJoinRoomManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinSuperManagerCheckBox)
            {
                MainViewBLL.ReadJoinSuperManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinAudienceCheckBox)
            {
                MainViewBLL.ReadJoinAudienceCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinMinLevelCheckBox)
            {
                MainViewBLL.ReadJoinMinLevelCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinShieldCheckBox)
            {
                MainViewBLL.ReadJoinShieldCheckBox_Changed(this, settings);
            }

        }

        private void ReadJoinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.ReadJoinLevelComboBox)
            {
                MainViewBLL.ReadJoinLevelComboBox_Changed(this, settings,clientProxy);
            }

        }

        private void ReadJoinSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        /// <summary>
        /// The join text handlers call MainViewBLL methods ending in _Text_Changed, not
        /// _TextBox_Changed. The names must match those methods exactly.
        /// </summary>
        private void ReadJoinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadJoinCacheTextBox)
            {
                MainViewBLL.ReadJoinCacheText_Changed(this, settings);
            }

            else
            if (sender == this.ReadJoinCdTextBox)
            {
                MainViewBLL.ReadJoinCdText_Changed(this,settings);
            }

            else
            if (sender == this.ReadJoinFormatTextBox)
            {
                MainViewBLL.ReadJoinFormatText_Changed(this, settings);
            }
            else
            if (sender == this.ReadJoinShieldWordsTextBox)
            {
                MainViewBLL.ReadJoinShieldWordsTextBox_Changed(this, settings);
            }

        }

        /// <summary>
        /// Follow check boxes add a thanks option to the usual set. The sender comparison picks its
        /// MainViewBLL method.
        /// </summary>
        private void ReadFollowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadFollowFlagCheckBox)
            {
                MainViewBLL.ReadFollowFlagCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowVipCheckBox)
            {
                MainViewBLL.ReadFollowVipCheckBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadFollowThanksCheckBox)
            {
                MainViewBLL.ReadFollowThanksCheckBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadFollowRoleCheckBox)
            {
                MainViewBLL.ReadFollowRoleCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowAnchorCheckBox)
            {
                MainViewBLL.ReadFollowAnchorCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowRoomManagerCheckBox)
            {
                MainViewBLL.ReadFollowRoomManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowSuperManagerCheckBox)
            {
                MainViewBLL.ReadFollowSuperManagerCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowAudienceCheckBox)
            {
                MainViewBLL.ReadFollowAudienceCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowMinLevelCheckBox)
            {
                MainViewBLL.ReadFollowMinLevelCheckBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowShieldCheckBox)
            {
                MainViewBLL.ReadFollowShieldCheckBox_Changed(this, settings);
            }

        }

        private void ReadFollowComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == this.ReadFollowLevelComboBox)
            {
                MainViewBLL.ReadFollowLevelComboBox_Changed(this, settings,clientProxy);
            }

        }

        private void ReadFollowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {


        }

        /// <summary>
        /// Same LostFocus pattern for the follow cache, cooldown, format and shield-word boxes.
        /// </summary>
        private void ReadFollowTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadFollowCacheTextBox)
            {
                MainViewBLL.ReadFollowCacheTextBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadFollowCdTextBox)
            {
                MainViewBLL.ReadFollowCdTextBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadFollowFormatTextBox)
            {
                MainViewBLL.ReadFollowFormatTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadFollowShieldWordsTextBox)
            {
                MainViewBLL.ReadFollowShieldWordsTextBox_Changed(this, settings);
            }
        }

        /// <summary>
        /// Unlike the other check box handlers, this one doesn't look at the sender, so any control
        /// wired to this event calls the notice flag method.
        /// </summary>
        private void ReadNoticeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            MainViewBLL.ReadNoticeFlagCheckBox_Changed(this, settings);

        }

        private void ReadNoticeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Notice text fields include minimum and maximum limits like the danmu fields, each
        /// applied when focus leaves its box.
        /// </summary>
        private void ReadNoticeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == this.ReadNoticeCacheTextBox)
            {
                MainViewBLL.ReadNoticeCacheTextBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadNoticeCdTextBox)
            {
                MainViewBLL.ReadNoticeCdTextBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadNoticeLimitMinTextBox)
            {
                MainViewBLL.ReadNoticeLimitMinTextBox_Changed(this, settings);
            }

            else
            if (sender == this.ReadNoticeLimitMaxTextBox)
            {
                MainViewBLL.ReadNoticeLimitMaxTextBox_Changed(this, settings);
            }
            else
            if (sender == this.ReadNoticeFormatTextBox)
            {
                MainViewBLL.ReadNoticeFormatTextBox_Changed(this, settings);
            }


        }

        private void ReadNoticeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        #endregion
        #region 连接操作
        /// <summary>
        /// Chooses between a first connection and a reconnect by comparing the button label with
        /// the Encrypt.TEXT value for the connect label. ReConnect and SetConnectButtonState set
        /// the label through the same call, so these strings must stay the same in all three
        /// places.
        /// </summary>
        private void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            if ((ConnectButton.Content as string).Equals( Encrypt.TEXT("连接")))
            {
                // When the button's Tag is "Momo" the click ends here. This also skips the report
                // and sign-in calls below.
                if (ConnectButton.Tag != null && ConnectButton.Tag.Equals("Momo"))
                {
                    return;
                }
                Connect();
            }
            else
            {
                ReConnect();
            }

            // A report is sent after both a connect and a reconnect. When no package is loaded,
            // the package type is sent as 0.
            ReportMessage reportMessage = ReportMessage.GetInstance();
            reportMessage.SendDanmu(this.room.PlatformId, this.room.RoomName,this.CurrentPackage==null?0: this.CurrentPackage.PackageType);

            // A sign-in report is added only when the settings' sign-in flag is set.
            if (this.settings.FindSignInFlag())
            {
                reportMessage.SendSignIn();
            }
            


        }

        /// <summary>
        /// Starts every display and distribution handler and then joins the room through
        /// clientProxy. AuditCongfig runs on every call, but the rest runs only while isConnect is
        /// false, so a second call does not start the handlers twice.
        /// </summary>
        public void Connect()
        {
            try
            {
                this.AuditCongfig();
               
                if (!this.isConnect)
                {
                    // The button is disabled and shown with the no-click style. In this file it is
                    // enabled again only by SetConnectButtonState, which also changes the label to
                    // reconnect.
                    ConnectButton.IsEnabled = false;
                    ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
                    // Clears the stop and pause flags before starting, so RefreshPauseButtonText
                    // enables the pause button and labels it as pause.
                    isStop = false;
                    isPause = false;
                    RefreshPauseButtonText();
                    MainViewBLL.ChangeConnectStartButtonStyle(this,settings);
                    MainViewBLL.CountListNumber(this, settings);
                    MainViewBLL.OBSChangeConnectStartButtonStyle(this,settings);
                    MainViewBLL.OBSCountListNumber(this, settings);
                    MainViewBLL.FullChangeConnectStartButtonStyle(this,settings);
                    MainViewBLL.FullCountListNumber(this, settings);
                    // Records the start time in seconds in the shared TimerStorage instance before
                    // distribution starts.
                    TimerStorage.Instance().startTime = DateTimeBLL.CurrentSecondStamp();
                    this.StartDanmuDistribute();

                    this.tycoonDanmuHandler.StartDeskdalneLorList();

                    this.deskdalneLorListHandler.StartDeskdalneLorList();

                    this.obsDanmuListHandler.StartObsDanmuList();

                    this.fullScreenDanmuListHandler.StartFullScreenDanmuList();

                    // The room connection is the last step after all local handlers have started.
                    // isConnect is set only after it returns, so if an exception is thrown
                    // anywhere above, isConnect stays false and the next call runs the whole
                    // sequence again.
                    clientProxy.ConnectRoom(room.PlatformId, room.RoomName);
                    this.isConnect = true;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and the exception goes no further. Some
                // handlers may already be running and the button stays disabled.
                Log.Write(e.Message, Log.LogType.THREAD);
            }

        }

        /// <summary>
        /// Puts the connect label back so the next click takes the Connect branch, then asks
        /// clientProxy to restart the room. isConnect is not reset here, so that later Connect call
        /// skips the start sequence and runs only AuditCongfig.
        /// </summary>
        public void ReConnect()
        {
            ConnectButton.IsEnabled = false;
            ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
            ConnectButton.Content = Encrypt.TEXT("连接");
            clientProxy.RestartRoom();
        }

        /// <summary>
        /// Enables the connect button and labels it reconnect, so the next click goes to ReConnect.
        /// The change is passed to WindowExtention.Refresh, like the other updates to UI state in
        /// this file.
        /// </summary>
        private void SetConnectButtonState()
        {
            WindowExtention.Refresh(this, delegate
            {
                ConnectButton.IsEnabled = true;
                ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
                ConnectButton.Content = Encrypt.TEXT("重连");
            });
        }

        #endregion
        #region 暂停操作
        private void PauseResumeButton_Click(object sender, RoutedEventArgs e)
        {
            Pause();
        }

        /// <summary>
        /// Flips isPause and updates the button. The flag is not checked against isStop here, but
        /// while isStop is true the button is disabled, so clicks can't reach this method.
        /// </summary>
        public void Pause()
        {
            try
            {
                this.isPause = !this.isPause;
                RefreshPauseButtonText();
            }
            catch (Exception e)
            {
                Log.Write(e.Message, Log.LogType.THREAD);
            }

        }
        /// <summary>
        /// Sets the pause button from isStop and isPause. A stopped state disables the button with
        /// the no-click style. Otherwise the button is enabled, and its label is the action the
        /// next click performs: "继续" when paused and "暂停" when running.
        /// </summary>
        private void RefreshPauseButtonText()
        {
            WindowExtention.Refresh(this, delegate
            {
                if (isStop)
                {
                    PauseResumeButton.IsEnabled = false;
                    PauseResumeButton.Style = this.FindResource(Encrypt.TEXT("RadiusButtonStyle_blue_noclick")) as Style;
                }
                else
                {
                    PauseResumeButton.IsEnabled = true;
                    PauseResumeButton.Style = this.FindResource(Encrypt.TEXT("RadiusButtonStyle_blue")) as Style;
                }
                    PauseResumeButton.IsEnabled = !isStop;
                PauseResumeButton.Content =  isPause? Encrypt.TEXT("继续"): Encrypt.TEXT("暂停");

            });
        }
        #endregion



        #region 窗口关闭操作

        /// <summary>
        /// Leaves the current room and closes the window. The order matters: the flags are set
        /// first, then the room is closed and the proxy events are detached so no more messages
        /// reach this window, then the shared data and handlers are cleared, and only then are
        /// subscribers told and the window closed.
        /// </summary>
        private void SwitchRoomButton_Click(object sender, RoutedEventArgs e)
        {
         
            _isChange = true;
            this.isStopDistribute = true;
            this.isSwichRoom = true;

            this.clientProxy.CloseRoom();

            // Removing a handler with -= needs the same target and method that were added. The
            // explicit new SignInProxy delegates below are equal to the originals under that rule,
            // so they are removed too.
            this.clientProxy.OnMessage -= MainWindow_OnMessage;
            this.clientProxy.OnReport -= MainWindow_OnReport;
            this.clientProxy.OnError -= MainWindow_OnError   ;
            this.clientProxy.OnCaptureResp -= MainWindow_OnCaptureResp     ;
           
            this.signInProxy.OnSendScoreDetail -= new SignInProxy.SendScoreDetail(this.MainWindow_OnSignIn);
            this.signInProxy.OnSendScoreQuery -= new SignInProxy.SendScoreQuery(this.MainWindow_ScoreQuery);

            // TycoonProxy and TycoonRecommendHandleModel are shared singletons, so their data is
            // cleared here. Otherwise it would stay in memory for the next room.
            TycoonProxy.Instance().ClearData();
            TycoonRecommendHandleModel.Instance().ClearData();
            MainViewBLL.ClearTycoonRecommendsList();
            this.tycoonDanmuHandler.ClearShowList();
            this.deskdalneLorListHandler.ClearShowList();
            this.obsDanmuListHandler.ClearShowList();
            this.fullScreenDanmuListHandler.ClearShowList();
            this.voiceDanmuListHandler.ClearReadList();
            this.signInDanmuListHandler.ClearSignQueue();
            this.recordLogHandler.ClearObject();
            // The hotkey handler may never have been created, so it is disconnected only if
            // present.
            if (hotkeyEventHandler != null)
            {
                hotkeyEventHandler.DisConnect();
            }
            // OnSwitchRoom is raised with null event data while this window is still open, before
            // Close is called.
            if (this.OnSwitchRoom != null)
            {
                this.OnSwitchRoom(this, null);
            }

            MainViewBLL.ClearVipElement();

            // Both tycoon dialogs are hidden through the shared dialog manager because they are
            // not closed along with this window.
            TycoonDialogManagerModel.Instance().HideDialogInfo();
            TycoonDialogManagerModel.Instance().HideDialogCard();

            this.Close();
        }
        #endregion


        #region 工具



        /// <summary>
        /// Writes the check state straight into settings.roomSetting without going through
        /// MainViewBLL, unlike the Read* handlers.
        /// </summary>
        private void ConnectAutoCheckBox_Click(object sender, RoutedEventArgs e)
        {
            this.settings.roomSetting.ConnectAuto = (bool)ConnectAutoCheckBox.IsChecked;
        }

        private void RefreshServerButton_Click(object sender, RoutedEventArgs e)
        {
        }


        #endregion
    }
}
