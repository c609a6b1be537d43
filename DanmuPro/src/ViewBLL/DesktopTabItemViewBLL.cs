/*
 * Connects the controls of a settings tab to the danmu window that the tab configures. Each click,
 * slider move or loss of focus copies the control's value into a settings object and then pushes
 * it to the live window. Desktop tabs find their model on every event by matching the tab's Guid
 * against the handler's show list through GetDanmuShowModel, so a tab whose model has gone does
 * nothing. Tycoon tabs use the handler's single danmuShow directly. Each Init method subscribes
 * with +=, so calling one twice for the same control makes every event run its handler twice.
 */
using System.Collections.Generic;
using System.Windows;
using DanmuPro.Handler;
using DanmuPro.UserControls;

namespace DanmuPro.ViewBLL
{
    /// <summary>
    /// Holds no state of its own. All state lives in the controls, in the handlers' models and in
    /// the settings objects that the lambdas capture or look up when an event fires.
    /// </summary>
    class DesktopTabItemViewBLL
    {
        /// <summary>
        /// Finds the show model whose desktopSetting.Guid equals the tab's tabItemGuid. It scans
        /// the list linearly from index 0 and returns the first match. If two entries share a Guid,
        /// the earlier one wins; an empty list or no match gives null. Every desktop handler below
        /// calls this afresh on each event instead of caching the result, so the lookup follows
        /// whatever the handler's list holds at that moment.
        /// </summary>
        public static DeskdalneLorShowModel GetDanmuShowModel(TabItemControl tabItemControl, DeskdalneLorListHandler handler)
        {
            // Null arguments give null, which every caller below treats as nothing to update.
            if (tabItemControl == null || handler == null)
            {
                return null;
            }
            // Assigning a List<T> copies the reference, not the list, so the scan reads the
            // handler's current contents.
            List<DeskdalneLorShowModel> DanmuShowList = handler.danmuShowList;
            DeskdalneLorShowModel targetModel = null;
            for (int i = 0; i < DanmuShowList.Count; i++)
            {
                // For example, with three models whose Guids are A, B and C and a tab Guid of B,
                // the loop matches at i = 1, returns the second model and never looks at C.
                if (DanmuShowList[i].desktopSetting.Guid == tabItemControl.tabItemGuid)
                {
                    targetModel = DanmuShowList[i];
                    break;
                }
            }
            // Still null here when no entry matched, including when the list has no entries.
            return targetModel;
        }

        /// <summary>
        /// Subscribes the window-look controls of a desktop tab: topmost, clear, mouse-through, the
        /// two size sliders, the background group, the border group and the two position boxes. The
        /// lambdas capture tabItemControl and handler, not the model, and resolve the model per
        /// event, so replacing or removing the list entry takes effect without rewiring.
        /// </summary>
        public static void InitDesktopTabItemControlStyleEvent(TabItemControl tabItemControl, DeskdalneLorListHandler handler)
        {
            // Returning here leaves every control of this tab unsubscribed.
            if (tabItemControl == null || handler == null)
            {
                return;
            }

            // A WPF CheckBox raises Click after it has toggled IsChecked, so reading IsChecked
            // inside this handler gives the new state, not the old one.
            tabItemControl.DanmuListWindowTopmostCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                // A null model means no entry in the show list carries this tab's Guid any more,
                // so the click is ignored. The same guard repeats in every desktop handler below.
                if (targetModel == null)
                {
                    return;
                }

                // The flag goes straight to the window; this handler writes nothing into
                // StyleSetting.
                bool isCheck = tabItemControl.DanmuListWindowTopmostCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.WindowTopmost(isCheck);
            };

            // Clearing acts on the window's displayed list only; no setting field is touched.
            tabItemControl.DanmuListClearButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.danmuListWindow.ClearDanmuList();
            };

