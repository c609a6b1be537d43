/*
 * Handles the main window's broadcast and read-aloud settings events, plus its connect, reconnect
 * and pause controls. Most handlers find the clicked control by comparing sender against named
 * controls and forward to a matching ViewBLL.MainViewBLL or OtherProxy.SpeakInfo method. They pass
 * the window and the shared settings object, so the logic layer works from the controls and
 * updates the settings. Connect resets the stop and pause flags, refreshes button styles and list
 * counts for the desktop, OBS and full-screen views, starts distribution and the list handlers,
 * then opens the room through clientProxy and sets isConnect. ConnectButton's Content text decides
 * between Connect and ReConnect, and control updates made outside a click handler go through
 * WindowExtention.Refresh.
 */
using Calabash.Dialog;
using CalabashTools;
using ReportProcess;
using DanmuPro.Model.Storage;
using Microsoft.VisualBasic.Devices;
using Newtonsoft.Json;
using System;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace DanmuPro
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {

        #region 播报

        /// <summary>
        /// 播报提示设置
        /// </summary>
        private void SpeakContentButton_Click(object sender, RoutedEventArgs e)
        {
            // Both OtherProxy and its SpeakInfo must exist before any button is routed; if either
            // is null the click is ignored, the paging buttons included.
            if (OtherProxy == null || OtherProxy.SpeakInfo == null) return;
            // Dispatch compares the sender with each button through Equals; each branch hands the
            // same stack panel to SpeakInfo so it can work on the listed rows, and a sender
            // matching none of the buttons does nothing.
            if(sender.Equals(SpeakAddTimeButton))
            {
                // The time border and the keyboard border are passed to both add actions, so
                // SpeakInfo gets both input areas whichever kind of entry is being opened.
                OtherProxy.SpeakInfo.AddTime(SpeakContentStackPanel, SpeakTimeBorder, SpeakKeyboardBorder);
            }
            else if(sender.Equals(SpeakAddKeyboardButton))
            {
                OtherProxy.SpeakInfo.AddKeyBoard(SpeakContentStackPanel, SpeakTimeBorder, SpeakKeyboardBorder);
            }
            else if(sender.Equals(SpeakContentAddTimeConfirm))
            {
                // Confirming a time entry passes the content box plus the time and second boxes
                // unparsed; reading numbers from them is done inside AddSpeakContentTimeConfirm.
                OtherProxy.SpeakInfo.AddSpeakContentTimeConfirm(SpeakContentStackPanel, SpeakAddTimeContentTextBox, SpeakAddTimeTextBox, SpeakAddSecondTextBox);
            }
            else if(sender.Equals(SpeakContentAddTimeCancel))
            {
                // Both cancel buttons share AddContentCancel, which receives only the stack panel,
                // so cancelling a time entry and cancelling a keyboard entry take the same path.
                OtherProxy.SpeakInfo.AddContentCancel(SpeakContentStackPanel);
            }
            else if(sender.Equals(SpeakContentAddKeyboardConfirm))
            {
                // Keyboard confirmation passes only the content box and the key box, unlike the
                // time confirmation, which also passes two timing boxes.
                OtherProxy.SpeakInfo.AddContentKeyBoardConfirm(SpeakContentStackPanel, SpeakAddKeyboardContentTextBox, SpeakAddKeyboardTextBox);
            }
            else if(sender.Equals(SpeakContentAddKeyboardCancel))
            {
                OtherProxy.SpeakInfo.AddContentCancel(SpeakContentStackPanel);
            }
            else if (sender.Equals(SpeakContentFirstPageButton))
            {
                // All five paging actions receive the same three controls: the list panel, the
                // text block showing the current page and the jump box. SpeakInfo therefore has
                // the page label and jump box alongside the rows it shows.
                OtherProxy.SpeakInfo.ContentFirstPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if (sender.Equals(SpeakContentPreviousPageButton))
            {
                OtherProxy.SpeakInfo.ContentPreviousPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if (sender.Equals(SpeakContentNextPageButton))
            {
                OtherProxy.SpeakInfo.ContentNextPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if(sender.Equals(SpeakContentLastPageButton))
            {
                OtherProxy.SpeakInfo.ContentLastPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
            else if(sender.Equals(SpeakContentJumpPageButton))
            {
                // The target page is passed as the jump text box itself, not as a number; reading
                // the page from it is done in ContentJumpPage.
                OtherProxy.SpeakInfo.ContentJumpPage(SpeakContentStackPanel, SpeakContentCurrentPageTextBlock, SpeakContentJumpPageTextBox);
            }
        }

        /// <summary>
        /// 播报随机多项内容设置
        /// </summary>
        private void SpeakContetRandSuf_Click(object sender, RoutedEventArgs e)
        {
            // Does not check which control raised it; every click hands the window and settings to
            // SpeakContentRandSufChanged to pick up the random-suffix state.
            ViewBLL.MainViewBLL.SpeakContentRandSufChanged(this, settings);
        }

        /// <summary>
        /// 播报弹幕菜单
        /// </summary>
        private void SpeakMenuButton_Click(object sender, RoutedEventArgs e)
        {
            // Gray used as the text color for the two unselected menu buttons; the selected button
            // is set to white instead.
            Color nm = CalabashTools.ColorUtils.Convert("#FF606264");
            // The three menu buttons act as tabs: each branch makes exactly one of the gift,
            // follow and join scroll viewers visible and collapses the other two.
            if (sender == SpeakGiftMenuButton)
            {
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Visible;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Collapsed;
                
                // Every style in all three branches is looked up from SpeakGiftMenuButton.
                // FindResource searches that element, its ancestors and then application
                // resources, and throws if a key is missing; the as cast yields null if the
                // resource is not a Style.
                SpeakGiftMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_blue") as Style;
                SpeakFollowMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                SpeakJoinMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;

                // A new brush is created for each unselected button on each click; no brush
                // instance is shared.
                SpeakFollowMenuButton.Foreground = new SolidColorBrush(nm);
                SpeakJoinMenuButton.Foreground = new SolidColorBrush(nm);
                SpeakGiftMenuButton.Foreground = Brushes.White;
                
            }
            else if (sender == SpeakFollowMenuButton)
            {
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Visible;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Collapsed;
                
                SpeakGiftMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                SpeakFollowMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_blue") as Style;
                SpeakJoinMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                
                SpeakGiftMenuButton.Foreground = new SolidColorBrush(nm);
                SpeakJoinMenuButton.Foreground = new SolidColorBrush(nm);
                SpeakFollowMenuButton.Foreground = Brushes.White;
            }
            else if (sender == SpeakJoinMenuButton)
            {
                DesktopSpeakGiftScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakFollowScrollViewer.Visibility = Visibility.Collapsed;
                DesktopSpeakJoinScrollViewer.Visibility = Visibility.Visible;
                
                SpeakGiftMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                SpeakFollowMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_nx") as Style;
                SpeakJoinMenuButton.Style = SpeakGiftMenuButton.FindResource("RadiusButtonStyle_blue") as Style;
                
                SpeakGiftMenuButton.Foreground = new SolidColorBrush(nm);
                SpeakFollowMenuButton.Foreground = new SolidColorBrush(nm);
                SpeakJoinMenuButton.Foreground = Brushes.White;
            }
            // Runs after the branches for any sender, even one matching none of the three buttons,
            // so the speak info binding is redone on every click.
            BindSpeakInfo();
        }
        #endregion

        #region 朗读
        /// <summary>
        /// 测试朗读弹幕
        /// </summary>
        private void ReadTestButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the test button is acted on; any other sender leaves the method with nothing
            // changed.
            if (sender == ReadTestButton)
            {
                // The button is locked and restyled before anything else, so it cannot be clicked
                // again during the ten-second cooldown.
                ReadTestButton.IsEnabled = false;
                ReadTestButton.Style = this.FindResource("ButtonStyle_white_noclick") as Style;
                Task.Run(() =>
                {
                    // The sleep happens on a thread-pool thread, so the UI stays responsive; 10000
                    // ms gives a fixed ten-second lock whatever the length of the test reading.
                    Thread.Sleep(10000);
                    // This delegate changes controls, so it is handed to WindowExtention.Refresh
                    // and not run directly on the pool thread.
                    RefreshHandler rsHandler = delegate ()
                    {
                        ReadTestButton.IsEnabled = true;
                        ReadTestButton.Style = this.FindResource("ButtonStyle_white") as Style;
                    };
                    WindowExtention.Refresh(this, rsHandler);
                });
                // The test reading starts on the UI thread right after the cooldown task is
                // queued, so the ten seconds count from the click, not from the end of the
                // reading.
                ViewBLL.MainViewBLL.TestReadDanmu(this, settings);
            }
        }

        /// <summary>
        /// 朗读语音语速语调和音量
        /// </summary>
        private void ReadSummaryComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each combo box maps to its own MainViewBLL method; the event args are not used here,
            // so the BLL method works from the window and settings it is given.
            if (sender == ReadTTSServerComboBox)
            {
                ViewBLL.MainViewBLL.ReadTTSServerComboBox_Changed(this, settings);
            }
            else if (sender == ReadSpeakerComboBox)
            {
                ViewBLL.MainViewBLL.ReadSpeakerComboBox_Changed(this, settings);
            }
            else if (sender == ReadAudioComboBox)
            {
                ViewBLL.MainViewBLL.ReadAudioComboBox_Changed(this, settings);
            }
            else if (sender == ReadDeviceComboBox)
            {
                ViewBLL.MainViewBLL.ReadDeviceComboBox_Changed(this, settings);
            }
            
        }

        /// <summary>
        /// 朗读语音语速语调和音量全局设置
        /// </summary>
        private void ReadSummarySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // ValueChanged fires on every change while a slider moves, so the volume, speed or
            // tone handler can run many times during a single drag.
            if(sender==ReadVolumeSlider)
            {
                ViewBLL.MainViewBLL.ReadVolumeSlider_Changed(this, settings);
            }
            else if(sender==ReadSpeedSlider)
            {
                ViewBLL.MainViewBLL.ReadSpeedSlider_Changed(this, settings);
            }
            else if(sender==ReadToneSlider)
            {
                ViewBLL.MainViewBLL.ReadToneSlider_Changed(this, settings);
            }
        }
        
        /// <summary>
        /// 朗读弹幕导入导出设置
        /// </summary>
        private void ReadDanmuButton_Click(object sender, RoutedEventArgs e)
        {
            // Import and export receive only the window and not settings, unlike the other read
            // handlers in this region.
            if(sender==ReadImportButton)
            {
                ViewBLL.MainViewBLL.ReadImport(this);
            }
            else if(sender==ReadExportButton)
            {
                ViewBLL.MainViewBLL.ReadExport(this);
            }
        }
        /// <summary>
        /// 朗读弹幕开关与复选框设置
        /// </summary>
        private void ReadDanmuCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Danmu read checkboxes each route to their own _Changed method with the window and
            // settings; a sender matching none of them is ignored.
            if(sender==ReadDanmuFlagCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuFlagCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuVipCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuVipCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuRoleCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuRoleCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuAnchorCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuAnchorCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuRoomManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuRoomManagerCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuSuperManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuSuperManagerCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuAudienceCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuAudienceCheckBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuMinLevelCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuMinLevelCheckBox_Changed(this, settings);
            }
            else if(sender == ReadDanmuShieldCheckBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuShieldCheckBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读弹幕下拉框设置
        /// </summary>
        private void ReadDanmuComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(sender==ReadDanmuLevelComboBox)
            {
                // Level selection also receives clientProxy, which sets the level boxes apart from
                // the other read handlers that take only the window and settings.
                ViewBLL.MainViewBLL.ReadDanmuLevelComboBox_Changed(this, settings, clientProxy);
            }
        }
        /// <summary>
        /// 朗读弹幕输入框设置
        /// </summary>
        private void ReadDanmuTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // These text settings are applied on LostFocus, so a value takes effect when the user
            // leaves the box, not on each keystroke.
            if(sender==ReadDanmuCacheTextBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuCacheTextBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuCdTextBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuCdTextBox_Changed(this, settings);
            }
            else if(sender==ReadDanmuLimitMinTextBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuLimitMinTextBox_Changed(this, settings);
            }
            else if(sender== ReadDanmuLimitMaxTextBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuLimitMaxTextBox_Changed(this, settings);
            }
            else if(sender== ReadDanmuFormatTextBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuFormatTextBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读弹幕屏蔽词设置
        /// </summary>
        private void ReadDanmuTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Danmu shield words are handled on TextChanged, so they are pushed on every edit,
            // while the gift, join and follow shield word boxes are applied only on LostFocus.
            if(sender==ReadDanmuShieldWordsTextBox)
            {
                ViewBLL.MainViewBLL.ReadDanmuShieldWordsTextBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读礼物开关复选框设置
        /// </summary>
        private void ReadGiftCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Same routing as the danmu checkboxes, plus gift-only options for free, paid and
            // merged gifts.
            if(sender==ReadGiftFlagCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftFlagCheckBox_Changed(this, settings);
            }
            else if(sender==ReadGiftVipCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftVipCheckBox_Changed(this, settings);
            }
            else if(sender==ReadGiftFreeCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftFreeCheckBox_Changed(this, settings);
            }
            else if(sender==ReadGiftPayCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftPayCheckBox_Changed(this, settings);
            }
            else if(sender==ReadGiftMergeCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftMergeCheckBox_Changed(this, settings);
            }
            else if (sender == ReadGiftRoleCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftRoleCheckBox_Changed(this, settings);
            }
            else if (sender == ReadGiftAnchorCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftAnchorCheckBox_Changed(this, settings);
            }
            else if (sender == ReadGiftRoomManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftRoomManagerCheckBox_Changed(this, settings);
            }
            else if (sender == ReadGiftSuperManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftSuperManagerCheckBox_Changed(this, settings);
            }
            else if (sender == ReadGiftAudienceCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftAudienceCheckBox_Changed(this, settings);
            }
            else if (sender == ReadGiftMinLevelCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftMinLevelCheckBox_Changed(this, settings);
            }
            else if(sender==ReadGiftShieldCheckBox)
            {
                ViewBLL.MainViewBLL.ReadGiftShieldCheckBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读礼物下拉框设置
        /// </summary>
        private void ReadGiftComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Like the other level boxes, the gift level box also passes clientProxy.
            if (sender== ReadGiftLevelComboBox)
            {
                ViewBLL.MainViewBLL.ReadGiftLevelComboBox_Changed(this, settings, clientProxy);
            }
        }
        /// <summary>
        /// 朗读礼物滑块设置
        /// </summary>
        private void ReadGiftSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
        /// <summary>
        /// 朗读礼物输入框设置
        /// </summary>
        private void ReadGiftTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // All gift text boxes, including the value and merge-seconds boxes and the shield
            // words, are committed when focus leaves them.
            if(sender== ReadGiftCacheTextBox)
            {
                ViewBLL.MainViewBLL.ReadGiftCacheTextBox_Changed(this, settings);
            }
            else if(sender== ReadGiftCdTextBox)
            {
                ViewBLL.MainViewBLL.ReadGiftCdTextBox_Changed(this, settings);
            }
            else if(sender==ReadGiftFormatTextBox)
            {
                ViewBLL.MainViewBLL.ReadGiftFormatTextBox_Changed(this, settings);
            }
            else if(sender==ReadGiftValueTextBox)
            {
                ViewBLL.MainViewBLL.ReadGiftValueTextBox_Changed(this, settings);
            }
            else if(sender==ReadGiftMergeSecondsTextBox)
            {
                ViewBLL.MainViewBLL.ReadGiftMergeSecondsTextBox_Changed(this, settings);
            }
            else if(sender==ReadGiftShieldWordsTextBox)
            {
                ViewBLL.MainViewBLL.ReadGiftShieldWordsTextBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读入场开关与复选框设置
        /// </summary>
        private void ReadJoinCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Join checkboxes cover the same nine options as the danmu checkboxes, each routed to
            // its own _Changed method.
            if(sender==ReadJoinFlagCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinFlagCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinVipCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinVipCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinRoleCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinRoleCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinAnchorCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinAnchorCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinRoomManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinRoomManagerCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinSuperManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinSuperManagerCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinAudienceCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinAudienceCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinMinLevelCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinMinLevelCheckBox_Changed(this, settings);
            }
            else if(sender==ReadJoinShieldCheckBox)
            {
                ViewBLL.MainViewBLL.ReadJoinShieldCheckBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读入场下拉框设置
        /// </summary>
        private void ReadJoinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(sender==ReadJoinLevelComboBox)
            {
                // Join level selection passes clientProxy as well.
                ViewBLL.MainViewBLL.ReadJoinLevelComboBox_Changed(this, settings, clientProxy);
            }
        }
        /// <summary>
        /// 朗读入场滑块设置
        /// </summary>
        private void ReadJoinSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
        /// <summary>
        /// 朗读入场输入框设置
        /// </summary>
        private void ReadJoinTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Join has no min/max limit boxes, unlike danmu and notice; cache, cd, format and
            // shield words are committed on LostFocus.
            if(sender==ReadJoinCacheTextBox)
            {
                ViewBLL.MainViewBLL.ReadJoinCacheText_Changed(this, settings);
            }
            else if(sender==ReadJoinCdTextBox)
            {
                ViewBLL.MainViewBLL.ReadJoinCdText_Changed(this, settings);
            }
            else if(sender==ReadJoinFormatTextBox)
            {
                ViewBLL.MainViewBLL.ReadJoinFormatText_Changed(this, settings);
            }
            else if(sender==ReadJoinShieldWordsTextBox)
            {
                ViewBLL.MainViewBLL.ReadJoinShieldWordsTextBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读关注开关与复选框设置
        /// </summary>
        private void ReadFollowCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Follow checkboxes add a thanks option to the nine options shared with danmu and
            // join.
            if(sender==ReadFollowFlagCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowFlagCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowVipCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowVipCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowThanksCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowThanksCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowRoleCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowRoleCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowAnchorCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowAnchorCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowRoomManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowRoomManagerCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowSuperManagerCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowSuperManagerCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowAudienceCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowAudienceCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowMinLevelCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowMinLevelCheckBox_Changed(this, settings);
            }
            else if(sender== ReadFollowShieldCheckBox)
            {
                ViewBLL.MainViewBLL.ReadFollowShieldCheckBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读关注下拉框设置
        /// </summary>
        private void ReadFollowComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(sender==ReadFollowLevelComboBox)
            {
                // Follow level selection passes clientProxy as well.
                ViewBLL.MainViewBLL.ReadFollowLevelComboBox_Changed(this, settings, clientProxy);
            }
        }
        /// <summary>
        /// 朗读关注滑块设置
        /// </summary>
        private void ReadFollowSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }
        /// <summary>
        /// 朗读关注输入框设置
        /// </summary>
        private void ReadFollowTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Follow text boxes, shield words included, are committed when focus leaves them.
            if(sender == ReadFollowCacheTextBox)
            {
                ViewBLL.MainViewBLL.ReadFollowCacheTextBox_Changed(this, settings);
            }
            else if(sender == ReadFollowCdTextBox)
            {
                ViewBLL.MainViewBLL.ReadFollowCdTextBox_Changed(this, settings);
            }
            else if(sender == ReadFollowFormatTextBox)
            {
                ViewBLL.MainViewBLL.ReadFollowFormatTextBox_Changed(this, settings);
            }
            else if(sender == ReadFollowShieldWordsTextBox)
            {
                ViewBLL.MainViewBLL.ReadFollowShieldWordsTextBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读公告开关与复选框设置
        /// </summary>
        private void ReadNoticeCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The sender is not checked, so any control wired to this handler goes through the
            // notice flag method.
            ViewBLL.MainViewBLL.ReadNoticeFlagCheckBox_Changed(this, settings);
        }
        /// <summary>
        /// 朗读公告下拉框设置
        /// </summary>
        private void ReadNoticeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// 朗读公告输入框设置
        /// </summary>
        private void ReadNoticeTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Notice text boxes include min and max limit boxes, as the danmu section does; each
            // is committed on LostFocus.
            if(sender == ReadNoticeCacheTextBox)
            {
                ViewBLL.MainViewBLL.ReadNoticeCacheTextBox_Changed(this, settings);
            }
            else if(sender == ReadNoticeCdTextBox)
            {
                ViewBLL.MainViewBLL.ReadNoticeCdTextBox_Changed(this, settings);
            }
            else if(sender == ReadNoticeLimitMinTextBox)
            {
                ViewBLL.MainViewBLL.ReadNoticeLimitMinTextBox_Changed(this, settings);
            }
            else if(sender == ReadNoticeLimitMaxTextBox)
            {
                ViewBLL.MainViewBLL.ReadNoticeLimitMaxTextBox_Changed(this, settings);
            }
            else if(sender == ReadNoticeFormatTextBox)
            {
                ViewBLL.MainViewBLL.ReadNoticeFormatTextBox_Changed(this, settings);
            }
        }
        /// <summary>
        /// 朗读公告滑块设置
        /// </summary>
        private void ReadNoticeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
           
        }
        #endregion

        private void ConnectButton_Click(object sender, RoutedEventArgs e)
        {
            // The button text acts as the mode switch: when it equals Encrypt.TEXT for the connect
            // label, Connect runs, otherwise ReConnect. SetConnectButtonState sets the reconnect
            // label, and ReConnect puts the connect label back.
            if ((ConnectButton.Content as string).Equals(Encrypt.TEXT("连接")))
            {
                // A Tag equal to "Momo" returns before Connect and before any report, so that tag
                // stops both the connection and the reporting for this click.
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
            // Reporting runs after either path, even when Connect skipped its body because
            // isConnect was already true, or when it threw and only logged.
            ReportMessage report = ReportMessage.GetInstance();
            // With no CurrentPackage the package type is reported as 0.
            report.SendDanmu(room.PlatformId, room.RoomName, CurrentPackage == null ? 0 : CurrentPackage.PackageType);
            // The sign-in report is sent only when settings.FindSignInFlag() returns true.
            if (this.settings.FindSignInFlag())
            {
                report.SendSignIn();
            }

        }

        /// <summary>
        /// Sets up a room connection once. The isConnect flag guards the whole setup, so calls
        /// after a successful one only run AuditCongfig.
        /// </summary>
        public void Connect()
        {
            try
            {
                // AuditCongfig sits before the isConnect check, so it runs on every call,
                // connected or not.
                AuditCongfig();

                if (!isConnect)
                {
                    // The button is disabled and given the no-click style here; this method never
                    // re-enables it, and SetConnectButtonState is what restores it.
                    ConnectButton.IsEnabled = false;
                    ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;

                    // Clearing isStop and isPause before RefreshPauseButtonText leaves the pause
                    // button enabled and showing the pause label for the new session.
                    isStop = false;
                    isPause = false;
                    RefreshPauseButtonText();

                    // The desktop, OBS and full-screen views each get their start button style and
                    // list count refreshed, in that order, before any list handler is started.
                    ViewBLL.MainViewBLL.ChangeConnectStartButtonStyle(this, settings);
                    ViewBLL.MainViewBLL.CountListNumber(this, settings);

                    ViewBLL.MainViewBLL.OBSChangeConnectStartButtonStyle(this, settings);
                    ViewBLL.MainViewBLL.OBSCountListNumber(this, settings);

                    ViewBLL.MainViewBLL.FullChangeConnectStartButtonStyle(this, settings);
                    ViewBLL.MainViewBLL.FullCountListNumber(this, settings);

                    // The session start time is stored in the shared TimerStorage instance as the
                    // second stamp returned by DateTimeBLL.CurrentSecondStamp.
                    TimerStorage.Instance().startTime = CalabashTools.DateTimeBLL.CurrentSecondStamp();

                    // Distribution and the five list handlers are started before ConnectRoom, so
                    // they are already running when the room starts producing messages. The tycoon
                    // window comes first: the desktop lists snap to it.
                    StartDanmuDistribute();
                    tycoonDanmuHandler.StartDeskdalneLorList();
                    deskdalneLorListHandler.StartDeskdalneLorList();
                    obsDanmuListHandler.StartObsDanmuList();
                    fullScreenDanmuListHandler.StartFullScreenDanmuList();
                    voiceDanmuListHandler.StartupVoice();
                    string roomNum = room.RoomName;

                    // For DouYin, a room name containing any non-digit is treated as a short-link
                    // code and wrapped in the short-link prefix with a trailing slash, e.g. abc123
                    // becomes prefix + abc123 + "/". An all-digit name such as 123456 passes
                    // unchanged, and because the pattern also matches an empty string, an empty
                    // name is passed unchanged too.
                    if (room.PlatformId == "DouYin" && !new System.Text.RegularExpressions.Regex("^[0-9]*$").IsMatch(roomNum))
                    {                    
                        roomNum = "https://v.douyin.com/" + roomNum + "/";
                    }
                    // isConnect becomes true only after ConnectRoom returns; if any earlier step
                    // throws, the flag stays false and the next call runs the whole setup again.
                    clientProxy.ConnectRoom(room.PlatformId, roomNum);
                    isConnect = true;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, with log type 大漠; the exception is not
                // rethrown, so ConnectButton_Click goes on to the reporting step.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.大漠);
            }
        }
        /// <summary>
        /// Restarts the current room without repeating Connect's setup: the flags and list handlers
        /// are left as they are. The button is disabled and shows the connect label until
        /// SetConnectButtonState runs.
        /// </summary>
        public void ReConnect()
        {
            ConnectButton.IsEnabled = false;
            ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue_noclick") as Style;
            ConnectButton.Content = Encrypt.TEXT("连接");
            clientProxy.RestartRoom();
        }
        /// <summary>
        /// Re-enables ConnectButton with the blue style and the reconnect label, which sends the
        /// next click down the ReConnect path; the changes are made through
        /// WindowExtention.Refresh.
        /// </summary>
        private void SetConnectButtonState()
        {
            RefreshHandler rsHandler = delegate ()
            {
                ConnectButton.IsEnabled = true;
                ConnectButton.Style = this.FindResource("RadiusButtonStyle_blue") as Style;
                ConnectButton.Content = Encrypt.TEXT("重连");
            };

            WindowExtention.Refresh(this, rsHandler);
        }

        private void PauseResumeButton_Click(object sender, RoutedEventArgs e)
        {
            // Each click flips between paused and running; there is no separate resume handler.
            Pause();
        }
        public void Pause()
        {
            try
            {
                // Only the flag is toggled here; the button's text and enabled state are then
                // derived from isPause and isStop in RefreshPauseButtonText.
                isPause = !isPause;
                RefreshPauseButtonText();
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.大漠);
            }
        }
        /// <summary>
        /// Derives the pause button's look from the two flags: isStop true gives a disabled button
        /// with the no-click style, otherwise it is enabled with the blue style. The content is the
        /// resume label while paused and the pause label while running, e.g. isStop false and
        /// isPause true gives an enabled button labelled 继续.
        /// </summary>
        private void RefreshPauseButtonText()
        {
            RefreshHandler rsHandler = delegate ()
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
                PauseResumeButton.Content = isPause ? Encrypt.TEXT("继续") : Encrypt.TEXT("暂停");
            };

            WindowExtention.Refresh(this, rsHandler);
        }
    }
    
}
