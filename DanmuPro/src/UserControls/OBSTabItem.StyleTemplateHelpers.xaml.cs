/*
 * Partial code-behind for the OBS overlay tab's style settings. It handles color and template
 * pickers, list position, the background, frame and split-line layers, and the previews of the
 * message formats. Every change goes into currentSetting. SaveSetting then writes currentSetting
 * into the shared settings list, found by tabItemName, and persists the whole list.
 * AppBLL.SendUpdateModelJson then pushes the changed key for this tab's tabItemGuid to the
 * overlay. Preview text updates are queued on the Dispatcher, so they apply later on the UI
 * thread.
 */
using System;
using System.Text;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Calabash.Dialog;
using CalabashTools;
using DanmuPro.Conf;
using DanmuPro.BLL;
using DanmuPro.Model;
using static DanmuPro.Model.ObsJsonModel;
using CalabashTools.Login;
using DanmuPro.Market.Cache;
using DanmuPro.Market;
using CalabashFont;
using Type = DanmuPro.Model.ObsJsonModel.Type;

namespace DanmuPro.UserControls
{
    /// <summary>
    /// OBSTabItem.xaml 的交互逻辑
    /// </summary>
    public partial class OBSTabItem : UserControl
    {
        /// <summary>
        /// Raised by the preview button with no arguments. It is only invoked when at least one
        /// handler is attached.
        /// </summary>
        internal event PreviewAnimiation OnPreviewAnimiation;

        #region 样式设置 - 颜色选择
        /// <summary>
        /// Each branch follows the same order. It opens the color dialog seeded with the stored
        /// color, stores the result, persists it and repaints that option's swatch. It pushes a
        /// live overlay update only when that layer's enable flag is on, so a disabled layer keeps
        /// its new color saved but not shown.
        /// </summary>
        private void StyleColorSelectButton_Click(object sender, RoutedEventArgs e)
        {
            // No tab setting is bound yet, so there is nothing to edit or save.
            if (null == currentSetting) { return; }

            if (sender == DanmuListBackgroundColorSelectButton)
            {
                string color = GetWpfColor(currentSetting.StyleSetting.ListBgColor);
                Color mediaColor = ColorUtils.Convert(color);
                currentSetting.StyleSetting.ListBgColor = color;
                SaveSetting();
                FillRectangle(DanmuListBackgroundRectangle, mediaColor);
                // UpdateListBackground folds the opacity into the alpha channel and saves a second
                // time. The value persisted here is therefore replaced again when the layer is
                // enabled.
                if (true == currentSetting.StyleSetting.IsListBg) { UpdateListBackground(); }
            }
            else if(sender == DanmuListBorderColorSelectButton)
            {
                string color = GetWpfColor(currentSetting.StyleSetting.ListFrameColor);
                Color mediaColor = ColorUtils.Convert(color);
                currentSetting.StyleSetting.ListFrameColor = color;
                SaveSetting();
                FillRectangle(DanmuListBorderRectangle, mediaColor);
                if (true == currentSetting.StyleSetting.IsListFrame) { UpdateListFrameBackground(); }
            }
            else if (sender == DanmuItemBackgroundColorSelectButton)
            {
                string color = GetWpfColor(currentSetting.StyleSetting.ItemBgColor);
                Color mediaColor = ColorUtils.Convert(color);
                currentSetting.StyleSetting.ItemBgColor = color;
                SaveSetting();
                FillRectangle(DanmuItemBackgroundRectangle, mediaColor);
                if (true == currentSetting.StyleSetting.IsItemBg) { UpdateItemBackground(); }
            }
            else if (sender == DanmuItemBorderColorSelectButton)
            {
                string color = GetWpfColor(currentSetting.StyleSetting.ItemFrameColor);
                Color mediaColor = ColorUtils.Convert(color);
                currentSetting.StyleSetting.ItemFrameColor = color;
                SaveSetting();
                FillRectangle(DanmuItemBorderRectangle, mediaColor);
                if (true == currentSetting.StyleSetting.IsItemFrame) { UpdateItemFrameBackground(); }
            }
            else if (sender == DanmuSplitLineColorSelectButton)
            {
                string color = GetWpfColor(currentSetting.StyleSetting.SplitLineColor);
                Color mediaColor = ColorUtils.Convert(color);
                currentSetting.StyleSetting.SplitLineColor = color;
                SaveSetting();
                FillRectangle(DanmuSplitLineRectangle, mediaColor);
                if (true == currentSetting.StyleSetting.IsSplitLine) { UpdateSplitLine(); }
            }
        }
        #endregion

