/*
 * Code-behind for one desktop list tab: event handlers and helpers that edit the tab's working
 * settings object, currentSetting, and push each change into the shared settings list. Nearly
 * every handler follows the same path: check that currentSetting exists, write one field from the
 * control that raised the event, then call SaveSetting. SaveSetting locates this tab's entry by
 * tabItemName, swaps in currentSetting and serialises the whole list to JSON. The reset methods
 * rebuild one function section from a fresh model plus the platform's format templates before
 * saving. The Refresh methods rebuild the format preview text blocks from their template text
 * boxes.
 */
using ShowItem = DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem;
using Calabash.Dialog;
using CalabashFont;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.DefaultConfigModel;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// TabItemControl.xaml 的交互逻辑
    /// </summary>
    public partial class TabItemControl : UserControl
    {
        #region 自定义事件


        /// <summary>
        /// 弹幕设置-重置默认设置
        /// </summary>
        private void DanmuSetToDefault()
        {
            // The fresh instance supplies the model's default values for every field not copied
            // from the platform configuration below.
            ShowItem.Function.Danmu danmuSetting = new ShowItem.Function.Danmu();

            // The method returns before touching currentSetting whenever the platform's danmu
            // defaults are not available, so a partial reset cannot happen.
            if (currentSetting == null || danmuSetting == null || _platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.DanmuConf == null)
            { return; }

            PlatformConf.Desktop.Danmu danmuDefaultPlatformConf = _platformConf.DesktopConf.DanmuConf;

            // The whole danmu section is replaced rather than edited field by field, so options
            // not listed below (for example MinLevelList) go back to whatever the new model starts
            // with.
            currentSetting.FunctSetting.DanmuSetting = danmuSetting;
            // Every reset method turns the section's menu flag off explicitly instead of relying
            // on the model's default.
            currentSetting.FunctSetting.DanmuSetting.IsDanmuMenu = false;

            // Each audience class (fans, anchor, manager, super) gets its own template from the
            // matching platform block.
            currentSetting.FunctSetting.DanmuSetting.AudiFormat = danmuDefaultPlatformConf.FansConf.Format;
            currentSetting.FunctSetting.DanmuSetting.AnchorFormat = danmuDefaultPlatformConf.AnchorConf.Format;
            currentSetting.FunctSetting.DanmuSetting.ManagerFormat = danmuDefaultPlatformConf.ManagerConf.Format;
            currentSetting.FunctSetting.DanmuSetting.SuperFormat = danmuDefaultPlatformConf.SuperConf.Format;

            // Until SaveSetting runs, the reset exists only in currentSetting; it is persisted
            // only if the tab's entry is found in the list.
            SaveSetting();
        }

        /// <summary>
        /// 礼物设置-重置默认设置
        /// </summary>
        private void GiftSetToDefault()
        {
            // The gift reset mirrors the danmu reset, taking its two templates (free and paid)
            // from the platform's gift block.
            ShowItem.Function.Gift giftSetting = new ShowItem.Function.Gift();

            if (currentSetting == null || giftSetting == null || _platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.GiftConf == null)
            { return; }

            PlatformConf.Desktop.Gift giftDefaultPlatformConf = _platformConf.DesktopConf.GiftConf;

            // Replacing the section object drops any earlier gift edits, including the minimum
            // level list.
            currentSetting.FunctSetting.GiftSetting = giftSetting;
            currentSetting.FunctSetting.GiftSetting.IsGiftMenu = false;
            currentSetting.FunctSetting.GiftSetting.FreeFormat = giftDefaultPlatformConf.FreeConf.Format;
            currentSetting.FunctSetting.GiftSetting.PayFormat = giftDefaultPlatformConf.PayConf.Format;
            SaveSetting();
        }

        /// <summary>
        /// 加入设置-重置默认设置
        /// </summary>
        private void JoinSetToDefault()
        {
            // The join reset needs JoinConf; if it is missing, nothing is changed or saved.
            ShowItem.Function.Join joinSetting = new ShowItem.Function.Join();

            if (currentSetting == null || joinSetting == null || _platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.JoinConf == null)
            { return; }

            PlatformConf.Desktop.Join joinDefaultPlatformConf = _platformConf.DesktopConf.JoinConf;

            currentSetting.FunctSetting.JoinSetting = joinSetting;
            currentSetting.FunctSetting.JoinSetting.IsJoinMenu = false;
            // The normal join template comes from the platform's FansConf block, and the super
            // manager template from SuperConf.
            currentSetting.FunctSetting.JoinSetting.JoinFormat = joinDefaultPlatformConf.FansConf.Format;
            currentSetting.FunctSetting.JoinSetting.SuperFormat = joinDefaultPlatformConf.SuperConf.Format;
            SaveSetting();
        }

        /// <summary>
        /// 关注设置-重置默认设置
        /// </summary>
        private void FollowSetToDefault()
        {
            // Follow has a single template, read directly from FollowConf rather than from a
            // nested audience block.
            ShowItem.Function.Follow followSetting = new ShowItem.Function.Follow();

            if (currentSetting == null || followSetting == null || _platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.FollowConf == null)
            { return; }

            PlatformConf.Desktop.Follow followDefaultPlatformConf = _platformConf.DesktopConf.FollowConf;

            currentSetting.FunctSetting.FollowSetting = followSetting;
            currentSetting.FunctSetting.FollowSetting.IsFollowMenu = false;
            // The follow template is the only value copied from the platform; everything else
            // comes from the new model.
            currentSetting.FunctSetting.FollowSetting.FollowFormat = followDefaultPlatformConf.Format;
            SaveSetting();
        }

        /// <summary>
        /// 公告设置-重置默认设置
        /// </summary>
        private void NoticeSetToDefault()
        {
            // The notice reset needs no platform configuration, so only currentSetting is checked.
            ShowItem.Function.Notice noticeSetting = new ShowItem.Function.Notice();

            // No format is copied here: the notice section becomes the bare new model with its
            // menu flag cleared.
            if (currentSetting == null || noticeSetting == null)
            { return; }

            currentSetting.FunctSetting.NoticeSetting = noticeSetting;
            currentSetting.FunctSetting.NoticeSetting.IsNoticeMenu = false;
            SaveSetting();
        }

        /// <summary>
        /// 签到设置-重置默认设置
        /// </summary>
        private void SignInSetToDefault()
        {
            // SignInConf is typed as SignInBlock rather than a nested PlatformConf class, but the
            // reset follows the same pattern.
            ShowItem.Function.SignIn signInSetting = new ShowItem.Function.SignIn();

            if (currentSetting == null || signInSetting == null || _platformConf == null || _platformConf.DesktopConf == null || _platformConf.DesktopConf.SignInConf == null)
            { return; }

            SignInBlock signInDefaultPlatformConf = _platformConf.DesktopConf.SignInConf;

            currentSetting.FunctSetting.SignInSetting = signInSetting;
            currentSetting.FunctSetting.SignInSetting.IsSignInMenu = false;
            // A single sign-in template is copied, and then the change is saved.
            currentSetting.FunctSetting.SignInSetting.SignInFormat = signInDefaultPlatformConf.Format;
            SaveSetting();
        }
        #endregion

        #region 自定义方法
        /// <summary>
        /// Returns the position of the first list entry whose Name equals tabItemName, or -1 when
        /// the settings chain is missing, the list is empty, or no name matches. The comparison is
        /// case-sensitive string equality, and tabItemName must not be null.
        /// </summary>
        private int FindListIndex()
        {
            if (this.settings == null || this.settings.desktopSetting == null || this.settings.desktopSetting.desktopListSetting == null ||
                this.settings.desktopSetting.desktopListSetting.list == null || this.settings.desktopSetting.desktopListSetting.list.Count == 0)
            {
                return -1;
            }

            // Starting at -1 means a full pass with no match falls through to the same "not found"
            // result as the empty-list guard.
            var index = -1;
            for (int i = 0; i < this.settings.desktopSetting.desktopListSetting.list.Count; i++)
            {
                // The break keeps the first match, so if two entries share a name, the later one
                // is never updated.
                if (this.tabItemName.Equals(this.settings.desktopSetting.desktopListSetting.list[i].Name))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// 功能设置类-点击保存设置
        /// </summary>
        private void SaveSetting()
        {
            // SaveSetting depends on FindListIndex to map this tab to its list slot; when the name
            // is absent, the call quietly does nothing.
            int listIndex = FindListIndex();

            if (listIndex != -1)
            {
                // IsStarting and IsSelfStarting are copied from the stored entry into
                // currentSetting before the swap, so a save from this tab keeps the list's start
                // flags instead of overwriting them with currentSetting's copies.
                currentSetting.IsStarting = settings.desktopSetting.desktopListSetting.list[listIndex].IsStarting;
                currentSetting.IsSelfStarting = settings.desktopSetting.desktopListSetting.list[listIndex].IsSelfStarting;

                // The list slot then holds the currentSetting object itself, so later edits to
                // currentSetting also change the list entry before the next save.
                settings.desktopSetting.desktopListSetting.list[listIndex] = currentSetting;
                // The entire desktop list is serialised and handed to SaveDesktopList on every
                // change, not just this tab's entry.
                settings.SaveDesktopList(settings.desktopSetting.desktopListSetting.ToJson());
            }
        }

        /// <summary>
        /// 填充矩阵
        /// </summary>
        /// <param name="rectangle">需要填充的矩阵</param>
        /// <param name="color">颜色结构体</param>
        private void FillRectangle(Rectangle rectangle, Color color)
        {
            // A null rectangle is ignored, so callers can pass controls that may not exist.
            if (rectangle == null)
            { return; }

            // A new brush is made on each call, so the rectangle shows exactly the colour passed
            // in.
            rectangle.Fill = new SolidColorBrush(color);
        }

        /// <summary>
        /// 获取当前字体值的字体对话框返回字符串
        /// </summary>
        /// <param name="originFont">原字体字符串</param>
        /// <returns>当前字体的字符串数据</returns>
        public string GetWpfFont(string originFont)
        {
            // The original font string is the fallback value and is also passed to the picker as
            // its starting selection.
            string font = originFont;
            // The callback overwrites font only when the dialog result is Ok. The new value
            // reaches the return statement only if PickFont invokes the callback before it
            // returns.
            DialogBLL.PickFont(font, new Action<DialogPickFont, DialogResult>((dia, dr) => {
                if (DialogResult.Ok == dr)
                {
                    font = WpfFont.ToSaveJsonString(dia.PickFont);
                }
            }), true);

            // When the dialog is cancelled, this is the unchanged originFont.
            return font;
        }

        /// <summary>
        /// 获取当前颜色值的调色板返回字符串
        /// </summary>
        /// <param name="originColor">原颜色字符串</param>
        /// <returns>当前颜色的字符串数据</returns>
        public string GetWpfColor(string originColor)
        {
            // As with the font picker, the original colour string seeds the dialog and is the
            // value returned if the callback does not run.
            string color = originColor;
            // This callback stores the picked colour's ToString text without looking at the dialog
            // result; callers convert it back with ColorUtils.Convert.
            DialogBLL.PickColorOk(color, new Action<DialogPickColor, DialogResult>((dia, dr) => {
                color = dia.PickColor.color.ToString();
            }), true);

            return color;
        }

        /// <summary>
        /// 刷新全部内容格式
        /// </summary>
        private void RefreshFormatDisplay()
        {
            // Each call below only queues work on the dispatcher, so this method returns before
            // any preview text has changed; the ten updates then run in the order listed.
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
        /// 刷新观众弹幕格式响应结果
        /// </summary>
        private void RefreshAudienceDanmuFormatDisplay()
        {
            // BeginInvoke queues the update on the control's dispatcher, so this can be called
            // from any thread. The template text is read when the queued delegate runs, not when
            // the method is called.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                // The preview shows the template text as converted by
                // AppBLL.ConvertDisplayByFormat; the other nine refresh methods repeat this for
                // their own text box and text block pairs.
                this.AudienceDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.AudienceDanmuShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新主播弹幕格式响应结果
        /// </summary>
        private void RefreshHostDanmuFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.HostDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.HostDanmuShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新全栈管理弹幕格式响应结果
        /// </summary>
        private void RefreshSuperMgrDanmuFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.SuperMgrDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.SuperMgrDanmuShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新房间管理弹幕格式响应结果
        /// </summary>
        private void RefreshRoomMgrDanmuFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.RoomMgrDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.RoomMgrDanmuShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新免费礼物格式响应结果
        /// </summary>
        private void RefreshFreeGiftFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.FreeGiftFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.FreeGiftShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新付费礼物格式响应结果
        /// </summary>
        private void RefreshPayGiftFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.PayGiftFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.PayGiftShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新观众进入直播间格式响应结果
        /// </summary>
        private void RefreshNormalJoinFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.NormalJoinFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.NormalJoinShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新全栈管理进入直播间格式响应结果
        /// </summary>
        private void RefreshSuperMgrJoinFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.SuperMgrJoinFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.SuperMgrJoinShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新关注格式响应结果
        /// </summary>
        private void RefreshFollowFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.FollowFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(this.FollowShowStyleTextBox.Text);
            }));
        }

        /// <summary>
        /// 刷新签到格式响应结果
        /// </summary>
        private void RefreshSignInFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate ()
            {
                this.SignInFormatDisplayTextBLock.Text = AppBLL.ConvertDisplayByFormat(this.SignInShowStyleTextBox.Text);
            }));
        }
        #endregion

        #region 相应事件
        /// <summary>
        /// 切换功能标签
        /// </summary>
        /// <param name="sender">指代Button</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SwitchToFunctionSetButton_Click(object sender, RoutedEventArgs e)
        {
            // The two panels take turns: showing the function panel collapses the style panel, so
            // only one is laid out at a time.
            this.DesktopFunctionStackPanel.Visibility = Visibility.Visible;
            this.DesktopStyleStackPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 外观设置-勾选复选框
        /// </summary>
        /// <param name="sender">指代CheckBox</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SurfaceCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Without a loaded setting, clicks change only the checkbox and nothing is saved.
            if (this.currentSetting == null)
            { return; }

            // The handler is shared by several checkboxes and dispatches by reference comparison
            // with each named control.
            if (sender == this.DanmuListWindowTopmostCheckBox)
            {
                // The cast to bool assumes IsChecked is not null, which holds for two-state
                // checkboxes.
                this.currentSetting.StyleSetting.IsTop = (bool)this.DanmuListWindowTopmostCheckBox.IsChecked;
                SaveSetting();
                return;
            }
            else if (sender == this.DanmuListMouseThroughCheckBox)
            {
                this.currentSetting.StyleSetting.IsMousePenet = (bool)this.DanmuListMouseThroughCheckBox.IsChecked;
                SaveSetting();
                return;
            }
            else if (sender == this.DanmuListBackgroundCheckBox)
            {
                this.currentSetting.StyleSetting.IsBg = (bool)this.DanmuListBackgroundCheckBox.IsChecked;
                SaveSetting();
                return;
            }
            else if (sender == this.DanmuListBorderCheckBox)
            {
                this.currentSetting.StyleSetting.IsFrame = (bool)this.DanmuListBorderCheckBox.IsChecked;
                SaveSetting();
                return;
            }
            else if (sender == this.DanmuListBorderCornerCheckBox)
            {
                this.currentSetting.StyleSetting.IsRound = (bool)this.DanmuListBorderCornerCheckBox.IsChecked;
                SaveSetting();
                return;
            }
        }

        /// <summary>
        /// 外观设置-点选单选框
        /// </summary>
        /// <param name="sender">指代CheckBox</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SurfaceRadioButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentSetting == null)
            { return; }

            // Both radio buttons write both flags from the buttons' current states, so IsLingering
            // and IsDisapplear always match the pair shown on screen.
            if (sender == this.DanmuListStayModeRadioButton)
            {
                this.currentSetting.StyleSetting.IsLingering = (bool)this.DanmuListStayModeRadioButton.IsChecked;
                // By the time Click fires, WPF has already unchecked the other radio button in the
                // group, so reading it gives the new state.
                this.currentSetting.StyleSetting.IsDisapplear = (bool)this.DanmuListDisappearModeRadioButton.IsChecked;
                SaveSetting();

                // Stay mode has no timeout: the seconds box becomes read-only and grey, and the
                // disappear test button is disabled and given the non-clickable style.
                this.DanmuListStayTimeTextBox.IsReadOnly = true;
                this.DanmuListStayTimeTextBox.Background = new SolidColorBrush(ColorUtils.Convert("#FFE0D9D9"));
                this.DanmuListDisappearModeTestButton.IsEnabled = false;
                this.DanmuListDisappearModeTestButton.Style = this.FindResource("ButtonStyle_white_noclick") as Style;
                return;
            }
            else if (sender == this.DanmuListDisappearModeRadioButton)
            {
                this.currentSetting.StyleSetting.IsDisapplear = (bool)this.DanmuListDisappearModeRadioButton.IsChecked;
                this.currentSetting.StyleSetting.IsLingering = (bool)this.DanmuListStayModeRadioButton.IsChecked;
                SaveSetting();

                // Disappear mode makes the seconds box editable and white again and re-enables the
                // test button with its normal style.
                this.DanmuListStayTimeTextBox.IsReadOnly = false;
                this.DanmuListStayTimeTextBox.Background = new SolidColorBrush(Colors.White);
                this.DanmuListDisappearModeTestButton.IsEnabled = true;
                this.DanmuListDisappearModeTestButton.Style = this.FindResource("ButtonStyle_white") as Style;
                return;
            }
        }

        /// <summary>
        /// 外观设置-文本框内容改变
        /// </summary>
        /// <param name="sender">指代TextBox</param>
        /// <param name="e">TextChangedEventArgs</param>
        private void SurfaceTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.currentSetting == null)
            { return; }

            // Each keystroke saves at once: typing 120 into an empty box stores and saves 1, then
            // 12, then 120.
            if (sender == this.DanmuListStayTimeTextBox)
            {
                // Number is the text box's own integer reading of its text; the value is stored as
                // is, with no range check here.
                int seconds = this.DanmuListStayTimeTextBox.Number;
                this.currentSetting.StyleSetting.DisapplearSeconds = seconds;
                SaveSetting();
            }
            else if (sender == this.DanmuListPositionLeftTextBox)
            {
                int left = this.DanmuListPositionLeftTextBox.Number;
                this.currentSetting.StyleSetting.Left = left;
                SaveSetting();
                return;
            }
            else if (sender == this.DanmuListPositionTopTextBox)
            {
                int top = this.DanmuListPositionTopTextBox.Number;
                this.currentSetting.StyleSetting.Top = top;
                SaveSetting();
                return;
            }
        }

        /// <summary>
        /// 外观设置-滑块改变
        /// </summary>
        /// <param name="sender">指代滑块</param>
        /// <param name="e">RoutedPropertyChangedEventArgs</param>
        private void SurfaceSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.currentSetting == null)
            { return; }

            // The slider value is converted through its string form; a fractional value such as
            // 12.5 fails int.TryParse and stores 0, while whole values such as 12 store 12.
            if (sender == this.DanmuListLinesSlider)
            {
                int lines;
                // The return value of TryParse is ignored, so a failed parse saves 0 and the label
                // beside the slider also shows 0.
                int.TryParse(this.DanmuListLinesSlider.Value.ToString(), out lines);
                this.currentSetting.StyleSetting.Lines = lines;
                SaveSetting();
                this.DanmuListLinesTextBlock.Text = lines.ToString();
            }
            else if (sender == this.DanmuListWidthSlider)
            {
                int width;
                int.TryParse(this.DanmuListWidthSlider.Value.ToString(), out width);
                this.currentSetting.StyleSetting.Width = width;
                SaveSetting();
                this.DanmuListWidthTextBlock.Text = width.ToString();
            }
            else if (sender == this.DanmuListOpacitySlider)
            {
                int opaqueness;
                int.TryParse(this.DanmuListOpacitySlider.Value.ToString(), out opaqueness);
                this.currentSetting.StyleSetting.Opaqueness = opaqueness;
                SaveSetting();
                this.DanmuListOpacityTextBlock.Text = opaqueness.ToString();
            }
            else if (sender == this.DanmuListBorderThicknessSlider)
            {
                int thickness;
                int.TryParse(this.DanmuListBorderThicknessSlider.Value.ToString(), out thickness);
                this.currentSetting.StyleSetting.Thickness = thickness;
                SaveSetting();
                this.DanmuListBorderThicknessTextBlock.Text = thickness.ToString();
            }
        }

        /// <summary>
        /// 外观设置-选择按钮
        /// </summary>
        /// <param name="sender">指代Button</param>
        /// <param name="e">RoutedEventArgs</param>
        private void SurfaceSelectButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.currentSetting == null)
            { return; }

            // The colour string returned by the picker is saved first and then converted back to a
            // Color only to repaint the preview rectangle.
            if (sender == this.DanmuListBackgroudColorSelectButton)
            {
                string color = GetWpfColor(this.currentSetting.StyleSetting.BgColor);
                this.currentSetting.StyleSetting.BgColor = color;
                SaveSetting();

                // ColorUtils.Convert turns the stored colour string into a Color for the preview
                // swatch.
                Color colorResult = ColorUtils.Convert(color);
                FillRectangle(this.DanmuListBackgroundColorRectangle, colorResult);
                return;
            }
            else if (sender == this.DanmuListBorderColorSelectButton)
            {
                string color = GetWpfColor(this.currentSetting.StyleSetting.FrameColor);
                this.currentSetting.StyleSetting.FrameColor = color;
                SaveSetting();

                Color colorResult = ColorUtils.Convert(color);
                FillRectangle(this.DanmuListBorderColorRectangle, colorResult);
                return;
            }
            else if (sender == this.DanmuListDisappearModeTestButton)
            {
                // The test button does not touch the settings: it sends a fixed test message,
                // passed through Encrypt.TEXT, to clientProxy.OnReportMessage.
                string reportMessage = Encrypt.TEXT("[小葫芦]：发送了一条测试内容");
                clientProxy.OnReportMessage(reportMessage);
                return;
            }
        }

        /// <summary>
        /// 单词黑名单下拉框选择平台等级改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_SelectionChanged(object sender,SelectionChangedEventArgs e)
        {
            if (sender == this.DanmuRuleMinPlatformLevelComboBox)
            {
                if (this.DanmuRuleMinPlatformLevelComboBox.SelectedValue == null)
                { return; }
                
                // The selected value becomes a level for the client's current platform.
                LevelModel newPlatformLevel = new LevelModel()
                {
                    PlatformId = this.clientProxy.PlatformId,
                    Level = Convert.ToInt32(this.DanmuRuleMinPlatformLevelComboBox.SelectedValue)
                };
                // Clearing before adding leaves exactly one minimum level entry per section, so
                // choosing a level always replaces any earlier platform's entry.
                this.currentSetting.FunctSetting.DanmuSetting.MinLevelList.Clear();
                this.currentSetting.FunctSetting.DanmuSetting.MinLevelList.Add(newPlatformLevel);
                SaveSetting();
                return;
            }
            else if (sender == this.GiftRuleMinPlatformLevelComboBox)
            {
                if (this.GiftRuleMinPlatformLevelComboBox.SelectedValue == null)
                { return; }

                LevelModel newPlatformLevel = new LevelModel()
                {
                    PlatformId = this.clientProxy.PlatformId,
                    Level = Convert.ToInt32(this.GiftRuleMinPlatformLevelComboBox.SelectedValue)
                };
                this.currentSetting.FunctSetting.GiftSetting.MinLevelList.Clear();
                this.currentSetting.FunctSetting.GiftSetting.MinLevelList.Add(newPlatformLevel);
                SaveSetting();
                return;
            }
            else if (sender == this.JoinRuleMinPlatformLevelComboBox)
            {
                if (this.JoinRuleMinPlatformLevelComboBox.SelectedValue == null)
                { return; }

                LevelModel newPlatformLevel = new LevelModel()
                {
                    PlatformId = this.clientProxy.PlatformId,
                    Level = Convert.ToInt32(this.JoinRuleMinPlatformLevelComboBox.SelectedValue)
                };
                this.currentSetting.FunctSetting.JoinSetting.MinLevelList.Clear();
                this.currentSetting.FunctSetting.JoinSetting.MinLevelList.Add(newPlatformLevel);
                SaveSetting();
                return;
            }
            else if (sender == this.FollowRuleMinPlatformLevelComboBox)
            {
                if (this.FollowRuleMinPlatformLevelComboBox.SelectedValue == null)
                { return; }

                LevelModel newPlatformLevel = new LevelModel()
                {
                    PlatformId = this.clientProxy.PlatformId,
                    Level = Convert.ToInt32(this.FollowRuleMinPlatformLevelComboBox.SelectedValue)
                };
                this.currentSetting.FunctSetting.FollowSetting.MinLevelList.Clear();
                this.currentSetting.FunctSetting.FollowSetting.MinLevelList.Add(newPlatformLevel);
                SaveSetting();
                return;
            }
            else if (sender == this.SignInMinPlatformLevelComboBox)
            {
                if (this.SignInMinPlatformLevelComboBox.SelectedValue == null)
                { return; }

                LevelModel newPlatformLevel = new LevelModel()
                {
                    PlatformId = this.clientProxy.PlatformId,
                    Level = Convert.ToInt32(this.SignInMinPlatformLevelComboBox.SelectedValue)
                };
                this.currentSetting.FunctSetting.SignInSetting.MinLevelList.Clear();
                this.currentSetting.FunctSetting.SignInSetting.MinLevelList.Add(newPlatformLevel);
                SaveSetting();
                return;
            }
        }

        /// <summary>
        /// 失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {

            if (sender == this.DanmuListStayTimeTextBox)
            {
                // When a numeric box is left empty, its text is refilled from Number, so the box
                // does not stay blank after it loses focus.
                if (string.IsNullOrEmpty(this.DanmuListStayTimeTextBox.Text))
                { 
                    this.DanmuListStayTimeTextBox.Text = Convert.ToString(this.DanmuListStayTimeTextBox.Number);
                }
            }
            else if (sender == this.DanmuListPositionLeftTextBox)
            {
                if(string.IsNullOrEmpty(this.DanmuListPositionLeftTextBox.Text))
                {
                    this.DanmuListPositionLeftTextBox.Text = Convert.ToString(this.DanmuListPositionLeftTextBox.Number);
                }
            }
            else if (sender == this.DanmuListPositionTopTextBox)
            {
                if (string.IsNullOrEmpty(this.DanmuListPositionTopTextBox.Text))
                {
                    this.DanmuListPositionTopTextBox.Text = Convert.ToString(this.DanmuListPositionTopTextBox.Number);
                }
            }
            else if (sender == this.DanmuLengthTextBox)
            {
                if (string.IsNullOrEmpty(this.DanmuLengthTextBox.Text))
                {
                    this.DanmuLengthTextBox.Text = Convert.ToString(this.DanmuLengthTextBox.Number);
                }
            }
            else if(sender == this.PayGiftValueTextBox)
            {
                if (string.IsNullOrEmpty(this.PayGiftValueTextBox.Text))
                {
                    this.PayGiftValueTextBox.Text = Convert.ToString(this.PayGiftValueTextBox.Number);
                }
            }
        }

        /// <summary>
        /// 导入和导出文件
        /// </summary>
        /// <param name="sender">指代Button</param>
        /// <param name="e">RoutedEventArgs</param>
        private void ImportAndExportButton_Click(object sender,RoutedEventArgs e)
        {
            // The imported text goes straight into the filter words box; it is not saved from this
            // handler.
            if(sender == this.FilterWordsImportButton)
            {
                string importResult = FileIO.GetImportTxt();
                if (string.IsNullOrEmpty(importResult))
                { return; }

                #region 检测文件大小必须小于1m
                // The size is measured in characters, in units of 1024 and rounded: 1,048,576
                // characters gives 1024 and is accepted, while 1,050,112 gives 1025 and is
                // rejected with a warning.
                var ks = Math.Round(importResult.Length / 1024.00);
                if (ks > 1024)
                {
                    //提示信息太大
                    DialogBLL.Warning("文件大小不能大于1M", "警告", true);
                    return;
                }
                #endregion

                // Only the exact Environment.NewLine sequence is removed, joining the lines into
                // one string; any other line break characters are left in the text.
                importResult = importResult.Replace(Environment.NewLine, string.Empty);
                this.DanmuRuleFilterWordsTextBox.Text = importResult;

            }
            else if(sender == this.FilterWordsExportButton)
            {
                // Whitespace-only content counts as empty after Trim, so no export file is written
                // for it.
                string content = this.DanmuRuleFilterWordsTextBox.Text.Trim();
                if (string.IsNullOrEmpty(content))
                { return; }

                FileIO.ExportTxt(content);
            } 
        }

        /// <summary>
        /// 屏蔽Tab键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">KeyEventArgs</param>
        private void DesktopKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Tab as handled stops WPF from moving keyboard focus when the key is pressed;
            // all other keys pass through.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }
        }
        #endregion
    }
}
