/*
 * Handlers called from MainWindow's read-aloud controls copy each control's current state into
 * Settings through its Save methods. Some also show or hide dependent controls, or pass the new
 * flag to the window's voiceDanmuListHandler. Settings cover five item kinds: danmu, gift, join,
 * follow and notice. Each cache or cd handler writes one value to all five, so editing any one box
 * keeps the five boxes and the five saved values equal. The last group fills combo boxes with TTS
 * speakers for a chosen server or with NAudio output devices, then restores a saved selection or
 * falls back to the first entry.
 */
using CalabashTools;
using DanmuPro.Conf;
using DanmuPro.Distribute;
using DanmuPro.Model.Enum;
using NAudio.Wave;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;

namespace DanmuPro.ViewBLL
{
    internal partial class MainViewBLL
    {
        /// <summary>
        /// Saves the danmu role-filter flag and shows the role options panel only while the box is
        /// checked. Collapsed removes the panel from layout, leaving no empty gap. Each _Changed
        /// handler here returns before touching anything when the window or the settings object is
        /// null, so early events during startup save nothing.
        /// </summary>
        internal static void ReadDanmuRoleCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            // IsChecked is a nullable bool, and reading Value throws when the box is
            // indeterminate, so these boxes are read as two-state.
            bool isChecked = window.ReadDanmuRoleCheckBox.IsChecked.Value;
            setting.SaveReadDanmuRole(isChecked);
            window.ReadDanmuRoleWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves whether danmu from the anchor are read aloud. No other control depends on this
        /// box.
        /// </summary>
        internal static void ReadDanmuAnchorCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadDanmuAnchorCheckBox.IsChecked.Value;
            setting.SaveReadDanmuAnchor(isChecked);
        }

