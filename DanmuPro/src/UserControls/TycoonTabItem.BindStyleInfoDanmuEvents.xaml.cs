/*
 * Loads the stored list-window style into its controls, builds the banner widgets, and handles the
 * clicks and text edits that change the info and danmu settings. The settings handlers read the
 * shared currentSetting object, return at once when it is null, and pick a branch by comparing
 * sender to named controls. Each branch writes one value into currentSetting.StyleSetting or
 * FunctSetting and then calls SaveSetting, so every change is stored as soon as it is made. Font
 * and color buttons pass the current value to GetWpfFont or GetWpfColor, store the returned value,
 * and for colors repaint a preview rectangle through FillRectangle. The style and banner builders
 * have no sender and fill controls directly.
 */
using Calabash.Platform.Model;
using DanmuPro.BLL;
using Microsoft.Win32;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CalabashTools;
using Calabash.Dialog;

namespace DanmuPro.UserControls
{
    public partial class TycoonTabItem : UserControl
    {
        /// <summary>
        /// Copies currentSetting.StyleSetting into the list-window controls. It only reads the
        /// setting and never calls SaveSetting. The lock state of the stay-time box and the test
        /// button depends on the linger flag, so both must be set together with the radio buttons.
        /// </summary>
        private void BindSurface()
        {
            // Before a setting is loaded there is nothing to show, so the controls keep whatever
            // they already hold.
            if (currentSetting == null)
            {
                return; 
            }

            DanmuListWindowTopmostCheckBox.IsChecked = currentSetting.StyleSetting.IsTop;
            DanmuListMouseThroughCheckBox.IsChecked = currentSetting.StyleSetting.IsMousePenet;
            DanmuListBackgroundCheckBox.IsChecked = currentSetting.StyleSetting.IsBg;
            DanmuListBorderCheckBox.IsChecked = currentSetting.StyleSetting.IsFrame;
            DanmuListBorderCornerCheckBox.IsChecked = currentSetting.StyleSetting.IsRound;

            // The group name gets an 8-character random suffix. Without it, radio buttons with the
            // same group name in another instance of this control in the same window would form
            // one group, and checking a mode in one tab would uncheck it in another.
            var uuid = System.Guid.NewGuid().ToString().Substring(0, 8);
            DanmuListStayModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", uuid);
            DanmuListDisappearModeRadioButton.GroupName = string.Format("SurfaceStayModeRadioButton_{0}", uuid);
            // The two radio buttons are set from two separate flags. If both flags are true, the
            // second assignment checks its button, and WPF clears the first because they share a
            // group. If both are false, neither button is checked.
            DanmuListStayModeRadioButton.IsChecked = currentSetting.StyleSetting.IsLingering;
            DanmuListDisappearModeRadioButton.IsChecked = currentSetting.StyleSetting.IsDisapplear;

            // In linger mode a stay time has no effect. The box is made read-only and greyed, and
            // the disappear test button is disabled and given the non-clickable style. Otherwise
            // both are editable again with a white background and the normal style.
            if (currentSetting.StyleSetting.IsLingering)
            {
                DanmuListStayTimeTextBox.IsReadOnly = true;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(CalabashTools.ColorUtils.Convert("#FFE0D9D9"));

                DanmuListDisappearModeTestButton.IsEnabled = false;
                // FindResource throws if the key is not found, and the as-cast leaves Style null
                // if the resource is not a Style.
                DanmuListDisappearModeTestButton.Style = FindResource("ButtonStyle_white_noclick") as Style;
            }
            else
            {
                DanmuListStayTimeTextBox.IsReadOnly = false;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);

                DanmuListDisappearModeTestButton.IsEnabled = true;
                DanmuListDisappearModeTestButton.Style = FindResource("ButtonStyle_white") as Style;
            }
            // The stay time is written even in linger mode, so switching modes later shows the
            // stored value instead of an empty box.
            DanmuListStayTimeTextBox.Text = Convert.ToString(currentSetting.StyleSetting.DisapplearSeconds);

            DanmuListPositionLeftTextBox.Text = Convert.ToString(currentSetting.StyleSetting.Left);
            DanmuListPositionTopTextBox.Text = Convert.ToString(currentSetting.StyleSetting.Top);

            // Each slider and the text block beside it are filled from the same setting value. A
            // slider coerces Value into its Minimum–Maximum range, but the text block shows the
            // raw number. So for a stored value outside the slider's range, the two can differ.
            DanmuListLinesSlider.Value = currentSetting.StyleSetting.Lines;
            DanmuListLinesTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Lines);