            tabItemControl.DanmuListMouseThroughCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The topmost box is read at the same moment and passed along, so the
                // mouse-through call receives both current flags even though only the
                // mouse-through box was clicked.
                bool mouseThrough = tabItemControl.DanmuListMouseThroughCheckBox.IsChecked.Value;
                bool isTopmost = tabItemControl.DanmuListWindowTopmostCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.WindowMouseThrough(mouseThrough, isTopmost);
            };

            // ValueChanged fires on every change of Value, including changes made from code, so
            // giving the slider a value after this wiring also resizes the window.
            tabItemControl.DanmuListLinesSlider.ValueChanged += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The cast truncates the slider's double toward zero, so 7.9 reaches
                // ChangedWindowHeight as 7. The value is passed straight to the window without
                // being stored in StyleSetting here.
                targetModel.danmuListWindow.ChangedWindowHeight((int)tabItemControl.DanmuListLinesSlider.Value);
            };

            tabItemControl.DanmuListWidthSlider.ValueChanged += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // Truncated in the same way as the height: a slider value of 420.6 is passed as
                // 420.
                int Width = (int)tabItemControl.DanmuListWidthSlider.Value;
                targetModel.danmuListWindow.ChangedWindowWidth(Width);
            };

            // The background flag, colour and opacity each write their own StyleSetting field and
            // then call the same ChangedBackGround with the whole model. The field is written
            // first, so the model passed in already holds the new value.
            tabItemControl.DanmuListBackgroundCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                bool bg = tabItemControl.DanmuListBackgroundCheckBox.IsChecked.Value;
                targetModel.desktopSetting.StyleSetting.IsBg = bg;
                DanmuListWindowViewBLL.ChangedBackGround(targetModel);
            };

            tabItemControl.DanmuListBackgroudColorSelectButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // ToString on the rectangle's Fill gives its text form; for a SolidColorBrush that
                // is the colour as #AARRGGBB. Whatever Fill the rectangle holds when this Click is
                // handled is what gets stored.
                string bgColor = tabItemControl.DanmuListBackgroundColorRectangle.Fill.ToString();
                targetModel.desktopSetting.StyleSetting.BgColor = bgColor;
                DanmuListWindowViewBLL.ChangedBackGround(targetModel);
            };

            tabItemControl.DanmuListOpacitySlider.ValueChanged += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // Truncated to int before it is stored, so 55.5 becomes an Opaqueness of 55. The
                // slider's own Minimum and Maximum are the only bounds on this value.
                int opaqueness = (int)tabItemControl.DanmuListOpacitySlider.Value;
                targetModel.desktopSetting.StyleSetting.Opaqueness = opaqueness;
                DanmuListWindowViewBLL.ChangedBackGround(targetModel);
            };

            // The four border controls mirror the background group. Each writes one StyleSetting
            // field (IsFrame, FrameColor, Thickness or IsRound) and then calls ChangedBorder with
            // the model.
            tabItemControl.DanmuListBorderCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                bool border = tabItemControl.DanmuListBorderCheckBox.IsChecked.Value;
                targetModel.desktopSetting.StyleSetting.IsFrame = border;
                DanmuListWindowViewBLL.ChangedBorder(targetModel);
            };

            tabItemControl.DanmuListBorderColorSelectButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // Read from the border rectangle, not the background one, into FrameColor.
                string borderColor = tabItemControl.DanmuListBorderColorRectangle.Fill.ToString();
                targetModel.desktopSetting.StyleSetting.FrameColor = borderColor;
                DanmuListWindowViewBLL.ChangedBorder(targetModel);
            };

            tabItemControl.DanmuListBorderThicknessSlider.ValueChanged += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // Truncated like the other sliders: 2.9 gives a thickness of 2.
                int thickness = (int)tabItemControl.DanmuListBorderThicknessSlider.Value;
                targetModel.desktopSetting.StyleSetting.Thickness = (int)thickness;
                DanmuListWindowViewBLL.ChangedBorder(targetModel);
            };

            tabItemControl.DanmuListBorderCornerCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                bool round = tabItemControl.DanmuListBorderCornerCheckBox.IsChecked.Value;
                targetModel.desktopSetting.StyleSetting.IsRound = round;
                DanmuListWindowViewBLL.ChangedBorder(targetModel);
            };

            // Position is committed on LostFocus, not per keystroke, so a typed Left takes effect
            // only once focus leaves the box.
            tabItemControl.DanmuListPositionLeftTextBox.LostFocus += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The box's Number is written to StyleSetting.Left before
                // OnDanmuListWindowLeftChanged runs, because that call receives only the model.
                int left = tabItemControl.DanmuListPositionLeftTextBox.Number;
                targetModel.desktopSetting.StyleSetting.Left = left;
                DanmuListWindowViewBLL.OnDanmuListWindowLeftChanged(targetModel);
            };

            // Top works like Left but calls OnDanmuListWindowTopChanged. The two coordinates are
            // committed separately, each when its own box loses focus.
            tabItemControl.DanmuListPositionTopTextBox.LostFocus += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                int top = tabItemControl.DanmuListPositionTopTextBox.Number;
                targetModel.desktopSetting.StyleSetting.Top = top;
                DanmuListWindowViewBLL.OnDanmuListWindowTopChanged(targetModel);
            };
        }

        /// <summary>
        /// Subscribes the info-panel controls of a desktop tab. Each handler writes one field of
        /// desktopSetting.FunctSetting.InfoSetting and then rebinds only the section that field
        /// belongs to. Room controls call BindIsRoomInfoStyle, PC controls call BindIsPCInfoStyle,
        /// OBS controls call BindIsOBSInfoStyle and session-stat controls call
        /// BindIsCalabashInfoStyle. The two InfoMenu events switch the whole area on or off.
        /// </summary>
        public static void InitDesktopTabItemControlFuncInfoEvent(TabItemControl tabItemControl, DeskdalneLorListHandler handler)
        {
            if (tabItemControl == null || handler == null)
            {
                return;
            }

            // The font buttons of all four sections read the same tabItemControl.font at click
            // time. Each copies that string into its own section's field: RoomFont, PCFont,
            // ObsFont or ValvozoFont.
            tabItemControl.RoomInfoFontStyleSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                string font = tabItemControl.font;
                targetModel.desktopSetting.FunctSetting.InfoSetting.RoomFont = font;
                // The Bind call receives the whole desktopSetting, not the changed value. The
                // field is written on the line before, so the object passed in already carries the
                // new font.
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoFontColorSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // Stores the string form of the info font rectangle's Fill as RoomColor.
                targetModel.desktopSetting.FunctSetting.InfoSetting.RoomColor = tabItemControl.InfoFontColorStyleRectangle.Fill.ToString();
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            // Stores IsRoom, the switch for the room section as a whole. The counter boxes below
            // keep their own flags and write them whatever IsRoom is set to.
            tabItemControl.RoomInfoCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsRoom = tabItemControl.RoomInfoCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            // Stores IsNumberDetail. The gift count box just below stores the separate flag
            // IsNumberGift, so the two can differ.
            tabItemControl.RoomInfoGiftCountShowDetailsCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsNumberDetail = tabItemControl.RoomInfoGiftCountShowDetailsCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoGiftCountCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsNumberGift = tabItemControl.RoomInfoGiftCountCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            // The audience, follow, guard, noble, fans and other boxes each map to a single flag.
            // These are IsNumberAudi, IsNumberFollow, IsGuard, IsLord, IsFans and IsOthers, and
            // each rebinds only the room section.
            tabItemControl.RoomInfoAudienceCountCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsNumberAudi = tabItemControl.RoomInfoAudienceCountCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoFollowCountCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsNumberFollow = tabItemControl.RoomInfoFollowCountCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoGuardCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsGuard = tabItemControl.RoomInfoGuardCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoNobleCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The noble box writes IsLord. The control name and the field name differ, so
                // trace this one by the field name.
                targetModel.desktopSetting.FunctSetting.InfoSetting.IsLord = tabItemControl.RoomInfoNobleCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoFansCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsFans = tabItemControl.RoomInfoFansCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.RoomInfoOtherCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsOthers = tabItemControl.RoomInfoOtherCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
            };

            // Stores IsPC, the switch for the PC section. The CPU and memory boxes below store
            // IsCpuRate and IsMemoryRate, and all three rebind only the PC section.
            tabItemControl.PCInfoCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsPC = tabItemControl.PCInfoCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.PCInfoCpuPersentCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsCpuRate = tabItemControl.PCInfoCpuPersentCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.PCInfoMemoryPersentCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsMemoryRate = tabItemControl.PCInfoMemoryPersentCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.PCInfoFontStyleSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                string font = tabItemControl.font;
                targetModel.desktopSetting.FunctSetting.InfoSetting.PCFont = font;
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.PCInfoFontColorSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The font colour and the warning colour come from two different rectangles,
                // PCFontColorRectangle and PCWarnColorRectangle, and are stored as PCColor and
                // PCWarningColor.
                targetModel.desktopSetting.FunctSetting.InfoSetting.PCColor = tabItemControl.PCFontColorRectangle.Fill.ToString();
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.PCInfoWarningColorSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.PCWarningColor = tabItemControl.PCWarnColorRectangle.Fill.ToString();
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
            };

            // Stores IsObs for the OBS section. The frame, FPS and KBPS boxes below store
            // IsFrameLoss, IsFPS and IsBitrate. The font, colour and warning-colour buttons follow
            // the PC pattern using the Obs-prefixed fields.
            tabItemControl.OBSInfoCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsObs = tabItemControl.OBSInfoCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.OBSInfoFontStyleSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                string font = tabItemControl.font;
                targetModel.desktopSetting.FunctSetting.InfoSetting.ObsFont = font;
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.OBSInfoFontColorSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.ObsColor = tabItemControl.OBSFontColorRectangle.Fill.ToString();
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.OBSInfoWarningColorSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // Reads OBSWarnColorRectangle, which is separate from OBSFontColorRectangle, so
                // the two colours are set independently.
                targetModel.desktopSetting.FunctSetting.InfoSetting.ObsWarningColor = tabItemControl.OBSWarnColorRectangle.Fill.ToString();
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.OBSInfoFrameCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The frame box writes IsFrameLoss; the control name does not match the field name
                // here either.
                targetModel.desktopSetting.FunctSetting.InfoSetting.IsFrameLoss = tabItemControl.OBSInfoFrameCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.OBSInfoFPSCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsFPS = tabItemControl.OBSInfoFPSCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.OBSInfoKBPSCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsBitrate = tabItemControl.OBSInfoKBPSCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
            };

            // Session stat options are stored in the Valvozo fields and rebind only the Calabash
            // panel.
            tabItemControl.CalabashInfoCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozo = tabItemControl.CalabashInfoCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            // Starting duration maps to IsValvozoStartSecond and current time maps to
            // IsValvozoStampNow.
            tabItemControl.CalabashInfoStartingDurationCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = tabItemControl.CalabashInfoStartingDurationCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoCurrentTimeCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoStampNow = tabItemControl.CalabashInfoCurrentTimeCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoDanmuCountCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The danmu count and gift count boxes store IsValvozoNumberDanmu and
                // IsValvozoNumberGift. The latter is separate from the room section's
                // IsNumberGift, although both controls are named for gift counts.
                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = tabItemControl.CalabashInfoDanmuCountCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoGiftCountCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = tabItemControl.CalabashInfoGiftCountCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoNewFollowCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The new-follow box stores IsValvozoNewFollow, not the room section's
                // IsNumberFollow.
                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoNewFollow = tabItemControl.CalabashInfoNewFollowCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoSpeakerCountCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // The speaker count box stores IsValvozoNumSpeaker and the host rank box just
                // below stores IsValvozoTop.
                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = tabItemControl.CalabashInfoSpeakerCountCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoHostRankCheckBox.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsValvozoTop = tabItemControl.CalabashInfoHostRankCheckBox.IsChecked.Value;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoFontStyleSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                string font = tabItemControl.font;
                // Same shared tabItemControl.font as the other font buttons, stored in ValvozoFont
                // and rebound only on the Calabash section.
                targetModel.desktopSetting.FunctSetting.InfoSetting.ValvozoFont = font;
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            tabItemControl.CalabashInfoFontColorSetButton.Click += (o, e) =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.ValvozoColor = tabItemControl.CalabashFontColorRectangle.Fill.ToString();
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };

            // OnRemove takes no arguments, so the lambda has no sender to inspect. It clears
            // IsInfoMenu and hides the whole info area with BindInfoStyle(false). The per-section
            // flags are left exactly as they were.
            tabItemControl.InfoMenu.OnRemove += () =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                targetModel.desktopSetting.FunctSetting.InfoSetting.IsInfoMenu = false;
                targetModel.danmuListWindow.BindInfoStyle(false);
            };

            tabItemControl.InfoMenu.OnSelected += () =>
            {
                DeskdalneLorShowModel targetModel = GetDanmuShowModel(tabItemControl, handler);

                if (targetModel == null)
                {
                    return;
                }

                // IsInfoMenu is set before any Bind call, so the calls below already see the area
                // marked as on.
                targetModel.desktopSetting.FunctSetting.InfoSetting.IsInfoMenu = true;

                // Shows the area, then rebinds Room, OBS, PC and Calabash in that order. The
                // section handlers above write their flags even while the menu is removed, so this
                // full rebind brings every section in line with the current settings in one step.
                targetModel.danmuListWindow.BindInfoStyle(true);
                targetModel.danmuListWindow.BindIsRoomInfoStyle(targetModel.desktopSetting);
                targetModel.danmuListWindow.BindIsOBSInfoStyle(targetModel.desktopSetting);
                targetModel.danmuListWindow.BindIsPCInfoStyle(targetModel.desktopSetting);
                targetModel.danmuListWindow.BindIsCalabashInfoStyle(targetModel.desktopSetting);
            };
            
        }

        /// <summary>
        /// Tycoon counterpart of the desktop style wiring. There is one show per handler, so no
        /// Guid lookup is done. Each lambda reads handler.danmuShow when its event fires and uses
        /// that show's tycoonDanmuWindow and tycoonSetting.
        /// </summary>
        public static void InitTycoonTabItemControlStyleEvent(TycoonTabItem tabItemControl, TycoonDanmuHandler handler)
        {
            // All three must be non-null when this runs. If danmuShow is null at this point,
            // nothing is subscribed, even if it is assigned later.
            if (tabItemControl == null || handler == null || handler.danmuShow == null)
            {
                return;
            }

            // Unlike the desktop handlers, these have no per-event lookup or null return; the
            // window call runs directly on the show the handler holds at that moment.
            tabItemControl.DanmuListWindowTopmostCheckBox.Click += (o, e) =>
            {
                bool isCheck = tabItemControl.DanmuListWindowTopmostCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.WindowTopmost(isCheck);
            };

            tabItemControl.DanmuListClearButton.Click += (o, e) =>
            {
                // Clears only the Tycoon window's displayed list.
                handler.danmuShow.tycoonDanmuWindow.ClearDanmuList();
            };

            tabItemControl.DanmuListMouseThroughCheckBox.Click += (o, e) =>
            {
                bool mouseThrough = tabItemControl.DanmuListMouseThroughCheckBox.IsChecked.Value;
                // As on the desktop tab, the topmost flag is read alongside the mouse-through flag
                // so the window receives both.
                bool isTopmost = tabItemControl.DanmuListWindowTopmostCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.WindowMouseThrough(mouseThrough, isTopmost);
            };

            tabItemControl.DanmuListLinesSlider.ValueChanged += (o, e) =>
            {
                // The cast truncates toward zero, so 9.6 is passed as 9.
                handler.danmuShow.tycoonDanmuWindow.ChangedWindowHeight((int)tabItemControl.DanmuListLinesSlider.Value);
            };

            tabItemControl.DanmuListWidthSlider.ValueChanged += (o, e) =>
            {
                int Width = (int)tabItemControl.DanmuListWidthSlider.Value;
                handler.danmuShow.tycoonDanmuWindow.ChangedWindowWidth(Width);
            };

            // Writes into tycoonSetting.StyleSetting and then calls
            // TycoonDanmuWindowViewBLL.ChangedBackGround with the show. This keeps the same
            // write-then-apply order as the desktop handlers.
            tabItemControl.DanmuListBackgroundCheckBox.Click += (o, e) =>
            {
                bool bg = tabItemControl.DanmuListBackgroundCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonSetting.StyleSetting.IsBg = bg;
                TycoonDanmuWindowViewBLL.ChangedBackGround(handler.danmuShow);
            };

            tabItemControl.DanmuListBackgroudColorSelectButton.Click += (o, e) =>
            {
                string bgColor = tabItemControl.DanmuListBackgroundColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonSetting.StyleSetting.BgColor = bgColor;
                TycoonDanmuWindowViewBLL.ChangedBackGround(handler.danmuShow);
            };

            tabItemControl.DanmuListOpacitySlider.ValueChanged += (o, e) =>
            {
                // Truncated before storing, so 80.4 becomes an Opaqueness of 80.
                int opaqueness = (int)tabItemControl.DanmuListOpacitySlider.Value;
                handler.danmuShow.tycoonSetting.StyleSetting.Opaqueness = opaqueness;
                TycoonDanmuWindowViewBLL.ChangedBackGround(handler.danmuShow);
            };

            // Border flag, colour, thickness and corner each write one field and then call
            // TycoonDanmuWindowViewBLL.ChangedBorder with the show.
            tabItemControl.DanmuListBorderCheckBox.Click += (o, e) =>
            {
                bool border = tabItemControl.DanmuListBorderCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonSetting.StyleSetting.IsFrame = border;
                TycoonDanmuWindowViewBLL.ChangedBorder(handler.danmuShow);
            };

            tabItemControl.DanmuListBorderColorSelectButton.Click += (o, e) =>
            {
                string borderColor = tabItemControl.DanmuListBorderColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonSetting.StyleSetting.FrameColor = borderColor;
                TycoonDanmuWindowViewBLL.ChangedBorder(handler.danmuShow);
            };

            tabItemControl.DanmuListBorderThicknessSlider.ValueChanged += (o, e) =>
            {
                // Truncated like the other sliders: 3.7 gives a thickness of 3.
                int thickness = (int)tabItemControl.DanmuListBorderThicknessSlider.Value;
                handler.danmuShow.tycoonSetting.StyleSetting.Thickness = (int)thickness;
                TycoonDanmuWindowViewBLL.ChangedBorder(handler.danmuShow);
            };

            tabItemControl.DanmuListBorderCornerCheckBox.Click += (o, e) =>
            {
                bool round = tabItemControl.DanmuListBorderCornerCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonSetting.StyleSetting.IsRound = round;
                TycoonDanmuWindowViewBLL.ChangedBorder(handler.danmuShow);
            };

            // Committed on LostFocus. Number goes into tycoonSetting.StyleSetting.Left before
            // OnTycoonDanmuWindowLeftChanged runs, because that call receives only the show.
            tabItemControl.DanmuListPositionLeftTextBox.LostFocus += (o, e) =>
            {
                int left = tabItemControl.DanmuListPositionLeftTextBox.Number;
                handler.danmuShow.tycoonSetting.StyleSetting.Left = left;
                TycoonDanmuWindowViewBLL.OnTycoonDanmuWindowLeftChanged(handler.danmuShow);
            };

            tabItemControl.DanmuListPositionTopTextBox.LostFocus += (o, e) =>
            {
                // Top is committed independently of Left, through OnTycoonDanmuWindowTopChanged.
                int top = tabItemControl.DanmuListPositionTopTextBox.Number;
                handler.danmuShow.tycoonSetting.StyleSetting.Top = top;
                TycoonDanmuWindowViewBLL.OnTycoonDanmuWindowTopChanged(handler.danmuShow);
            };
        }

        /// <summary>
        /// Tycoon counterpart of the info-panel wiring. It uses the same controls, the same
        /// InfoSetting field names and the same Bind calls, but acts on
        /// handler.danmuShow.tycoonSetting and its tycoonDanmuWindow. When a control is added to
        /// one method, its mapping in the other is found under the same field name.
        /// </summary>
        public static void InitTycoonTabItemControlFuncInfoEvent(TycoonTabItem tabItemControl, TycoonDanmuHandler handler)
        {
            // Same wiring-time guard as the style method; a null danmuShow now means no info
            // control of this tab is subscribed.
            if (tabItemControl == null || handler == null || handler.danmuShow == null)
            {
                return;
            }

            tabItemControl.RoomInfoFontStyleSetButton.Click += (o, e) =>
            {
                // Reads the shared tabItemControl.font at click time into RoomFont, then rebinds
                // the room section from tycoonSetting.
                string font = tabItemControl.font;
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.RoomFont = font;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoFontColorSetButton.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.RoomColor = tabItemControl.InfoFontColorStyleRectangle.Fill.ToString();
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoCheckBox.Click += (o, e) =>
            {
                // IsRoom is the room section's own switch; the counter flags below are written
                // whatever its value.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsRoom = tabItemControl.RoomInfoCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoGiftCountShowDetailsCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsNumberDetail = tabItemControl.RoomInfoGiftCountShowDetailsCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoGiftCountCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsNumberGift = tabItemControl.RoomInfoGiftCountCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoAudienceCountCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsNumberAudi = tabItemControl.RoomInfoAudienceCountCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoFollowCountCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsNumberFollow = tabItemControl.RoomInfoFollowCountCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoGuardCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsGuard = tabItemControl.RoomInfoGuardCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoNobleCheckBox.Click += (o, e) =>
            {
                // The noble box writes IsLord, matching the desktop mapping.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsLord = tabItemControl.RoomInfoNobleCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoFansCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsFans = tabItemControl.RoomInfoFansCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.RoomInfoOtherCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsOthers = tabItemControl.RoomInfoOtherCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.PCInfoCheckBox.Click += (o, e) =>
            {
                // The PC switch and the CPU and memory boxes rebind only the PC section of the
                // Tycoon window.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsPC = tabItemControl.PCInfoCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.PCInfoCpuPersentCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsCpuRate = tabItemControl.PCInfoCpuPersentCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.PCInfoMemoryPersentCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsMemoryRate = tabItemControl.PCInfoMemoryPersentCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.PCInfoFontStyleSetButton.Click += (o, e) =>
            {
                string font = tabItemControl.font;
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.PCFont = font;
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.PCInfoFontColorSetButton.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.PCColor = tabItemControl.PCFontColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.PCInfoWarningColorSetButton.Click += (o, e) =>
            {
                // The warning colour comes from PCWarnColorRectangle, not the font colour
                // rectangle.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.PCWarningColor = tabItemControl.PCWarnColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsObs = tabItemControl.OBSInfoCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoFontStyleSetButton.Click += (o, e) =>
            {
                string font = tabItemControl.font;
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.ObsFont = font;
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoFontColorSetButton.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.ObsColor = tabItemControl.OBSFontColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoWarningColorSetButton.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.ObsWarningColor = tabItemControl.OBSWarnColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoFrameCheckBox.Click += (o, e) =>
            {
                // The frame box writes IsFrameLoss, matching the desktop mapping.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsFrameLoss = tabItemControl.OBSInfoFrameCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoFPSCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsFPS = tabItemControl.OBSInfoFPSCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.OBSInfoKBPSCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsBitrate = tabItemControl.OBSInfoKBPSCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoCheckBox.Click += (o, e) =>
            {
                // The session-stat controls write the Valvozo fields of tycoonSetting and rebind
                // only the Calabash section, as on the desktop tab.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozo = tabItemControl.CalabashInfoCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoStartingDurationCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoStartSecond = tabItemControl.CalabashInfoStartingDurationCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoCurrentTimeCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoStampNow = tabItemControl.CalabashInfoCurrentTimeCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoDanmuCountCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu = tabItemControl.CalabashInfoDanmuCountCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoGiftCountCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoNumberGift = tabItemControl.CalabashInfoGiftCountCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoNewFollowCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoNewFollow = tabItemControl.CalabashInfoNewFollowCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoSpeakerCountCheckBox.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker = tabItemControl.CalabashInfoSpeakerCountCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoHostRankCheckBox.Click += (o, e) =>
            {
                // The host rank box stores IsValvozoTop.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsValvozoTop = tabItemControl.CalabashInfoHostRankCheckBox.IsChecked.Value;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoFontStyleSetButton.Click += (o, e) =>
            {
                string font = tabItemControl.font;
                // The same shared font string is stored in ValvozoFont.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.ValvozoFont = font;
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.CalabashInfoFontColorSetButton.Click += (o, e) =>
            {
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.ValvozoColor = tabItemControl.CalabashFontColorRectangle.Fill.ToString();
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

            tabItemControl.InfoMenu.OnRemove += () =>
            {
                // Clears IsInfoMenu and hides the whole area; the section flags are kept.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu = false;
                handler.danmuShow.tycoonDanmuWindow.BindInfoStyle(false);
            };

            tabItemControl.InfoMenu.OnSelected += () =>
            {
                // Sets IsInfoMenu, shows the area, then rebinds all four sections in the same
                // order as the desktop handler. This picks up any flags changed while the area was
                // hidden.
                handler.danmuShow.tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu = true;
                handler.danmuShow.tycoonDanmuWindow.BindInfoStyle(true);
                handler.danmuShow.tycoonDanmuWindow.BindIsRoomInfoStyle(handler.danmuShow.tycoonSetting);
                handler.danmuShow.tycoonDanmuWindow.BindIsOBSInfoStyle(handler.danmuShow.tycoonSetting);
                handler.danmuShow.tycoonDanmuWindow.BindIsPCInfoStyle(handler.danmuShow.tycoonSetting);
                handler.danmuShow.tycoonDanmuWindow.BindIsCalabashInfoStyle(handler.danmuShow.tycoonSetting);
            };

        }
    }
}