        #region 样式设置 - 模板化

        private void ModelChange_Click(object sender, RoutedEventArgs e)
        {
            // Opening the chooser needs a current template id to preselect, so an empty id leaves
            // the button inert.
            if (null == currentSetting || null == currentSetting.StyleSetting || String.IsNullOrEmpty(currentSetting.StyleSetting.Template))
            {
                return;
            }
            // The window receives the same LoginProxy, LocalTemplate and UserChosen instances this
            // control holds. Anything it records in them is visible here afterwards.
            OBSTemplateSelectWindow window = new OBSTemplateSelectWindow(currentSetting.StyleSetting.Template, settings);
            window.LoginProxy = this.LoginProxy;
            window.LocalTemplate = this.LocalTemplate;
            window.UserChosen = this.UserChosen;
            window.OnTemplateChosen += delegate(Object sender1, String templete)
            {
                // Records the choice under the logged-in user's id. This dereferences
                // LoginUserInfo, so it runs only when a user is logged in.
                UserChosen.Add(LoginProxy.LoginUserInfo.UserId, templete);
                // 选取模板并关闭窗口时，更新
                currentSetting.StyleSetting.Template = String.IsNullOrEmpty(templete) ? DanmuConfig.DEFAULT_TEMPLETE : templete;
                currentSetting.StyleSetting.Framework = DanmuPro.Model.Storage.TemplateFrameworkMap.Instance().FindFrameworkByID(templete);
                SaveSetting();
                AppBLL.CopyTempleteFolder(templete);
                var t_name = ObsBLL.GetTempleteNameById(templete);
                // When no name is found for the id, the label shows the custom marker text instead
                // of staying blank.
                RefreshCurrentTemplateTextBlock(String.IsNullOrEmpty(t_name) ? CalabashTools.Encrypt.TEXT("自定义") : t_name);
                // Sends a template-change message (change_t) rather than a plain update, after the
                // setting and template folder are already in place.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("list.templete"), tabItemGuid, Type.change_t);
                if (null != currentSetting)
                {
                    SaveSetting();
                }
            };
            // Modal. OnTemplateChosen runs while the dialog is still open, once per choice the
            // window reports.
            window.ShowDialog();
        }

        #endregion

        #region 样式设置 - 预览动画

        private void PreviewButton_Click(object sender, RoutedEventArgs e)
        {
            if (null != OnPreviewAnimiation)
            {
                OnPreviewAnimiation();
            }
        }

        #endregion

        #region 样式设置 - 弹幕列表位置/大小
        /// <summary>
        /// Seeds the position window with the numbers currently in the two text boxes. On confirm
        /// it writes the picked point back into those boxes, and SavePosition then reads them again
        /// as integers.
        /// </summary>
        private void DanmuListPositionSelectButton_Click(object sender, RoutedEventArgs e)
        {
            double left = DanmuListPositionLeftTextBox.Number;
            double top = DanmuListPositionTopTextBox.Number;
            PositionSizeWindow newSetting = new PositionSizeWindow()
                .ReLeft(left)
                .ReTop(top);
            newSetting.OnConfirmButtonClick += delegate(System.Windows.Point p)
            {
                ConsoleBLL.WriteLine(String.Format("Point: {0} , {1}", p.X, p.Y), ConsoleColor.DarkMagenta);
                DanmuListPositionLeftTextBox.Text = (p.X).ToString();
                DanmuListPositionTopTextBox.Text = (p.Y).ToString();
                // Persists the position only after both boxes hold the new values, because
                // SavePosition reads them from the text boxes.
                SavePosition();
            };

            newSetting.OnCancelButtonClick += delegate()
            {
                ConsoleBLL.WriteLine(Encrypt.TEXT("Cancel"), ConsoleColor.Magenta);
            };
            newSetting.ShowDialog();
        }