            DanmuListWidthSlider.Value = currentSetting.StyleSetting.Width;
            DanmuListWidthTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Width);

            DanmuListOpacitySlider.Value = currentSetting.StyleSetting.Opaqueness;
            DanmuListOpacityTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Opaqueness);

            DanmuListBorderThicknessSlider.Value = currentSetting.StyleSetting.Thickness;
            DanmuListBorderThicknessTextBlock.Text = Convert.ToString(currentSetting.StyleSetting.Thickness);

            // BgColor and FrameColor are stored values that ColorUtils.Convert turns into the
            // Color the preview brushes need.
            DanmuListBackgroundColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.StyleSetting.BgColor));
            DanmuListBorderColorRectangle.Fill = new SolidColorBrush(CalabashTools.ColorUtils.Convert(currentSetting.StyleSetting.FrameColor));
        }

        /// <summary>
        /// Creates five 300×225 banner controls from tycoonBannerData entries 1002 to 1006 and adds
        /// one to each of the style, danmu, gift, follow and notice panels. The panels are not
        /// cleared first, so calling this a second time adds a second set of banners.
        /// </summary>
        private void BindBanner()
        {
            var source1002 = tycoonProxy.tycoonBannerData[1002];
            Calabash.Widget.BannerImageControl control1002 = new Calabash.Widget.BannerImageControl();
            control1002.Width = 300;
            control1002.Height = 225;
            // The model is handed over before StartRun, so each control starts with its data
            // already set, and it is started before being added to the panel.
            control1002.SetAdvpicModel(source1002);
            control1002.StartRun();
            TycoonBannerStylePanel.Children.Add(control1002);

            var source1003 = tycoonProxy.tycoonBannerData[1003];
            Calabash.Widget.BannerImageControl control1003 = new Calabash.Widget.BannerImageControl();
            control1003.Width = 300;
            control1003.Height = 225;
            control1003.SetAdvpicModel(source1003);
            control1003.StartRun();
            TycoonBannerDanmuPanel.Children.Add(control1003);

            var source1004 = tycoonProxy.tycoonBannerData[1004];
            Calabash.Widget.BannerImageControl control1004 = new Calabash.Widget.BannerImageControl();
            control1004.Width = 300;
            control1004.Height = 225;
            control1004.SetAdvpicModel(source1004);
            control1004.StartRun();
            TycoonBannerGiftPanel.Children.Add(control1004);

            var source1005 = tycoonProxy.tycoonBannerData[1005];
            Calabash.Widget.BannerImageControl control1005 = new Calabash.Widget.BannerImageControl();
            control1005.Width = 300;
            control1005.Height = 225;
            control1005.SetAdvpicModel(source1005);
            control1005.StartRun();
            TycoonBannerFollowPanel.Children.Add(control1005);

            var source1006 = tycoonProxy.tycoonBannerData[1006];
            Calabash.Widget.BannerImageControl control1006 = new Calabash.Widget.BannerImageControl();
            control1006.Width = 300;
            control1006.Height = 225;
            control1006.SetAdvpicModel(source1006);
            control1006.StartRun();
            TycoonBannerNoticePanel.Children.Add(control1006);
        }

        /// <summary>
        /// Hides the function panel and shows the style panel, switching the tab to its style view.
        /// It does not touch currentSetting, so it has no null check.
        /// </summary>
        private void SwitchToStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            TycoonFunctionStackPanel.Visibility = Visibility.Collapsed;
            TycoonStyleStackPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Handles every checkbox in the room, OBS, PC and Calabash info groups and stores its
        /// state in InfoSetting. IsChecked is read through .Value, which throws if the box is ever
        /// in the indeterminate (null) state, so these boxes must be two-state. A sender that
        /// matches no branch changes nothing and saves nothing.
        /// </summary>
        private void InfoCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // The four group-level boxes (room, OBS, PC, Calabash) also call ChangeStackPanelStyle
            // on their sub-list with the new flag before saving. The item boxes below them only
            // store their own flag.
            if (sender == RoomInfoCheckBox)
            {
                bool isRoom = RoomInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsRoom = isRoom;

                DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(roomInfoList, isRoom);
                SaveSetting();
            }
            else if (sender == RoomInfoGiftCountShowDetailsCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsNumberDetail = RoomInfoGiftCountShowDetailsCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == RoomInfoAudienceCountCheckBox)
            {
                bool isNumberAudi = RoomInfoAudienceCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberAudi = isNumberAudi;
                SaveSetting();
                // Tag must hold a boxed PropertyType. Any other type makes the cast throw
                // InvalidCastException, and a null Tag throws on unboxing. Only when it is Read
                // does this box also control whether the gift-detail box is visible.
                if ((PropertyType)RoomInfoAudienceCountCheckBox.Tag == PropertyType.Read)
                {
                    // Six different item boxes set this same detail box's visibility. Among those
                    // whose Tag is Read, the one clicked last decides whether it is shown.
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isNumberAudi ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoFollowCountCheckBox)
            {
                bool isNumberFollow = RoomInfoFollowCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberFollow = isNumberFollow;
                SaveSetting();
                if ((PropertyType)RoomInfoFollowCountCheckBox.Tag == PropertyType.Read)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isNumberFollow ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoGiftCountCheckBox)
            {
                bool isNumberGift = RoomInfoGiftCountCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsNumberGift = isNumberGift;
                SaveSetting();
                if ((PropertyType)RoomInfoGiftCountCheckBox.Tag == PropertyType.Read)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isNumberGift ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoGuardCheckBox)
            {
                bool isGuard = RoomInfoGuardCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsGuard = isGuard;
                SaveSetting();
                if ((PropertyType)RoomInfoGuardCheckBox.Tag == PropertyType.Read)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isGuard ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoNobleCheckBox)
            {
                bool isLord = RoomInfoNobleCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsLord = isLord;
                SaveSetting();
                if ((PropertyType)RoomInfoNobleCheckBox.Tag == PropertyType.Read)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isLord ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoFansCheckBox)
            {
                bool isFans = RoomInfoFansCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsFans = isFans;
                SaveSetting();
                if ((PropertyType)RoomInfoFansCheckBox.Tag == PropertyType.Read)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isFans ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == RoomInfoOtherCheckBox)
            {
                bool isOthers = RoomInfoOtherCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsOthers = isOthers;
                SaveSetting();
                if ((PropertyType)RoomInfoOtherCheckBox.Tag == PropertyType.Read)
                {
                    RoomInfoGiftCountShowDetailsCheckBox.Visibility = isOthers ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else if (sender == OBSInfoCheckBox)
            {
                // isObs and the stored flag come from two reads of the same IsChecked, so they
                // hold the same value.
                bool isObs = OBSInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsObs = OBSInfoCheckBox.IsChecked.Value;
                DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(obsInfoList, isObs);
                SaveSetting();
            }
            else if (sender == OBSInfoFrameCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsFrameLoss = OBSInfoFrameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == OBSInfoFPSCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsFPS = OBSInfoFPSCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == OBSInfoKBPSCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsBitrate = OBSInfoKBPSCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == PCInfoCheckBox)
            {
                bool isPC = PCInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsPC = isPC;
                DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(pcInfoList, isPC);
                SaveSetting();
            }
            else if (sender == PCInfoCpuPersentCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsCpuRate = PCInfoCpuPersentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == PCInfoMemoryPersentCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsMemoryRate = PCInfoMemoryPersentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoCheckBox)
            {
                // The Calabash group box is stored as IsValvozo and drives valvozoInfoList. Its
                // item boxes map to the IsValvozo* flags.
                bool isValvozo = CalabashInfoCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.InfoSetting.IsValvozo = CalabashInfoCheckBox.IsChecked.Value;
                DanmuPro.BLL.UserControlBLL.ChangeStackPanelStyle(valvozoInfoList, isValvozo);
                SaveSetting();
            }
            else if (sender == CalabashInfoStartingDurationCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = CalabashInfoStartingDurationCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoCurrentTimeCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoStampNow = CalabashInfoCurrentTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoDanmuCountCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = CalabashInfoDanmuCountCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoGiftCountCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = CalabashInfoGiftCountCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoNewFollowCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNewFollow = CalabashInfoNewFollowCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoSpeakerCountCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = CalabashInfoSpeakerCountCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == CalabashInfoHostRankCheckBox)
            {
                currentSetting.FunctSetting.InfoSetting.IsValvozoTop = CalabashInfoHostRankCheckBox.IsChecked.Value;
                SaveSetting();
            }
        }

        /// <summary>
        /// Replaces the font of one info group (room, OBS, PC or Calabash). GetWpfFont gets the
        /// current font and its result is stored both in the shared font field and in the setting.
        /// If GetWpfFont throws, nothing is assigned or saved, and the exception is only written to
        /// the console.
        /// </summary>
        private void InfoFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {

                if (sender == RoomInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.RoomFont);
                    currentSetting.FunctSetting.InfoSetting.RoomFont = font;
                    SaveSetting();
                }
                else if (sender == OBSInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.ObsFont);
                    currentSetting.FunctSetting.InfoSetting.ObsFont = font;
                    SaveSetting();
                }
                else if (sender == PCInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.PCFont);
                    currentSetting.FunctSetting.InfoSetting.PCFont = font;
                    SaveSetting();
                }
                else if (sender == CalabashInfoFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.InfoSetting.ValvozoFont);
                    currentSetting.FunctSetting.InfoSetting.ValvozoFont = font;
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Replaces one info color and updates its preview rectangle. These are separate if
        /// statements, not else-if, but a sender equals at most one button, so at most one block
        /// runs.
        /// </summary>
        private void InfoFontColorSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {

                if (sender == RoomInfoFontColorSetButton)
                {
                    // GetWpfColor receives the stored value and its result replaces it.
                    // ColorUtils.Convert then turns that stored value into a Color for
                    // FillRectangle.
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.InfoSetting.RoomColor);
                    currentSetting.FunctSetting.InfoSetting.RoomColor = wpfColor;
                    // SaveSetting runs before the preview is repainted. If the conversion or
                    // FillRectangle throws, the new color is already saved but the rectangle still
                    // shows the old one.
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(InfoFontColorStyleRectangle, color);
                }
                if (sender == OBSInfoFontColorSetButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ObsColor);
                    currentSetting.FunctSetting.InfoSetting.ObsColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(OBSFontColorRectangle, color);
                }
                // OBS and PC each have a separate warning color with its own button and rectangle,
                // apart from their font color.
                if (sender == OBSInfoWarningColorSetButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ObsWarningColor);
                    currentSetting.FunctSetting.InfoSetting.ObsWarningColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(OBSWarnColorRectangle, color);
                }
                if (sender == PCInfoFontColorSetButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.InfoSetting.PCColor);
                    currentSetting.FunctSetting.InfoSetting.PCColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(PCFontColorRectangle, color);
                }
                if (sender == PCInfoWarningColorSetButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.InfoSetting.PCWarningColor);
                    currentSetting.FunctSetting.InfoSetting.PCWarningColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(PCWarnColorRectangle, color);
                }
                if (sender == CalabashInfoFontColorSetButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.InfoSetting.ValvozoColor);
                    currentSetting.FunctSetting.InfoSetting.ValvozoColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(CalabashFontColorRectangle, color);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Stores the danmu display and rule checkboxes in DanmuSetting. As with the info boxes,
        /// IsChecked.Value requires two-state boxes.
        /// </summary>
        private void DanmuCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            // The Tycoon* boxes turn each part of an audience danmu line on or off, such as icon,
            // role, name, content, level, titles, VIP and time.
            if (sender == TycoonHeadCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiIcon = TycoonHeadCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonRoleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRole = TycoonRoleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonNameCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiName = TycoonNameCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonDanmuContentCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiContent = TycoonDanmuContentCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonLevelCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiLevel = TycoonLevelCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonRoomTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankRoom = TycoonRoomTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonNobleTitleCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiRankLord = TycoonNobleTitleCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonPlatformVipCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiVIP = TycoonPlatformVipCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == TycoonDanmuTimeCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsAudiTime = TycoonDanmuTimeCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleOnlyShowDanmuLengthCheckBox)
            {
                // The length and start rules only store their flags here. The limit values
                // themselves come from the text boxes handled in DanmuTextBox_TextChanged.
                currentSetting.FunctSetting.DanmuSetting.IsOnlyLength = DanmuRuleOnlyShowDanmuLengthCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleOnlyShowDanmuStartCheckBox)
            {
                currentSetting.FunctSetting.DanmuSetting.IsOnlyStart = DanmuRuleOnlyShowDanmuStartCheckBox.IsChecked.Value;
                SaveSetting();
            }
            else if (sender == DanmuRuleFilterWordsCheckBox)
            {
                // The filter-word box shows or hides the import and export buttons and the word
                // text box together, so the word list can only be edited while filtering is on.
                bool isFilter = DanmuRuleFilterWordsCheckBox.IsChecked.Value;
                currentSetting.FunctSetting.DanmuSetting.IsWordFilter = isFilter;
                FilterWordsImportButton.Visibility = isFilter ? Visibility.Visible : Visibility.Collapsed;
                FilterWordsExportButton.Visibility = isFilter ? Visibility.Visible : Visibility.Collapsed;
                DanmuRuleFilterWordsTextBox.Visibility = isFilter ? Visibility.Visible : Visibility.Collapsed;
                SaveSetting();
            }
        }

        /// <summary>
        /// Same pattern as the info font button, but for the audience danmu font. Failures go to
        /// the error log through Log.Write with just the exception message, not to the console.
        /// </summary>
        private void DanmuFontStyleSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {
                if (sender == TycoonDanmuFontStyleSetButton)
                {
                    font = GetWpfFont(currentSetting.FunctSetting.DanmuSetting.AudiDanmuFont);
                    currentSetting.FunctSetting.DanmuSetting.AudiDanmuFont = font;
                    SaveSetting();
                }
            }
            catch (Exception ex)
            {
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Replaces one audience danmu color (role, name, content, level, room title, noble title,
        /// VIP, time or individual) and repaints its matching rectangle. It saves before painting,
        /// as the info color handler does.
        /// </summary>
        private void RoleColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            try
            {

                if (sender == TycoonRoleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRoleColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiRoleColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonRoleRectangle, color);
                }
                else if (sender == TycoonNameColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiNameColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiNameColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonNameRectangle, color);
                }
                else if (sender == TycoonDanmuContentColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiContentColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiContentColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonDanmuContentRectangle, color);
                }
                else if (sender == TycoonLevelColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiLevelColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiLevelColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonLevelRectangle, color);
                }
                else if (sender == TycoonRoomTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiRankRoomColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonRoomTitleRectangle, color);
                }
                else if (sender == TycoonNobleTitleColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiRankLordColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonNobleTitleRectangle, color);
                }
                else if (sender == TycoonPlatformVipColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiVIPColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiVIPColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonPlatformVipRectangle, color);
                }
                else if (sender == TycoonDanmuTimeColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiTimeColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiTimeColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonDanmuTimeRectangle, color);
                }
                else if (sender == TycoonIndividualColorSelectButton)
                {
                    var wpfColor = GetWpfColor(currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor);
                    currentSetting.FunctSetting.DanmuSetting.AudiIndividualColor = wpfColor;
                    SaveSetting();
                    var color = CalabashTools.ColorUtils.Convert(wpfColor);
                    FillRectangle(TycoonIndividualRectangle, color);
                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, so the stack trace is lost. A failure after
                // SaveSetting leaves the stored value changed.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Error);
            }
        }

        /// <summary>
        /// Runs on every text change, including each keystroke, so each edit writes and saves the
        /// setting right away. The null check also covers text changes that happen before a setting
        /// is loaded.
        /// </summary>
        private void DanmuTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }

            if (sender == TycoonDanmuShowStyleTextBox)
            {
                // The format is trimmed before it is stored, so typing "{name} " stores "{name}"
                // while the box still shows the trailing space. RefreshAudienceDanmuFormatDisplay
                // runs before SaveSetting, so the display is updated from the new value first.
                currentSetting.FunctSetting.DanmuSetting.AudiFormat = TycoonDanmuShowStyleTextBox.Text.ToString().Trim();
                RefreshAudienceDanmuFormatDisplay();
                SaveSetting();
            }
            else if (sender == DanmuLengthTextBox)
            {
                // DanmuLengthTextBox exposes its content as the Number property and is not parsed
                // here. Whatever number it reports becomes LimitLength.
                int limitLength = DanmuLengthTextBox.Number;
                currentSetting.FunctSetting.DanmuSetting.LimitLength = limitLength;
                SaveSetting();
            }
            else if (sender == DanmuStartTextBox)
            {
                // The prefix and the filter words are trimmed in the same way, so leading and
                // trailing whitespace never reaches the stored rules.
                currentSetting.FunctSetting.DanmuSetting.LimitStart = DanmuStartTextBox.Text.ToString().Trim(); ;
                SaveSetting();
            }
            else if (sender == DanmuRuleFilterWordsTextBox)
            {
                currentSetting.FunctSetting.DanmuSetting.Words = DanmuRuleFilterWordsTextBox.Text.ToString().Trim();
                SaveSetting();
            }
        }
    }
}
