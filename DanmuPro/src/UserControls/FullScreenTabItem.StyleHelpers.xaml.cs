/*
 * Handles the style and rule controls of a full-screen danmu tab. Each event handler writes the
 * edited value into currentSetting and persists it through SaveSetting. When GetBlockSetting finds
 * the live BlockSetting whose dataCategory equals tabItemGuid, the handler also patches that block
 * and pushes it with AppBLL.SendUpdateBlockSetting or SendUpdateBlockPostion. SaveSetting finds
 * this tab's entry by tabItemName through FindListIndex, replaces it while keeping the stored
 * start flags, and saves the whole list as JSON. The Update helpers read their values from
 * currentSetting, so handlers assign the setting before calling them; the picker wrappers return
 * the chosen or original string, and the Refresh methods queue preview text onto the dispatcher.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using CalabashTools;
using DanmuPro.Model;
using Calabash.Dialog;
using Calabash.Serializer;
using CalabashFont;
using DanmuPro.BLL;
using Calabash.Protocol.GameCapture.PluginDTO; 
using DanmuPro.Model.Settings;
using DanmuPro.Handler;
using ConsoleBLL = CalabashTools.ConsoleBLL;
using System.Windows.Media.Effects;
using Calabash.Protocol.GameCapture;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// FullScreenTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class FullScreenTabItem : UserControl
    {
        /// <summary>
        /// Each of the five rule combo boxes stores its minimum level as a one-entry MinLevelList
        /// for the current clientProxy.PlatformId. The list is cleared first, so level entries for
        /// any other platform are dropped. A null SelectedValue leaves the setting untouched, and a
        /// sender that matches no box does nothing.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender == DanmuRuleMinPlatformLevelComboBox)
            {
                if (DanmuRuleMinPlatformLevelComboBox.SelectedValue == null)
                {
                    return;
                }
                // Convert.ToInt32 turns the selected value into the level number, e.g. a selected
                // value of "3" becomes Level 3.
                LevelModel level = new LevelModel() { PlatformId = clientProxy.PlatformId, Level = Convert.ToInt32(DanmuRuleMinPlatformLevelComboBox.SelectedValue) };
                // Clear followed by Add keeps exactly one level entry, so repeated selections
                // replace the entry rather than accumulate.
                currentSetting.FunctSetting.DanmuSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.DanmuSetting.MinLevelList.Add(level);
                // Only the settings are saved here; no block update is sent for level rules.
                SaveSetting();
                return;
            }
            if (sender == GiftRuleMinPlatformLevelComboBox)
            {
                if (GiftRuleMinPlatformLevelComboBox.SelectedValue == null)
                {
                    return;
                }
                LevelModel level = new LevelModel() { PlatformId = clientProxy.PlatformId, Level = Convert.ToInt32(GiftRuleMinPlatformLevelComboBox.SelectedValue) };
                currentSetting.FunctSetting.GiftSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.GiftSetting.MinLevelList.Add(level);
                SaveSetting();
                return;
            }
            if (sender == JoinRuleMinPlatformLevelComboBox)
            {
                if (JoinRuleMinPlatformLevelComboBox.SelectedValue == null)
                {
                    return;
                }
                LevelModel level = new LevelModel() { PlatformId = clientProxy.PlatformId, Level = Convert.ToInt32(JoinRuleMinPlatformLevelComboBox.SelectedValue) };
                currentSetting.FunctSetting.JoinSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.JoinSetting.MinLevelList.Add(level);
                SaveSetting();
                return;
            }
            if (sender == FollowRuleMinPlatformLevelComboBox)
            {
                if (FollowRuleMinPlatformLevelComboBox.SelectedValue == null)
                {
                    return;
                }
                LevelModel level = new LevelModel() { PlatformId = clientProxy.PlatformId, Level = Convert.ToInt32(FollowRuleMinPlatformLevelComboBox.SelectedValue) };
                currentSetting.FunctSetting.FollowSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.FollowSetting.MinLevelList.Add(level);
                SaveSetting();
                return;
            }
            if (sender == SignInMinPlatformLevelComboBox)
            {
                if (SignInMinPlatformLevelComboBox.SelectedValue == null)
                {
                    return;
                }
                LevelModel level = new LevelModel() { PlatformId = clientProxy.PlatformId, Level = Convert.ToInt32(SignInMinPlatformLevelComboBox.SelectedValue) };
                currentSetting.FunctSetting.SignInSetting.MinLevelList.Clear();
                currentSetting.FunctSetting.SignInSetting.MinLevelList.Add(level);
                SaveSetting();
                return;
            }
        }
        /// <summary>
        /// Filter-word import reads a text file into DanmuRuleFilterWordsTextBox, and export writes
        /// the box text out; both return early on empty text.
        /// </summary>
        private void ImportAndExportButton_Click(object sender, RoutedEventArgs e)
        {
            if (sender == FilterWordsImportButton)
            {
                // A null or empty result leaves the text box unchanged.
                string content = FileIO.GetImportTxt();
                if(string.IsNullOrEmpty(content))
                {
                    return;
                }
                // The limit counts characters, not bytes: Length / 1024 is rounded and compared
                // with 1024. For example, 1,050,000 characters gives 1025.39, which rounds to 1025
                // and shows the warning, while 1,048,000 gives 1023.4 and passes.
                if (Math.Round(content.Length / 1024.0) > 1024.0)
                {
                    DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                    return;
                }
                // Line breaks are removed, joining the lines, so "a" + NewLine + "b" becomes "ab".
                // Only the text box is filled; this method saves nothing itself.
                content = content.Replace(Environment.NewLine, string.Empty);
                DanmuRuleFilterWordsTextBox.Text = content;
                return;
            }
            if (sender == FilterWordsExportButton)
            {
                // Trim makes a box holding only whitespace count as empty, so nothing is exported.
                string content = DanmuRuleFilterWordsTextBox.Text.Trim();
                if(string.IsNullOrEmpty(content))
                {
                    return;
                }
                FileIO.ExportTxt(content);
                return;
            }
        }
        /// <summary>
        /// The two panels are toggled together so that only the function panel is visible.
        /// </summary>
        private void SwitchToFunctionSetButton_Click(object sender, RoutedEventArgs e)
        {
            FullFunctionStackPanel.Visibility = Visibility.Visible;
            FullStyleStackPanel.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// In either branch both mode flags are read from both radio buttons, so IsLingering and
        /// IsDisapplear always mirror the current check states rather than being set to fixed
        /// values.
        /// </summary>
        private void SurfaceRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if(currentSetting == null)
            {
                return;
            }
            if(sender == DanmuListStayModeRadioButton)
            {
                currentSetting.StyleSetting.IsLingering = DanmuListStayModeRadioButton.IsChecked.Value;
                currentSetting.StyleSetting.IsDisapplear = DanmuListDisappearModeRadioButton.IsChecked.Value;
                SaveSetting();
                // Stay mode locks and greys the seconds box, because UpdateDisappearSeconds then
                // sends -1 whatever the box holds.
                DanmuListStayTimeTextBox.IsReadOnly = true;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(CalabashTools.ColorUtils.Convert("#FFE0D9D9"));
                // The danmu unit's time is resent so the live list switches to staying, using -1
                // as its time.
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if(blockSetting != null)
                {
                    UpdateDisappearSeconds(blockSetting);
                }
            }
            else if(sender == DanmuListDisappearModeRadioButton)
            {
                currentSetting.StyleSetting.IsDisapplear = DanmuListDisappearModeRadioButton.IsChecked.Value;
                currentSetting.StyleSetting.IsLingering = DanmuListStayModeRadioButton.IsChecked.Value;
                SaveSetting();
                DanmuListStayTimeTextBox.IsReadOnly = false;
                DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);

                // Switching to disappear mode copies the seconds shown in the box into
                // DisappearSeconds before the block is updated, so the block gets that number and
                // not an older stored one.
                int seconds = DanmuListStayTimeTextBox.Number;
                currentSetting.StyleSetting.DisappearSeconds = seconds;
                SaveSetting();

                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    UpdateDisappearSeconds(blockSetting);
                }
            }
        }
        /// <summary>
        /// Each checkbox writes its flag into currentSetting.StyleSetting, saves, and then patches
        /// the matching field of the live block when one exists.
        /// </summary>
        private void StyleCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }
            if (sender == DanmuListBackgroundCheckBox)
            {
                bool isListBg = DanmuListBackgroundCheckBox.IsChecked.Value;
                currentSetting.StyleSetting.IsListBg = isListBg;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    blockSetting.backgroundSetting.isShowBackground = isListBg;
                    // Turning the background on rebuilds the colour with opacity through
                    // UpdateBackground, which also sends the block. Turning it off only needs the
                    // isShowBackground flag sent; the colour on the block is left as it was.
                    if (isListBg)
                    {
                        UpdateBackground(blockSetting);
                    }
                    else
                    {
                        AppBLL.SendUpdateBlockSetting(blockSetting);
                    }
                }
                return;
            }
            if (sender == ShowInGameCheckBox)
            {
                bool isShowInGame = ShowInGameCheckBox.IsChecked.Value;
                currentSetting.StyleSetting.IsShowInGame = isShowInGame;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    // The in-game checkbox maps to showSetting.isShowInFullScreen on the block.
                    blockSetting.showSetting.isShowInFullScreen = isShowInGame;
                    AppBLL.SendUpdateBlockSetting(blockSetting);
                }
                return;
            }
            if (sender == ShowInOBSCheckBox)
            {
                bool isShowInOBS = ShowInOBSCheckBox.IsChecked.Value;
                currentSetting.StyleSetting.IsShowInOBS = isShowInOBS;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    blockSetting.showSetting.isShowInOBS = isShowInOBS;
                    AppBLL.SendUpdateBlockSetting(blockSetting);
                }
                return;
            }
            if ( sender == ShowCutoffRuleCheckBox)
            {
                bool isShowCutoffRule = ShowCutoffRuleCheckBox.IsChecked.Value;
                currentSetting.StyleSetting.IsShowCutoffRule = isShowCutoffRule;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    // The separator text depends on the list width, so it is rebuilt from
                    // StyleSetting.Width; an empty string hides it. The width slider refreshes the
                    // same text whenever the width changes.
                    string cutoffRuleText = isShowCutoffRule ? AppBLL.GetBlockSplitLineByWidth((decimal)currentSetting.StyleSetting.Width) : string.Empty;
                    // Find's result is dereferenced directly, so the block must contain a unit
                    // whose id equals Encrypt.TEXT("info").
                    blockSetting.units.Find(x => x.id.Equals(Encrypt.TEXT("info"))).cutOffRule.txt = cutoffRuleText;
                    AppBLL.SendUpdateBlockSetting(blockSetting);
                }
                return;
            }
        }
        /// <summary>
        /// For the position and stay-time boxes, an emptied box is refilled with the stored value
        /// before Number is read. The setting is saved and the block updated only when the number
        /// differs from the stored one, so re-entering the same value sends nothing.
        /// </summary>
        private void DanmuListPositionTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }
            if (sender == DanmuListPositionLeftTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionLeftTextBox.Text.ToString().Trim()))
                {
                    // Assigning Text here raises TextChanged again for this box before the outer
                    // call continues.
                    DanmuListPositionLeftTextBox.Text = currentSetting.StyleSetting.Left.ToString();
                }
                var left = DanmuListPositionLeftTextBox.Number;
                if (left != currentSetting.StyleSetting.Left)
                {
                    currentSetting.StyleSetting.Left = left;
                    SaveSetting();
                    BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                    if (blockSetting != null)
                    {
                        // UpdatePosition sends only the new x,y with the block id, not a
                        // whole-block update.
                        UpdatePosition(blockSetting);
                    }
                }
                return;
            }
            if (sender == DanmuListPositionTopTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionTopTextBox.Text.ToString().Trim()))
                {
                    DanmuListPositionTopTextBox.Text = currentSetting.StyleSetting.Top.ToString();
                }
                var top = DanmuListPositionTopTextBox.Number;
                if (top != currentSetting.StyleSetting.Top)
                {
                    currentSetting.StyleSetting.Top = top;
                    SaveSetting();
                    BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                    if (blockSetting != null)
                    {
                        UpdatePosition(blockSetting);
                    }
                }
                return;
            }
            if (sender == DanmuListStayTimeTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListStayTimeTextBox.Text.ToString().Trim()))
                {
                    DanmuListStayTimeTextBox.Text = currentSetting.StyleSetting.DisappearSeconds.ToString();
                }

                var seconds = DanmuListStayTimeTextBox.Number;
                if (seconds != currentSetting.StyleSetting.DisappearSeconds)
                {
                    currentSetting.StyleSetting.DisappearSeconds = seconds;
                    SaveSetting();
                    BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                    if (blockSetting != null)
                    {
                        // While stay mode is on, UpdateDisappearSeconds still sends -1, so editing
                        // the seconds changes the live block only in disappear mode.
                        UpdateDisappearSeconds(blockSetting);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Each slider's value is converted through its text with int.TryParse; when that text is
        /// not a whole number the result stays 0. The integer is mirrored into a TextBlock, stored,
        /// saved and applied to the block.
        /// </summary>
        private void SurfaceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (currentSetting == null)
            {
                return;
            }
            if (sender == DanmuListLinesSlider)
            {
                int lines = 0;
                int.TryParse(DanmuListLinesSlider.Value.ToString(), out lines);
                // The TextBlock shows the parsed integer, so it matches exactly what is stored.
                DanmuListLinesTextBlock.Text = lines.ToString();
                currentSetting.StyleSetting.Lines = lines;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    int unitsCount = blockSetting.units.Count;
                    if (unitsCount > 0)
                    {
                        // The block's maxLine is the chosen line count plus
                        // FullScreenDanmuListHandler.ADD_LINE, while the last unit's maxCount is
                        // exactly the chosen count; e.g. 10 lines gives maxCount 10 and maxLine 10
                        // + ADD_LINE. When the block has no units, nothing is sent.
                        blockSetting.maxLine = lines + FullScreenDanmuListHandler.ADD_LINE;
                        blockSetting.units[unitsCount - 1].maxCount = lines;
                        AppBLL.SendUpdateBlockSetting(blockSetting);
                    }

                }
                return;
            }
            if (sender == DanmuListWidthSlider)
            {
                int width = 0;
                int.TryParse(DanmuListWidthSlider.Value.ToString(), out width);
                DanmuListWidthTextBlock.Text = width.ToString();
                currentSetting.StyleSetting.Width = width;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    // The width is carried as a decimal on the block, and the separator line is
                    // rebuilt at the new width only while it is shown.
                    blockSetting.width = (decimal)width;
                    if(currentSetting.StyleSetting.IsShowCutoffRule)
                    {
                        blockSetting.units.Find(x => x.id.Equals(Encrypt.TEXT("info"))).cutOffRule.txt = AppBLL.GetBlockSplitLineByWidth(width);
                    }
                    AppBLL.SendUpdateBlockSetting(blockSetting);
                }
                return;
            }
            if (sender == DanmuListBackgroundOpacitySlider)
            {
                int opacity = 0;
                int.TryParse(DanmuListBackgroundOpacitySlider.Value.ToString(), out opacity);
                DanmuListBackgroundOpacityTextBlock.Text = opacity.ToString();
                currentSetting.StyleSetting.ListBgOpacity = opacity;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    // Opacity is folded into the background colour, so the block is resent only
                    // while the background is on; otherwise the value is just stored for later
                    // use.
                    if (currentSetting.StyleSetting.IsListBg)
                    {
                        UpdateBackground(blockSetting);
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Opens the colour picker seeded with the stored colour, stores the result, fills the
        /// preview rectangle and resends the background when it is on. Any exception, including one
        /// from converting the colour string, is logged, and the handler then returns.
        /// </summary>
        private void StyleColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (currentSetting == null)
            {
                return;
            }
            if (sender == DanmuListBackgroundColorSelectButton)
            {
                try
                {
                    string color = GetWpfColor(currentSetting.StyleSetting.ListBgColor);
                    currentSetting.StyleSetting.ListBgColor = color;
                    SaveSetting();
                    System.Windows.Media.Color wpfColor = ColorUtils.Convert(color);
                    // FillRectangle returns without doing anything for a null rectangle.
                    FillRectangle(DanmuListBackgroundRectangle, wpfColor);
                    BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                    if (blockSetting != null)
                    {
                        if (currentSetting.StyleSetting.IsListBg)
                        {
                            UpdateBackground(blockSetting);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Write(ex.Message, Log.LogType.ERROR);
                }
                return;
            }
        }
        /// <summary>
        /// Builds the block background from ListBgColor, with alpha taken from ListBgOpacity as a
        /// percentage. For example, 50 gives 255 * 50 / 100.0 = 127.5, truncated to byte 127, while
        /// 100 gives 255 and 0 gives 0. Color.ToString writes the result in #AARRGGBB form before
        /// the block is sent.
        /// </summary>
        private void UpdateBackground(BlockSetting blockSetting)
        {
            int opacity = currentSetting.StyleSetting.ListBgOpacity;
            System.Windows.Media.Color wpfColor = ColorUtils.Convert(currentSetting.StyleSetting.ListBgColor);
            wpfColor.A = (byte)(255 * opacity / 100.0);
            string newColor = wpfColor.ToString();
            blockSetting.backgroundSetting.backgroundColor = newColor;
            AppBLL.SendUpdateBlockSetting(blockSetting);
        }
        /// <summary>
        /// Stores the position on the block as "x,y" text, so Left 100 and Top 40 give "100,40".
        /// Only the coordinates are sent, through SendUpdateBlockPostion keyed by bid.
        /// </summary>
        private void UpdatePosition(BlockSetting blockSetting)
        {
            int x = currentSetting.StyleSetting.Left;
            int y = currentSetting.StyleSetting.Top;
            blockSetting.position = string.Format("{0},{1}", x, y);
            AppBLL.SendUpdateBlockPostion(blockSetting.bid, x, y);
        }
        /// <summary>
        /// The danmu unit's dispearTime is -1 in stay mode and DisappearSeconds otherwise, so 8
        /// stays 8. A unit whose id equals Encrypt.TEXT("danmu") must exist, since Find's result is
        /// used directly.
        /// </summary>
        private void UpdateDisappearSeconds(BlockSetting blockSetting)
        {
            bool isLingering = currentSetting.StyleSetting.IsLingering;
            int seconds = currentSetting.StyleSetting.DisappearSeconds;
            if (isLingering)
            {
                seconds = -1;
            }
            blockSetting.units.Find(x => x.id.Equals(Encrypt.TEXT("danmu"))).dispearTime = seconds;
            AppBLL.SendUpdateBlockSetting(blockSetting);
        }
        /// <summary>
        /// Opens the font picker seeded with the stored font JSON, then writes the result to both
        /// the font field and the setting, and derives the block font from it. Exceptions are
        /// logged.
        /// </summary>
        private void StyleFontSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if(currentSetting == null)
            {
                return;
            }
            try
            {
                // The font field is overwritten before the block is touched. The same JSON string
                // is then parsed again with WpfFont.LoadJsonString to read the size and family.
                font = GetWpfFont(currentSetting.StyleSetting.ListFont);
                currentSetting.StyleSetting.ListFont = font;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    CalabashFont.WpfFont.WpfFontStyle wff = CalabashFont.WpfFont.LoadJsonString(font);
                    // Row height is 1.8 times the font size and glyph width equals the size, both
                    // truncated to int. Size 15 gives height 27 and width 15, and size 13 gives
                    // 23.4, stored as 23.
                    blockSetting.font.height = (int)(wff.fontSize * 1.8);
                    blockSetting.font.width = (int)(wff.fontSize * 1);
                    blockSetting.font.fontFamily = wff.Family.ToString();
                    AppBLL.SendUpdateBlockSetting(blockSetting);
                }
            }
            catch(Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
        }
        /// <summary>
        /// Opens a PositionSizeWindow at the current coordinates. Confirming writes the picked
        /// point into both boxes and then calls SavePosition; cancelling only logs to the console.
        /// </summary>
        private void DanmuListPositionSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // The window is seeded from the boxes' Number values, not from the stored setting, so
            // it opens at whatever the boxes currently show.
            double left = DanmuListPositionLeftTextBox.Number;
            double top = DanmuListPositionTopTextBox.Number;
            PositionSizeWindow pswd = new PositionSizeWindow().ReLeft(left).ReTop(top);
            pswd.OnConfirmButtonClick += (p) =>
            {
                ConsoleBLL.WriteLine(string.Format("Point: {0} , {1}", p.X, p.Y), ConsoleColor.DarkMagenta);
                DanmuListPositionLeftTextBox.Text = p.X.ToString();
                DanmuListPositionTopTextBox.Text = p.Y.ToString();
                // SavePosition compares against the stored values, so if the box edits have
                // already stored the new point, no second save or update is made.
                SavePosition();
            };
            pswd.OnCancelButtonClick += () =>
            {
                ConsoleBLL.WriteLine("Cancel", ConsoleColor.Magenta);
            };
            pswd.ShowDialog();
        }
        /// <summary>
        /// Saves both coordinates together and updates the block once, but only when either
        /// coordinate differs from the stored setting.
        /// </summary>
        private void SavePosition()
        {
            if(currentSetting == null)
            {
                return;
            }
            var left = DanmuListPositionLeftTextBox.Number;
            var top = DanmuListPositionTopTextBox.Number;
            if (left != currentSetting.StyleSetting.Left || top != currentSetting.StyleSetting.Top)
            {
                currentSetting.StyleSetting.Left = left;
                currentSetting.StyleSetting.Top = top;
                SaveSetting();
                BlockSetting blockSetting = GetBlockSetting(tabItemGuid);
                if (blockSetting != null)
                {
                    UpdatePosition(blockSetting);
                }
            }
        }
        /// <summary>
        /// When a number box is empty as it loses focus, its text is refilled from its Number, so
        /// the box is not left blank.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if(sender == DanmuListPositionLeftTextBox)
            {
                if(string.IsNullOrEmpty(DanmuListPositionLeftTextBox.Text))
                {
                    DanmuListPositionLeftTextBox.Text = Convert.ToString(DanmuListPositionLeftTextBox.Number);
                }
                return;
            }
            if (sender == DanmuListPositionTopTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionTopTextBox.Text))
                {
                    DanmuListPositionTopTextBox.Text = Convert.ToString(DanmuListPositionTopTextBox.Number);
                }
                return;
            }
            if (sender == DanmuLengthTextBox)
            {
                if (string.IsNullOrEmpty(DanmuLengthTextBox.Text))
                {
                    DanmuLengthTextBox.Text = Convert.ToString(DanmuLengthTextBox.Number);
                }
                return;
            }
            if (sender == PayGiftValueTextBox)
            {
                if (string.IsNullOrEmpty(PayGiftValueTextBox.Text))
                {
                    PayGiftValueTextBox.Text = Convert.ToString(PayGiftValueTextBox.Number);
                }
                return;
            }
            if (sender == DanmuListStayTimeTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListStayTimeTextBox.Text))
                {
                    DanmuListStayTimeTextBox.Text = Convert.ToString(DanmuListStayTimeTextBox.Number);
                }
                return;
            }
        }
        /// <summary>
        /// This returns -1 when there is no list at all or when no entry has this tab's name, so
        /// SaveSetting then saves nothing.
        /// </summary>
        private int FindListIndex()
        {
            if(settings == null ||
                settings.fullScreenSetting == null ||
                settings.fullScreenSetting.fullScreenListSetting == null ||
                settings.fullScreenSetting.fullScreenListSetting.list == null ||
                settings.fullScreenSetting.fullScreenListSetting.list.Count == 0)
            {
                return -1;
            }
            int index = -1;
            for (var i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                // Entries are matched by tabItemName against each entry's Name, and the loop stops
                // at the first match, so with duplicate names only the earliest entry is ever
                // updated.
                if (tabItemName.Equals(settings.fullScreenSetting.fullScreenListSetting.list[i].Name))
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Writes currentSetting back into the shared list and persists it. IsStarting and
        /// IsSelfStarting are first copied from the stored entry, so this tab's copy cannot
        /// overwrite those flags. When FindListIndex returns -1, nothing is stored or saved.
        /// </summary>
        private void SaveSetting()
        {
            int index = FindListIndex();
            if(index != -1)
            {
                currentSetting.IsStarting = settings.fullScreenSetting.fullScreenListSetting.list[index].IsStarting;
                currentSetting.IsSelfStarting = settings.fullScreenSetting.fullScreenListSetting.list[index].IsSelfStarting;
                settings.fullScreenSetting.fullScreenListSetting.list[index] = currentSetting;
                // The whole fullScreenListSetting is serialised with ToJson and passed to
                // SaveFullList, so every tab's entry is written on each save.
                settings.SaveFullList(settings.fullScreenSetting.fullScreenListSetting.ToJson());
            }
        }
        private void FillRectangle(System.Windows.Shapes.Rectangle rectangle, System.Windows.Media.Color color)
        {
            if (rectangle == null)
            {
                return;
            }
            rectangle.Fill = new System.Windows.Media.SolidColorBrush(color);
        }
        /// <summary>
        /// Scans handler.danmuShowList in order and returns the first BlockSetting whose
        /// dataCategory equals the given guid. It returns null when handler or its list is null or
        /// no block matches, and callers then skip the live update.
        /// </summary>
        private BlockSetting GetBlockSetting(string guid)
        {
            if(handler == null)
            {
                return null;
            }
            if(handler.danmuShowList == null)
            {
                return null;
            }
            for(var i = 0;i < handler.danmuShowList.Count; i++)
            {
                BlockSetting setting = handler.danmuShowList[i].blockSetting;
                if(setting.dataCategory.Equals(guid))
                {
                    return setting;
                }
            }
            return null;
        }
        #region GetWpfColor
        /// <summary>
        /// Returns the picked font as save JSON from WpfFont.ToSaveJsonString if the callback ran
        /// with DialogResult.OK before PickFont returned; otherwise it returns the original string.
        /// </summary>
        public string GetWpfFont(string originFont)
        {
            string font = originFont;
            DialogBLL.PickFont(font, (diaPickFont, diaResult) =>
            {
                if(DialogResult.OK == diaResult)
                {
                    font = WpfFont.ToSaveJsonString(diaPickFont.PickFont);
                }
            }, true);
            return font;
        }
        /// <summary>
        /// The callback sets color to the picked colour's text. The method returns color as it
        /// stands once PickColorOk returns, which is originColor if the callback has not run.
        /// </summary>
        public string GetWpfColor(string originColor)
        {
            string color = originColor;
            DialogBLL.PickColorOk(color, (diaPickColor, diaResult) =>
            {
                color = diaPickColor.PickColor.color.ToString();
            }, true);
            return color;
        }
        #endregion

        #region RefreshFormatDisplay
        /// <summary>
        /// Refreshes all ten format previews. Each call only queues its work on the dispatcher, so
        /// the text is read and converted later on the UI thread.
        /// </summary>
        private void RefreshFormatDisplay()
        {
            RefreshAudienceDanmuFormatDisplay();
            RefreshHostDanmuFormatDisplay();
            RefreshSuperMgrDanmuFormatDisplay();
            RefreshRoomMgrDanmuFormatDisplay();
            RefreshFreeGiftFormatDisplay();
            RefreshPayGiftFormatDisplay();
            RefreshNormalJoinFormatDisplay();
            RefreshSuperMgrJoinFormatDisplay();
            RefreshFollowFormatDisplay();
            RefreshSignInFormatDisplay();
        }
        /// <summary>
        /// BeginInvoke at Normal priority returns at once, so this may be called from any thread.
        /// The preview is AppBLL.ConvertDisplayByFormat applied to the format text as it stands
        /// when the queued action runs.
        /// </summary>
        private void RefreshAudienceDanmuFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                AudienceDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(AudienceDanmuShowStyleTextBox.Text);
            }));
        }
        private void RefreshHostDanmuFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                HostDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(HostDanmuShowStyleTextBox.Text);
            }));
        }
        private void RefreshSuperMgrDanmuFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                SuperMgrDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(SuperMgrDanmuShowStyleTextBox.Text);
            }));
        }
        private void RefreshRoomMgrDanmuFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // This preview reads its format from RoomMgrDanmuShowStyleTextBlock.
                RoomMgrDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(RoomMgrDanmuShowStyleTextBlock.Text);
            }));
        }
        private void RefreshFreeGiftFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                FreeGiftFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(FreeGiftShowStyleTextBox.Text);
            }));
        }
        private void RefreshPayGiftFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                PayGiftFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(PayGiftShowStyleTextBox.Text);
            }));
        }
        private void RefreshNormalJoinFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                NormalJoinFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(NormalJoinShowStyleTextBox.Text);
            }));
        }
        private void RefreshSuperMgrJoinFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                SuperMgrJoinFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(SuperMgrJoinShowStyleTextBox.Text);
            }));
        }
        private void RefreshFollowFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                FollowFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(FollowShowStyleTextBox.Text);
            }));
        }
        private void RefreshSignInFormatDisplay()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                SignInFormatDisplayTextBLock.Text = AppBLL.ConvertDisplayByFormat(SignInShowStyleTextBox.Text);
            }));
        }
        #endregion
        /// <summary>
        /// Marking Tab as handled stops the key from moving focus away; all other keys pass through
        /// untouched.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            //屏蔽=Tab键的效果
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }
        }
    }
}