        /// <summary>
        /// Saves the danmu flag for room managers. It is stored as a separate value next to the
        /// anchor, super manager and audience flags.
        /// </summary>
        internal static void ReadDanmuRoomManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadDanmuRoomManagerCheckBox.IsChecked.Value;
            setting.SaveReadDanmuRoomManager(isChecked);
        }

        /// <summary>
        /// Saves the danmu flag for super managers. Like the other role flags, it changes no
        /// visibility.
        /// </summary>
        internal static void ReadDanmuSuperManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadDanmuSuperManagerCheckBox.IsChecked.Value;
            setting.SaveReadDanmuSuperManager(isChecked);
        }

        /// <summary>
        /// Saves the danmu flag for ordinary audience members.
        /// </summary>
        internal static void ReadDanmuAudienceCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadDanmuAudienceCheckBox.IsChecked.Value;
            setting.SaveReadDanmuAudience(isChecked);
        }

        /// <summary>
        /// Saves the danmu minimum-level flag and shows the level panel only while it is checked.
        /// Hiding the panel does not reset any level choice inside it.
        /// </summary>
        internal static void ReadDanmuMinLevelCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadDanmuMinLevelCheckBox.IsChecked.Value;
            setting.SaveReadDanmuMinLevel(isChecked);
            window.ReadDanmuMinLevelWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Turning the danmu shield on or off toggles three controls together: the word box and the
        /// import and export buttons. The gift, join and follow shield handlers toggle only their
        /// word boxes.
        /// </summary>
        internal static void ReadDanmuShieldCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadDanmuShieldCheckBox.IsChecked.Value;
            setting.SaveReadDanmuShield(isChecked);
            window.ReadDanmuShieldWordsTextBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            window.ReadImportButton.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            window.ReadExportButton.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves the danmu read format. Any exception while reading, comparing or saving is written
        /// to the console and swallowed, so the text-changed event never sees it.
        /// </summary>
        internal static void ReadDanmuFormatTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            try
            {
                string value = window.ReadDanmuFormatTextBox.Text.Trim();
                // An empty or all-space box returns without saving, so clearing the box keeps the
                // last saved format.
                if (setting == null || string.IsNullOrEmpty(value))
                {
                    return;
                }
                // The box holds real line breaks, which are stored as DanmuConfig.NEW_LINE. For
                // example, "A" + Environment.NewLine + "B" is saved as "A" + NEW_LINE + "B".
                value = value.Replace(Environment.NewLine, DanmuConfig.NEW_LINE);
                // The comparison runs after the replacement, so it matches the stored form, and a
                // text event with no real change causes no save.
                if (!setting.readSetting.danmuItemSetting.ReadFormat.Equals(value))
                {
                    setting.SaveReadDanmuFormat(value);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("readFormat:" + ex.ToString());
            }
        }

        /// <summary>
        /// Words are saved as the trimmed raw text, in whatever separator form the user typed. An
        /// empty box is not saved, so the last stored list stays in place.
        /// </summary>
        internal static void ReadDanmuShieldWordsTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            string value = window.ReadDanmuShieldWordsTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(value))
            {
                setting.SaveReadDanmuShieldWords(value);
            }
        }

        /// <summary>
        /// Saves the gift read flag, then passes Gift and the new flag to the window's
        /// CleanReadList. When voiceDanmuListHandler is null, the setting is still saved and only
        /// the list step is skipped.
        /// </summary>
        internal static void ReadGiftFlagCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftFlagCheckBox.IsChecked.Value;
            setting.SaveReadGiftFlag(isChecked);
            if (window.voiceDanmuListHandler == null)
            {
                return;
            }
            window.voiceDanmuListHandler.CleanReadList(ShowItem.Type.Gift, isChecked);
        }

        /// <summary>
        /// Cache sizes are shared across all five kinds. A value typed here, such as 20, is written
        /// as "20" into the danmu, join, follow and notice cache boxes and saved for all five
        /// kinds, including gift. The value comes from the box's Number property, not from parsing
        /// Text.
        /// </summary>
        internal static void ReadGiftCacheTextBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            int cache = window.ReadGiftCacheTextBox.Number;
            window.ReadDanmuCacheTextBox.Text = Convert.ToString(cache);
            window.ReadJoinCacheTextBox.Text = Convert.ToString(cache);
            window.ReadFollowCacheTextBox.Text = Convert.ToString(cache);
            window.ReadNoticeCacheTextBox.Text = Convert.ToString(cache);
            setting.SaveReadDanmuCache(cache);
            setting.SaveReadGiftCache(cache);
            setting.SaveReadJoinCache(cache);
            setting.SaveReadFollowCache(cache);
            setting.SaveReadNoticeCache(cache);
        }

        /// <summary>
        /// Cooldowns are shared the same way as cache sizes. For example, 5 typed here appears in
        /// the danmu, join, follow and notice cd boxes and is saved for all five kinds.
        /// </summary>
        internal static void ReadGiftCdTextBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            int cd = window.ReadGiftCdTextBox.Number;
            // At 60 or more, only this box's Text is rewritten to "60". The cd variable keeps the
            // value read above, and the lines below copy and save that value.
            if (cd >= 60)
            {
                window.ReadGiftCdTextBox.Text = "60";
            }
            window.ReadDanmuCdTextBox.Text = Convert.ToString(cd);
            window.ReadJoinCdTextBox.Text = Convert.ToString(cd);
            window.ReadFollowCdTextBox.Text = Convert.ToString(cd);
            window.ReadNoticeCdTextBox.Text = Convert.ToString(cd);
            setting.SaveReadDanmuCd(cd);
            setting.SaveReadGiftCd(cd);
            setting.SaveReadJoinCd(cd);
            setting.SaveReadFollowCd(cd);
            setting.SaveReadNoticeCd(cd);
        }

        /// <summary>
        /// Follows the same steps as the danmu format handler, but without a try/catch, so an
        /// exception here reaches the caller. The stored format is compared through
        /// giftItemSetting.
        /// </summary>
        internal static void ReadGiftFormatTextBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            string value = window.ReadGiftFormatTextBox.Text.Trim();
            if (setting == null || string.IsNullOrEmpty(value))
            {
                return;
            }
            // Line breaks become DanmuConfig.NEW_LINE before comparing, so a format typed on
            // several lines matches its stored single-line form.
            value = value.Replace(Environment.NewLine, DanmuConfig.NEW_LINE);
            if (!setting.readSetting.giftItemSetting.ReadFormat.Equals(value))
            {
                setting.SaveReadGiftFormat(value);
            }
        }

        /// <summary>
        /// Saves the gift VIP flag as checked. No visibility change depends on it.
        /// </summary>
        internal static void ReadGiftVipCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftVipCheckBox.IsChecked.Value;
            setting.SaveReadGiftVip(isChecked);
        }

        /// <summary>
        /// Saves the free-gift flag. It is stored apart from the paid-gift flag, so both, either or
        /// neither may be on.
        /// </summary>
        internal static void ReadGiftFreeCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftFreeCheckBox.IsChecked.Value;
            setting.SaveReadGiftFree(isChecked);
        }

        /// <summary>
        /// Saves the paid-gift flag independently of the free-gift flag above.
        /// </summary>
        internal static void ReadGiftPayCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftPayCheckBox.IsChecked.Value;
            setting.SaveReadGiftPay(isChecked);
        }

        /// <summary>
        /// Number is read into a double here, unlike the int cache and cd values, and saved without
        /// clamping or range checks.
        /// </summary>
        internal static void ReadGiftValueTextBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            double value = window.ReadGiftValueTextBox.Number;
            setting.SaveReadGiftValue(value);
        }

        /// <summary>
        /// Saves the gift merge flag. The merge seconds box keeps its own value whether this is on
        /// or off.
        /// </summary>
        internal static void ReadGiftMergeCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftMergeCheckBox.IsChecked.Value;
            setting.SaveReadGiftMerge(isChecked);
        }

        /// <summary>
        /// Saves the merge window in whole seconds as read. Unlike the cd boxes, no cap is applied
        /// to this value.
        /// </summary>
        internal static void ReadGiftMergeSecondsTextBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            int seconds = window.ReadGiftMergeSecondsTextBox.Number;
            setting.SaveReadGiftMergeSeconds(seconds);
        }

        /// <summary>
        /// Saves the gift role-filter flag and shows the gift role panel only while it is checked.
        /// </summary>
        internal static void ReadGiftRoleCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftRoleCheckBox.IsChecked.Value;
            setting.SaveReadGiftRole(isChecked);
            window.ReadGiftRoleWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves whether gifts from the anchor are read aloud.
        /// </summary>
        internal static void ReadGiftAnchorCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftAnchorCheckBox.IsChecked.Value;
            setting.SaveReadGiftAnchor(isChecked);
        }

        /// <summary>
        /// Saves the gift flag for room managers.
        /// </summary>
        internal static void ReadGiftRoomManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftRoomManagerCheckBox.IsChecked.Value;
            setting.SaveReadGiftRoomManager(isChecked);
        }

        /// <summary>
        /// Saves the gift flag for super managers.
        /// </summary>
        internal static void ReadGiftSuperManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftSuperManagerCheckBox.IsChecked.Value;
            setting.SaveReadGiftSuperManager(isChecked);
        }

        /// <summary>
        /// Saves the gift flag for ordinary audience members.
        /// </summary>
        internal static void ReadGiftAudienceCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftAudienceCheckBox.IsChecked.Value;
            setting.SaveReadGiftAudience(isChecked);
        }

        /// <summary>
        /// Saves the gift minimum-level flag and shows or collapses its level panel to match.
        /// </summary>
        internal static void ReadGiftMinLevelCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftMinLevelCheckBox.IsChecked.Value;
            setting.SaveReadGiftMinLevel(isChecked);
            window.ReadGiftMinLevelWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Also needs the client proxy. If the proxy is null or nothing is selected, the saved
        /// level stays as it was. GetLevelJson builds the JSON string that is saved from the
        /// selected value and the proxy.
        /// </summary>
        internal static void ReadGiftLevelComboBox_Changed(MainWindow window, Settings setting, ClientProxy clientProxy)
        {
            if (window == null || setting == null || clientProxy == null)
            {
                return;
            }
            object value = window.ReadGiftLevelComboBox.SelectedValue;
            if (value == null)
            {
                return;
            }
            string levelJSON = GetLevelJson(value, clientProxy);
            setting.SaveReadGiftLevel(levelJSON);
        }

        /// <summary>
        /// Saves the gift shield flag and toggles only the gift word box.
        /// </summary>
        internal static void ReadGiftShieldCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            bool isChecked = window.ReadGiftShieldCheckBox.IsChecked.Value;
            setting.SaveReadGiftShield(isChecked);
            window.ReadGiftShieldWordsTextBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Unlike the danmu, join and follow word handlers, this one saves even when the trimmed
        /// text is empty, passing an empty string to SaveReadGiftShieldWords.
        /// </summary>
        internal static void ReadGiftShieldWordsTextBox_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            setting.SaveReadGiftShieldWords(window.ReadGiftShieldWordsTextBox.Text.Trim());
        }

        /// <summary>
        /// Saves the join read flag, then passes Join and the new flag to CleanReadList when the
        /// window has a voice list handler.
        /// </summary>
        internal static void ReadJoinFlagCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinFlagCheckBox.IsChecked.Value;
            setting.SaveReadJoinFlag(isChecked);
            if (window.voiceDanmuListHandler == null)
            {
                return;
            }
            window.voiceDanmuListHandler.CleanReadList(ShowItem.Type.Join, isChecked);
        }

        /// <summary>
        /// Syncs the shared cache size from the join box. For example, 10 is written to the gift,
        /// danmu, follow and notice boxes, and all five kinds are saved as 10.
        /// </summary>
        internal static void ReadJoinCacheText_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            int cache = window.ReadJoinCacheTextBox.Number;
            window.ReadGiftCacheTextBox.Text = Convert.ToString(cache);
            window.ReadDanmuCacheTextBox.Text = Convert.ToString(cache);
            window.ReadFollowCacheTextBox.Text = Convert.ToString(cache);
            window.ReadNoticeCacheTextBox.Text = Convert.ToString(cache);
            setting.SaveReadDanmuCache(cache);
            setting.SaveReadGiftCache(cache);
            setting.SaveReadJoinCache(cache);
            setting.SaveReadFollowCache(cache);
            setting.SaveReadNoticeCache(cache);
        }

        /// <summary>
        /// Syncs the shared cooldown from the join box into the other four cd boxes and all five
        /// saved cd values.
        /// </summary>
        internal static void ReadJoinCdText_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            int cd = window.ReadJoinCdTextBox.Number;
            // Only this box's Text is capped at "60"; the lines below use the cd value read before
            // the cap.
            if (cd >= 60)
            {
                window.ReadJoinCdTextBox.Text = "60";
            }
            window.ReadGiftCdTextBox.Text = Convert.ToString(cd);
            window.ReadDanmuCdTextBox.Text = Convert.ToString(cd);
            window.ReadFollowCdTextBox.Text = Convert.ToString(cd);
            window.ReadNoticeCdTextBox.Text = Convert.ToString(cd);
            setting.SaveReadDanmuCd(cd);
            setting.SaveReadGiftCd(cd);
            setting.SaveReadJoinCd(cd);
            setting.SaveReadFollowCd(cd);
            setting.SaveReadNoticeCd(cd);
        }

        /// <summary>
        /// Saves the join format with the same empty check, line-break replacement and
        /// compare-before-save steps as the other format handlers.
        /// </summary>
        internal static void ReadJoinFormatText_Changed(MainWindow window, Settings setting)
        {
            if (setting == null || window == null)
            {
                return;
            }
            string value = window.ReadJoinFormatTextBox.Text.Trim();
            if (setting == null || string.IsNullOrEmpty(value))
            {
                return;
            }
            value = value.Replace(Environment.NewLine, DanmuConfig.NEW_LINE);
            if (!setting.readSetting.joinItemSetting.ReadFormat.Equals(value))
            {
                setting.SaveReadJoinFormat(value);
            }
        }

        /// <summary>
        /// Saves the join VIP flag.
        /// </summary>
        internal static void ReadJoinVipCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinVipCheckBox.IsChecked.Value;
            setting.SaveReadJoinVip(isChecked);
        }

        /// <summary>
        /// Saves the join role-filter flag and shows the join role panel only while it is checked.
        /// </summary>
        internal static void ReadJoinRoleCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinRoleCheckBox.IsChecked.Value;
            setting.SaveReadJoinRole(isChecked);
            window.ReadJoinRoleWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves whether joins by the anchor are read aloud.
        /// </summary>
        internal static void ReadJoinAnchorCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinAnchorCheckBox.IsChecked.Value;
            setting.SaveReadJoinAnchor(isChecked);
        }

        /// <summary>
        /// Saves the join flag for room managers.
        /// </summary>
        internal static void ReadJoinRoomManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinRoomManagerCheckBox.IsChecked.Value;
            setting.SaveReadJoinRoomManager(isChecked);
        }

        /// <summary>
        /// Saves the join flag for super managers.
        /// </summary>
        internal static void ReadJoinSuperManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinSuperManagerCheckBox.IsChecked.Value;
            setting.SaveReadJoinSuperManager(isChecked);
        }

        /// <summary>
        /// Saves the join flag for ordinary audience members.
        /// </summary>
        internal static void ReadJoinAudienceCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinAudienceCheckBox.IsChecked.Value;
            setting.SaveReadJoinAudience(isChecked);
        }

        /// <summary>
        /// Saves the join minimum-level flag and shows or collapses the join level panel.
        /// </summary>
        internal static void ReadJoinMinLevelCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinMinLevelCheckBox.IsChecked.Value;
            setting.SaveReadJoinMinLevel(isChecked);
            window.ReadJoinMinLevelWrapPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves the join level as the string GetLevelJson builds. It returns early with no proxy
        /// or no selection.
        /// </summary>
        internal static void ReadJoinLevelComboBox_Changed(MainWindow window, Settings setting, ClientProxy clientProxy)
        {
            if (window == null || setting == null || clientProxy == null)
            {
                return;
            }
            object value = window.ReadJoinLevelComboBox.SelectedValue;
            if (value == null)
            {
                return;
            }
            string levelJSON = GetLevelJson(value, clientProxy);
            setting.SaveReadJoinLevel(levelJSON);
        }

        /// <summary>
        /// Saves the join shield flag and toggles only the join word box.
        /// </summary>
        internal static void ReadJoinShieldCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadJoinShieldCheckBox.IsChecked.Value;
            setting.SaveReadJoinShield(isChecked);
            window.ReadJoinShieldWordsTextBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Trims the text twice, once to test for empty and once to save. Both give the same
        /// string, and an empty box leaves the saved words unchanged.
        /// </summary>
        internal static void ReadJoinShieldWordsTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(window.ReadJoinShieldWordsTextBox.Text.Trim()))
            {
                setting.SaveReadJoinShieldWords(window.ReadJoinShieldWordsTextBox.Text.Trim());
            }
        }

        /// <summary>
        /// Saves the follow read flag, then passes Follow and the new flag to CleanReadList if a
        /// voice list handler exists.
        /// </summary>
        internal static void ReadFollowFlagCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowFlagCheckBox.IsChecked.Value;
            setting.SaveReadFollowFlag(isChecked);
            if (window.voiceDanmuListHandler == null)
            {
                return;
            }
            window.voiceDanmuListHandler.CleanReadList(ShowItem.Type.Follow, isChecked);
        }

        /// <summary>
        /// Syncs the shared cache size from the follow box into the other four cache boxes and all
        /// five saved cache values.
        /// </summary>
        internal static void ReadFollowCacheTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            int cache = window.ReadFollowCacheTextBox.Number;
            window.ReadGiftCacheTextBox.Text = Convert.ToString(cache);
            window.ReadJoinCacheTextBox.Text = Convert.ToString(cache);
            window.ReadDanmuCacheTextBox.Text = Convert.ToString(cache);
            window.ReadNoticeCacheTextBox.Text = Convert.ToString(cache);
            setting.SaveReadDanmuCache(cache);
            setting.SaveReadGiftCache(cache);
            setting.SaveReadJoinCache(cache);
            setting.SaveReadFollowCache(cache);
            setting.SaveReadNoticeCache(cache);
        }

        /// <summary>
        /// Syncs the shared cooldown from the follow box, with the same 60 cap on this box's own
        /// text as the other cd handlers.
        /// </summary>
        internal static void ReadFollowCdTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            int cd = window.ReadFollowCdTextBox.Number;
            if (cd >= 60)
            {
                window.ReadFollowCdTextBox.Text = "60";
            }
            window.ReadGiftCdTextBox.Text = Convert.ToString(cd);
            window.ReadJoinCdTextBox.Text = Convert.ToString(cd);
            window.ReadDanmuCdTextBox.Text = Convert.ToString(cd);
            window.ReadNoticeCdTextBox.Text = Convert.ToString(cd);
            setting.SaveReadDanmuCd(cd);
            setting.SaveReadGiftCd(cd);
            setting.SaveReadJoinCd(cd);
            setting.SaveReadFollowCd(cd);
            setting.SaveReadNoticeCd(cd);
        }

        /// <summary>
        /// Saves the follow format, skipping empty text and saves where the stored format already
        /// matches.
        /// </summary>
        internal static void ReadFollowFormatTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            string value = window.ReadFollowFormatTextBox.Text.Trim();
            if (setting == null || string.IsNullOrEmpty(value))
            {
                return;
            }
            value = value.Replace(Environment.NewLine, DanmuConfig.NEW_LINE);
            if (!setting.readSetting.followItemSetting.ReadFormat.Equals(value))
            {
                setting.SaveReadFollowFormat(value);
            }
        }

        /// <summary>
        /// Saves the follow VIP flag.
        /// </summary>
        internal static void ReadFollowVipCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowVipCheckBox.IsChecked.Value;
            setting.SaveReadFollowVip(isChecked);
        }

        /// <summary>
        /// Saves the follow thanks flag. No other control depends on it here.
        /// </summary>
        internal static void ReadFollowThanksCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowThanksCheckBox.IsChecked.Value;
            setting.SaveReadFollowThanks(isChecked);
        }

        /// <summary>
        /// Instead of collapsing a wrap panel, this toggles the four follow role checkboxes one by
        /// one. Their checked states and saved flags are left unchanged when they are hidden.
        /// </summary>
        internal static void ReadFollowRoleCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowRoleCheckBox.IsChecked.Value;
            setting.SaveReadFollowRole(isChecked);
            window.ReadFollowAnchorCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            window.ReadFollowAudienceCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            window.ReadFollowSuperManagerCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            window.ReadFollowRoomManagerCheckBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves whether follows by the anchor are read aloud.
        /// </summary>
        internal static void ReadFollowAnchorCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowAnchorCheckBox.IsChecked.Value;
            setting.SaveReadFollowAnchor(isChecked);
        }

        /// <summary>
        /// Saves the follow flag for room managers.
        /// </summary>
        internal static void ReadFollowRoomManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowRoomManagerCheckBox.IsChecked.Value;
            setting.SaveReadFollowRoomManager(isChecked);
        }

        /// <summary>
        /// Saves the follow flag for super managers.
        /// </summary>
        internal static void ReadFollowSuperManagerCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowSuperManagerCheckBox.IsChecked.Value;
            setting.SaveReadFollowSuperManager(isChecked);
        }

        /// <summary>
        /// Saves the follow flag for ordinary audience members.
        /// </summary>
        internal static void ReadFollowAudienceCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowAudienceCheckBox.IsChecked.Value;
            setting.SaveReadFollowAudience(isChecked);
        }

        /// <summary>
        /// Hides the follow level combo box itself rather than a wrap panel.
        /// </summary>
        internal static void ReadFollowMinLevelCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowMinLevelCheckBox.IsChecked.Value;
            setting.SaveReadFollowMinLevel(isChecked);
            window.ReadFollowLevelComboBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves the follow level as the string GetLevelJson builds from the selected value. A
        /// missing proxy or selection saves nothing.
        /// </summary>
        internal static void ReadFollowLevelComboBox_Changed(MainWindow window, Settings setting, ClientProxy clientProxy)
        {
            if (window == null || setting == null || clientProxy == null)
            {
                return;
            }
            object value = window.ReadFollowLevelComboBox.SelectedValue;
            if (value == null)
            {
                return;
            }
            string levelJSON = GetLevelJson(value, clientProxy);
            setting.SaveReadFollowLevel(levelJSON);
        }

        /// <summary>
        /// Saves the follow shield flag and toggles only the follow word box.
        /// </summary>
        internal static void ReadFollowShieldCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadFollowShieldCheckBox.IsChecked.Value;
            setting.SaveReadFollowShield(isChecked);
            window.ReadFollowShieldWordsTextBox.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Saves the trimmed follow shield words. An empty box leaves the saved list as it was.
        /// </summary>
        internal static void ReadFollowShieldWordsTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(window.ReadFollowShieldWordsTextBox.Text.Trim()))
            {
                setting.SaveReadFollowShieldWords(window.ReadFollowShieldWordsTextBox.Text.Trim());
            }
        }

        /// <summary>
        /// The notice flag is saved without a CleanReadList call, unlike the gift, join and follow
        /// flags, so the read list is not cleaned for notices here.
        /// </summary>
        internal static void ReadNoticeFlagCheckBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            bool isChecked = window.ReadNoticeFlagCheckBox.IsChecked.Value;
            setting.SaveReadNoticeFlag(isChecked);
        }

        /// <summary>
        /// Syncs the shared cache size from the notice box into the other four cache boxes and all
        /// five saved cache values.
        /// </summary>
        internal static void ReadNoticeCacheTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            int cache = window.ReadNoticeCacheTextBox.Number;
            window.ReadGiftCacheTextBox.Text = Convert.ToString(cache);
            window.ReadJoinCacheTextBox.Text = Convert.ToString(cache);
            window.ReadFollowCacheTextBox.Text = Convert.ToString(cache);
            window.ReadDanmuCacheTextBox.Text = Convert.ToString(cache);
            setting.SaveReadDanmuCache(cache);
            setting.SaveReadGiftCache(cache);
            setting.SaveReadJoinCache(cache);
            setting.SaveReadFollowCache(cache);
            setting.SaveReadNoticeCache(cache);
        }

        /// <summary>
        /// Syncs the shared cooldown from the notice box. The value typed here is saved for all
        /// five kinds.
        /// </summary>
        internal static void ReadNoticeCdTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            int cd = window.ReadNoticeCdTextBox.Number;
            if (cd >= 60)
            {
                window.ReadNoticeCdTextBox.Text = "60";
            }
            window.ReadGiftCdTextBox.Text = Convert.ToString(cd);
            window.ReadJoinCdTextBox.Text = Convert.ToString(cd);
            window.ReadFollowCdTextBox.Text = Convert.ToString(cd);
            window.ReadDanmuCdTextBox.Text = Convert.ToString(cd);
            setting.SaveReadDanmuCd(cd);
            setting.SaveReadGiftCd(cd);
            setting.SaveReadJoinCd(cd);
            setting.SaveReadFollowCd(cd);
            setting.SaveReadNoticeCd(cd);
        }

        /// <summary>
        /// Saves the notice lower limit as read. Min and max are saved by separate handlers, and
        /// neither compares itself with the other.
        /// </summary>
        internal static void ReadNoticeLimitMinTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            if (setting == null)
            {
                return;
            }
            int value = window.ReadNoticeLimitMinTextBox.Number;
            setting.SaveReadNoticeLimitMin(value);
        }

        /// <summary>
        /// Saves the notice upper limit as read, with no check against the saved lower limit.
        /// </summary>
        internal static void ReadNoticeLimitMaxTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            if (setting == null)
            {
                return;
            }
            int value = window.ReadNoticeLimitMaxTextBox.Number;
            setting.SaveReadNoticeLimitMax(value);
        }

        /// <summary>
        /// Saves the notice format after the usual trim, NEW_LINE replacement and comparison with
        /// noticeItemSetting.
        /// </summary>
        internal static void ReadNoticeFormatTextBox_Changed(MainWindow window, Settings setting)
        {
            if (window == null || setting == null)
            {
                return;
            }
            string value = window.ReadNoticeFormatTextBox.Text.Trim();
            if (setting == null || string.IsNullOrEmpty(value))
            {
                return;
            }
            value = value.Replace(Environment.NewLine, DanmuConfig.NEW_LINE);
            if (!setting.readSetting.noticeItemSetting.ReadFormat.Equals(value))
            {
                setting.SaveReadNoticeFormat(value);
            }
        }

        /// <summary>
        /// 根据前台选择的播放服务器 刷新发音人
        /// </summary>
        /// <param name="ttsServer">播放服务器</param>
        /// <param name="speaker">历史发音人</param>
        /// <param name="comboBox">发音人框</param>
        internal static void RefreshSpeakerComboBox(string ttsServer, string speaker, System.Windows.Controls.ComboBox comboBox, int packageType = 0)
        {
            // Without a server name or a combo box, the list and selection stay as they are.
            if (string.IsNullOrEmpty(ttsServer) || comboBox == null)
            {
                return;
            }
            // Server names are matched against TTSServer enum names by exact, case-sensitive
            // comparison. A name that matches no branch leaves ItemsSource unchanged, and only the
            // selection steps below run.
            if (ttsServer.Equals(TTSServer.iFlytek.ToString()))
            {
                // The iFlytek list is built with the saved speaker passed in. Every source here is
                // shown by Value and selected by Key, so SelectedValue holds the speaker key.
                comboBox.ItemsSource = CalabashTools.VoiceBLL.GetSpeakerDic(speaker);
                comboBox.DisplayMemberPath = "Value";
                comboBox.SelectedValuePath = "Key";
            }
            else if (ttsServer.Equals(TTSServer.USC.ToString()))
            {
                comboBox.ItemsSource = CalabashTools.VoiceBLL.GetSpeakUSC();
                comboBox.DisplayMemberPath = "Value";
                comboBox.SelectedValuePath = "Key";
            }
            else if (ttsServer.Equals(TTSServer.Baidu.ToString()))
            {
                // packageType chooses one of three Baidu speaker lists. Any other value leaves dic
                // null, which clears the combo box's items.
                Dictionary<string, string> dic = null;
                if (packageType == 0)
                {
                    dic = CalabashTools.VoiceBLL.GetBaiduSpeakerP0();
                }
                else if (packageType == 1)
                {
                    dic = CalabashTools.VoiceBLL.GetBaiduSpeakerP1();
                }
                else if (packageType == 2)
                {
                    dic = CalabashTools.VoiceBLL.GetBaiduSpeakerP2();
                }
                comboBox.ItemsSource = dic;
                comboBox.DisplayMemberPath = "Value";
                comboBox.SelectedValuePath = "Key";
            }
            // Selection is made by key. If the saved speaker is not in the new list, SelectedIndex
            // is -1 and the first entry is chosen instead. For example, a key missing from a
            // three-entry list gives index 0, while an empty list stays at -1.
            comboBox.SelectedValue = speaker;
            if (comboBox.SelectedIndex < 0)
            {
                comboBox.SelectedIndex = comboBox.Items.Count >= 1 ? 0 : -1;
            }
        }


        /// <summary>
        /// Lists WaveOut devices as text entries such as "Device 0 (product name)". Entries are
        /// added in device-index order, so a list position equals the WaveOut device number.
        /// </summary>
        internal static void AudioWaveOut(int devicecontent, System.Windows.Controls.ComboBox combobox)
        {
            // WPF does not allow Items to be edited while ItemsSource is set, so the source is
            // cleared before Items.Clear and Add.
            combobox.ItemsSource = null;
            if (combobox.Items != null)
            {
                combobox.Items.Clear();
            }
            for (int i = 0; i < WaveOut.DeviceCount; i++)
            {
                WaveOutCapabilities capabilities = WaveOut.GetCapabilities(i);
                combobox.Items.Add(string.Format("Device {0} ({1})", i, capabilities.ProductName));
            }

            // devicecontent is the saved list position. If it selects nothing, SelectedValue stays
            // null and the first device is chosen; an empty list keeps no selection.
            combobox.SelectedIndex = devicecontent;
            if (combobox.SelectedValue == null && combobox.Items.Count > 0)
            {
                combobox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Lists DirectSound outputs as ComboBoxItem entries that show the description and keep the
        /// device Guid in Tag, so a caller can read the Guid from the selected item instead of
        /// relying on its position.
        /// </summary>
        internal static void AudioDirectSound(int devicecontent, System.Windows.Controls.ComboBox combobox)
        {
            combobox.ItemsSource = null;
            if (combobox.Items != null)
            {
                combobox.Items.Clear();
            }
            foreach (DirectSoundDeviceInfo info in DirectSoundOut.Devices)
            {
                System.Windows.Controls.ComboBoxItem item = new System.Windows.Controls.ComboBoxItem();
                item.Content = info.Description;
                item.Tag = info.Guid;
                combobox.Items.Add(item);
            }

            // Restores the saved position, falling back to the first device when that position
            // selects nothing.
            combobox.SelectedIndex = devicecontent;
            if (combobox.SelectedValue == null && combobox.Items.Count > 0)
            {
                combobox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Adds the ASIO driver names as plain strings, in the order GetDriverNames returns them.
        /// </summary>
        internal static void AudioAsioOut(int devicecontent, System.Windows.Controls.ComboBox combobox)
        {
            combobox.ItemsSource = null;
            if (combobox.Items != null)
            {
                combobox.Items.Clear();
            }
            string[] driverNames = AsioOut.GetDriverNames();
            foreach (string str in driverNames)
            {
                combobox.Items.Add(str);
            }

            // If the saved position matches no driver, the first driver is selected; with no
            // drivers, nothing is selected.
            combobox.SelectedIndex = devicecontent;
            if (combobox.SelectedValue == null && combobox.Items.Count > 0)
            {
                combobox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Adds the MMDevice objects themselves, so the selected item is a device object rather
        /// than text. Only active render endpoints, meaning enabled playback devices, are listed.
        /// </summary>
        internal static void AudioWasapiOut(int devicecontent, System.Windows.Controls.ComboBox combobox)
        {
            combobox.ItemsSource = null;
            if (combobox.Items != null)
            {
                combobox.Items.Clear();
            }
            NAudio.CoreAudioApi.MMDeviceEnumerator enumerator = new NAudio.CoreAudioApi.MMDeviceEnumerator();
            NAudio.CoreAudioApi.MMDeviceCollection deviceCollection = enumerator.EnumerateAudioEndPoints(NAudio.CoreAudioApi.DataFlow.Render, NAudio.CoreAudioApi.DeviceState.Active);
            foreach (NAudio.CoreAudioApi.MMDevice device in deviceCollection)
            {
                combobox.Items.Add(device);
            }

            // Restores the saved position, or picks the first active endpoint when that position
            // selects nothing.
            combobox.SelectedIndex = devicecontent;
            if (combobox.SelectedValue == null && combobox.Items.Count > 0)
            {
                combobox.SelectedIndex = 0;
            }

        }

    }
}