        /// <summary>
        /// Compares the box values with the stored Left/Top and does nothing when both are
        /// unchanged. This avoids redundant saves and overlay messages.
        /// </summary>
        private void SavePosition()
        {
            if (null == currentSetting) { return; }
            int left = DanmuListPositionLeftTextBox.Number;
            int top = DanmuListPositionTopTextBox.Number;

            if (left != currentSetting.StyleSetting.Left || top != currentSetting.StyleSetting.Top)
            {
                currentSetting.StyleSetting.Left = left;
                currentSetting.StyleSetting.Top = top;
                SaveSetting();
                // Left and top are sent as two separate update messages, left first.
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("left"), tabItemGuid, Type.update);
                AppBLL.SendUpdateModelJson(Encrypt.TEXT("top"), tabItemGuid, Type.update);
            }
        }
        #endregion

        #region 样式设置 - 弹幕列表背景图层
        /// <summary>
        /// Converts the stored percentage opacity into the alpha byte of the list background color.
        /// For example, opacity 50 gives 255 * 50 / 100 = 127.5, and the byte cast truncates that
        /// to 127. It then stores the color with that alpha in place of the old one.
        /// </summary>
        private void UpdateListBackground()
        {
            int opacity = currentSetting.StyleSetting.ListBgOpacity;
            Color color = ColorUtils.Convert(currentSetting.StyleSetting.ListBgColor);
            color.A = (byte)(255 * opacity / 100d);

            // WPF's Color.ToString yields the #AARRGGBB form, so the saved string carries the
            // alpha.
            string strColor = color.ToString();
            currentSetting.StyleSetting.ListBgColor = strColor;
            SaveSetting();
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("bg.backgroundSplitForWScolor"), tabItemGuid, Type.update);
        }

        /// <summary>
        /// Only notifies the overlay. The frame color itself was already saved by the caller.
        /// </summary>
        private void UpdateListFrameBackground()
        {
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("frame.is_round"), tabItemGuid, Type.update);
        }
        #endregion

        #region 样式设置 - 单条弹幕图层配置
        /// <summary>
        /// Same alpha folding as UpdateListBackground, but for the per-item background color and
        /// opacity.
        /// </summary>
        private void UpdateItemBackground()
        {
            int opacity = currentSetting.StyleSetting.ItemBgOpacity;
            Color color = ColorUtils.Convert(currentSetting.StyleSetting.ItemBgColor);
            color.A = (byte)(255 * opacity / 100d);

            string strColor = color.ToString();
            currentSetting.StyleSetting.ItemBgColor = strColor;
            SaveSetting();
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("bar_bg.backgroundSplitForWScolor"), tabItemGuid, Type.update);
        }

        private void UpdateItemFrameBackground()
        {
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("bar_frame.is_bar_round"), tabItemGuid, Type.update);
        }

        /// <summary>
        /// Pushes the item animation speed key to the overlay without changing any stored value.
        /// </summary>
        private void UpdateItemAnim()
        {
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("bar_anim.speed"), tabItemGuid, Type.update);
        }

        private void UpdateSplitLine()
        {
            AppBLL.SendUpdateModelJson(Encrypt.TEXT("split_line.backgroundSplitForWScolor"), tabItemGuid, Type.update);
        }

        #endregion

        #region LostFocus
        /// <summary>
        /// When a numeric box is left empty, its text is refilled from the box's Number value, so
        /// it never stays blank after losing focus.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender == DanmuListPositionLeftTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionLeftTextBox.Text))
                {
                    DanmuListPositionLeftTextBox.Text = Convert.ToString(DanmuListPositionLeftTextBox.Number);
                }
            }
            else if (sender == DanmuListPositionTopTextBox)
            {
                if (string.IsNullOrEmpty(DanmuListPositionTopTextBox.Text))
                {
                    DanmuListPositionTopTextBox.Text = Convert.ToString(DanmuListPositionTopTextBox.Number);
                }
            }
            else if (sender == DanmuLengthTextBox)
            {
                if (string.IsNullOrEmpty(DanmuLengthTextBox.Text))
                {
                    DanmuLengthTextBox.Text = Convert.ToString(DanmuLengthTextBox.Number);
                }
            }
            else if (sender == PayGiftValueTextBox)
            {
                if (string.IsNullOrEmpty(PayGiftValueTextBox.Text))
                {
                    PayGiftValueTextBox.Text = Convert.ToString(PayGiftValueTextBox.Number);
                }
            }
        }
        #endregion

        #region 字体颜色设置
        /// <summary>
        /// Finds this tab's entry in the saved overlay list by tab name. Returns -1 when the
        /// list is missing or empty, or when no entry has this tab's name.
        /// </summary>
        private int FindListIndex()
        {
            if (null == settings || null == settings.obsSetting || null == settings.obsSetting.obsListSetting || null == settings.obsSetting.obsListSetting.list
                || 0 == settings.obsSetting.obsListSetting.list.Count)
            {
                return -1;
            }
            int result = -1;
            // The first entry whose Name equals tabItemName wins. A later entry with the same name
            // is never matched.
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++)
            {
                if (tabItemName.Equals(settings.obsSetting.obsListSetting.list[i].Name))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces this tab's entry in the shared list with currentSetting and persists the whole
        /// list as JSON. When FindListIndex returns -1, nothing is saved and no error is raised.
        /// </summary>
        private void SaveSetting()
        {
            int currentIndex = FindListIndex();
            if (currentIndex != -1)
            {
                // The stored entry's IsStarting and IsSelfStarting are copied onto currentSetting
                // first. Replacing the entry then keeps those two flags as the list had them,
                // rather than this tab's copy of them.
                currentSetting.IsStarting = settings.obsSetting.obsListSetting.list[currentIndex].IsStarting;
                currentSetting.IsSelfStarting = settings.obsSetting.obsListSetting.list[currentIndex].IsSelfStarting;
                settings.obsSetting.obsListSetting.list[currentIndex] = currentSetting;
                settings.SaveOBSList(settings.obsSetting.obsListSetting.ToJson());
            }
        }

        /// <summary>
        /// 生成矩形图像
        /// </summary>
        /// <param name="rectangle">矩形对象</param>
        /// <param name="color">颜色值</param>
        private void FillRectangle(Rectangle rectangle, Color color)
        {
            // A missing rectangle is skipped, so callers need no null check.
            if (null == rectangle) { return; }
            rectangle.Fill = new SolidColorBrush(color);
        }

        #region 字体颜色
        /// <summary>
        /// Returns originFont unchanged unless the dialog callback reports OK. The result reflects
        /// the pick only if the callback has run by the time PickFont returns.
        /// </summary>
        public string GetWpfFont(string originFont)
        {
            var font = originFont;
            DialogBLL.PickFont(font, delegate(DialogPickFont dia, DialogResult dr)
            {
                if (DialogResult.OK == dr)
                {
                    // Stores the picked font in the JSON string form used for saving, not as a
                    // font object.
                    font = CalabashFont.WpfFont.ToSaveJsonString(dia.PickFont);
                }
            }, true);
            return font;
        }

        /// <summary>
        /// Returns originColor unless the callback runs. The callback does not look at dr, so any
        /// invocation replaces the color with the dialog's current pick.
        /// </summary>
        public string GetWpfColor(string originColor)
        {
            var color = originColor;
            DialogBLL.PickColorOk(color, delegate(DialogPickColor dia, DialogResult dr)
            {
                color = dia.PickColor.color.ToString();
            }, true);
            return color;
        }
        #endregion
        #endregion

        #region 刷新
        // RefreshCurrentTemplateTextBlock
        // RefreshFormatDisplay
        //    |
        //    \-- RefreshAudienceDanmuFormatDisplay
        //    \-- RefreshHostDanmuFormatDisplay
        //    \-- RefreshSuperMgrDanmuFormatDisplay
        //    \-- RefreshRoomMgrDanmuFormatDisplay
        //    \-- RefreshFreeGiftFormatDisplay
        //    \-- RefreshPayGiftFormatDisplay
        //    \-- RefreshNormalJoinFormatDisplay
        //    \-- RefreshSuperMgrJoinFormatDisplay
        //    \-- RefreshFollowFormatDisplay
        //    \-- RefreshSignInFormatDisplay



        private void RefreshCurrentTemplateTextBlock()
        {
            // Looks up the display name of the stored template id and falls back to the custom
            // marker text when none is found.
            var t_name = ObsBLL.GetTempleteNameById(currentSetting.StyleSetting.Template);
            RefreshCurrentTemplateTextBlock(String.IsNullOrEmpty(t_name) ? CalabashTools.Encrypt.TEXT("自定义") : t_name);
        }

        private void RefreshCurrentTemplateTextBlock(string templeteName)
        {
            // BeginInvoke queues the assignment on the UI thread and returns at once. The label
            // changes only after this call, but it can be called from any thread.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                CurrentTemplateTextBlock.Text = templeteName;
            });
        }

        /// <summary>
        /// Queues ten independent preview updates. Each reads its format text box when its queued
        /// delegate runs on the UI thread, not when this method is called.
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

        private void RefreshAudienceDanmuFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                // The preview shows the format text after AppBLL.ConvertDisplayByFormat has
                // rendered it. The remaining refresh methods follow this same pattern for their
                // own box and preview.
                AudienceDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(AudienceDanmuShowStyleTextBox.Text);
            });
        }

        private void RefreshHostDanmuFormatDisplay()
        { 
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                HostDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(HostDanmuShowStyleTextBox.Text);
            });
        }

        private void RefreshSuperMgrDanmuFormatDisplay()
        { 
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                SuperMgrDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(SuperMgrDanmuShowStyleTextBox.Text);
            });
        }

        private void RefreshRoomMgrDanmuFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                RoomMgrDanmuFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(RoomMgrDanmuShowStyleTextBlock.Text);
            });
            
        }

        private void RefreshFreeGiftFormatDisplay()
        { 
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                FreeGiftFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(FreeGiftShowStyleTextBox.Text);
            });
        }

        private void RefreshPayGiftFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                PayGiftFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(PayGiftShowStyleTextBox.Text);
            });
        }

        private void RefreshNormalJoinFormatDisplay()
        { 
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                NormalJoinFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(NormalJoinShowStyleTextBox.Text);
            });
        }

        private void RefreshSuperMgrJoinFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
            delegate
            {
                SuperMgrJoinFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(SuperMgrJoinShowStyleTextBox.Text);
            });
        }

        private void RefreshFollowFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
           delegate
           {
               FollowFormatDisplayTextBlock.Text = AppBLL.ConvertDisplayByFormat(FollowShowStyleTextBox.Text);
           });
        }
        private void RefreshSignInFormatDisplay()
        {
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)
           delegate
           {
               SignInFormatDisplayTextBLock.Text = AppBLL.ConvertDisplayByFormat(SignInShowStyleTextBox.Text);
           });
        }

        #endregion

        #region 选项卡支持
        /// <summary>
        /// 按下 TAB健，转移至下一焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Marks Tab as handled so it goes no further through this key event, and returns
            // early.
            if (e.Key == Key.Tab)
            {
                e.Handled = true;
                return;
            }
        }
        #endregion
    }
}
