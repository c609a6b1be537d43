/*
 * Pushes a desktop danmu list's style settings onto its window, and shows or hides that window in
 * response to list items. Each handler takes a DeskdalneLorShowModel and returns early when it is
 * null. Otherwise it reads values from desktopSetting.StyleSetting or FunctSetting and forwards
 * them to a method on danmuListWindow. The background fields share one apply routine, so a change
 * to any of them re-applies background visibility, color and opacity together; the border fields
 * work the same way. InitDesktopWindowStyle runs every style handler once, in a fixed order, so a
 * new window matches its stored settings.
 */
using CalabashTools;
using DanmuPro.Handler;
using System;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace DanmuPro.ViewBLL
{
    /// <summary>
    /// Every member is static and the class keeps no state of its own, so each call works only from
    /// the model passed in.
    /// </summary>
    internal class DanmuListWindowViewBLL
    {
        /// <summary>
        /// Win32 window-style values used with the user32 imports below: GWL_STYLE and GWL_EXSTYLE
        /// select which style word GetWindowLong and SetWindowLong read or write, and WS_EX_LAYERED
        /// and WS_EX_TRANSPARENT are extended-style bits to be OR-ed into that word.
        /// </summary>
        public const uint WS_EX_LAYERED = 0x00080000;
        public const int WS_EX_TRANSPARENT = 0x20;
        public const int GWL_STYLE = (-16);
        public const int GWL_EXSTYLE = (-20);
        public const int LWA_ALPHA = 0;

        /// <summary>
        /// SetWindowLong returns the previous value of the selected word, and the caller must
        /// combine flags itself, e.g. GetWindowLong(h, GWL_EXSTYLE) | WS_EX_LAYERED before writing
        /// it back.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowLong")]
        public static extern uint SetWindowLong(IntPtr hwnd, int nIndex, uint dwNewLong);
        [DllImport("user32", EntryPoint = "GetWindowLong")]
        public static extern uint GetWindowLong(IntPtr hwnd, int nIndex);
        /// <summary>
        /// SetLayeredWindowAttributes only has an effect on a window that carries WS_EX_LAYERED;
        /// crKey is a color key and bAlpha an opacity from 0 to 255, and dwFlags selects which of
        /// the two applies.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetLayeredWindowAttributes")]
        public static extern int SetLayeredWindowAttributes(IntPtr hwnd, int crKey, int bAlpha, int dwFlags);


        /// <summary>
        /// Topmost is applied first, and mouse-through runs later and also reads IsTop, so both
        /// calls see the same stored value. Size and background are set before position, and the
        /// four info handlers run last, each one re-binding the shared info area.
        /// </summary>
        internal static void InitDesktopWindowStyle(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            OnDanmuListWindowTopmostChanged(deskdalneLorShowModel);
            OnDanmuListWindowLinesChanged(deskdalneLorShowModel);
            OnDanmuListWindowWidthChanged(deskdalneLorShowModel);
            OnDanmuListWindowIsBackgroundChanged(deskdalneLorShowModel);
            OnDanmuListWindowBackgroudColorSelectChanged(deskdalneLorShowModel);
            OnDanmuListWindowOpacityChanged(deskdalneLorShowModel);
            OnDanmuListWindowIsBorderChanged(deskdalneLorShowModel);
            OnDanmuListWindowBorderColorSelectChanged(deskdalneLorShowModel);
            OnDanmuListWindowBorderThicknessChanged(deskdalneLorShowModel);
            OnDanmuListWindowBorderCornerChanged(deskdalneLorShowModel);
            OnDanmuListWindowMouseThroughChanged(deskdalneLorShowModel);
            OnDanmuListWindowLeftChanged(deskdalneLorShowModel);
            OnDanmuListWindowTopChanged(deskdalneLorShowModel);
            OnDanmuListWindowRoomInfoChanged(deskdalneLorShowModel);
            OnDanmuListWindowPCInfoChanged(deskdalneLorShowModel);
            OnDanmuListWindowOBSInfoChanged(deskdalneLorShowModel);
            OnDanmuListWindowValvozoInfoChanged(deskdalneLorShowModel);
        }

        //窗口置顶
        internal static void OnDanmuListWindowTopmostChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            // Only the model itself is checked for null. desktopSetting, StyleSetting and
            // danmuListWindow are dereferenced without checks here and in every handler below, so
            // they must already be set.
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            var value = deskdalneLorShowModel.desktopSetting.StyleSetting.IsTop;

            //涉及到模式切换
            deskdalneLorShowModel.danmuListWindow.WindowTopmost(value);
        }

        //窗口鼠标穿透
        internal static void OnDanmuListWindowMouseThroughChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            // IsTop is passed together with IsMousePenet. A change to IsTop alone runs only
            // OnDanmuListWindowTopmostChanged, so the window receives this pair only when
            // mouse-through changes or during init.
            var value = deskdalneLorShowModel.desktopSetting.StyleSetting.IsMousePenet;
            var IsTop = deskdalneLorShowModel.desktopSetting.StyleSetting.IsTop;
            deskdalneLorShowModel.danmuListWindow.WindowMouseThrough(value, IsTop);
        }

        //窗口行数调整
        internal static void OnDanmuListWindowLinesChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            // The setting is a line count rather than a pixel height; ChangedWindowHeight turns it
            // into a size.
            var lines = deskdalneLorShowModel.desktopSetting.StyleSetting.Lines;
            deskdalneLorShowModel.danmuListWindow.ChangedWindowHeight(lines);
        }

        //窗口宽度调整
        internal static void OnDanmuListWindowWidthChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            var width = deskdalneLorShowModel.desktopSetting.StyleSetting.Width;
            deskdalneLorShowModel.danmuListWindow.ChangedWindowWidth(width);
        }

        //窗口是否显示背景
        internal static void OnDanmuListWindowIsBackgroundChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            // Background visibility, color and opacity all route to ChangedBackGround, so changing
            // any one of them re-sends all three.
            ChangedBackGround(deskdalneLorShowModel);
        }

        //窗口背景颜色
        internal static void OnDanmuListWindowBackgroudColorSelectChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            ChangedBackGround(deskdalneLorShowModel);
        }

        //窗口背景透明度
        internal static void OnDanmuListWindowOpacityChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            ChangedBackGround(deskdalneLorShowModel);
        }

        //修改窗口的背景样式
        internal static void ChangedBackGround(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            var IsBackground = deskdalneLorShowModel.desktopSetting.StyleSetting.IsBg;
            // Opaqueness is taken as a double for ChangeBackGround, and the color passed on is the
            // result of ColorUtils.Convert on BgColor.
            double opacity = deskdalneLorShowModel.desktopSetting.StyleSetting.Opaqueness;
            var colorEnum = Colors.Transparent;
            if (string.IsNullOrEmpty(deskdalneLorShowModel.desktopSetting.StyleSetting.BgColor))
            {
                colorEnum = Colors.Transparent;
            }
            colorEnum = ColorUtils.Convert(deskdalneLorShowModel.desktopSetting.StyleSetting.BgColor);
            deskdalneLorShowModel.danmuListWindow.ChangeBackGround(IsBackground, colorEnum, opacity);
        }

        //窗口是否显示边框
        internal static void OnDanmuListWindowIsBorderChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            // Border visibility, color, thickness and corner rounding all route to ChangedBorder,
            // so one change re-applies the whole border.
            ChangedBorder(deskdalneLorShowModel);
        }

        //窗口边框颜色
        internal static void OnDanmuListWindowBorderColorSelectChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            ChangedBorder(deskdalneLorShowModel);
        }

        //窗口边框粗细
        internal static void OnDanmuListWindowBorderThicknessChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            ChangedBorder(deskdalneLorShowModel);
        }

        //是否启用圆角矩形
        internal static void OnDanmuListWindowBorderCornerChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            ChangedBorder(deskdalneLorShowModel);
        }

        //修改窗口的边框样式
        internal static void ChangedBorder(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            // IsFrame, Thickness, IsRound and FrameColor are read at call time and sent together
            // in a single ChangeBorder call.
            var IsBorder = deskdalneLorShowModel.desktopSetting.StyleSetting.IsFrame;
            int thickness = deskdalneLorShowModel.desktopSetting.StyleSetting.Thickness;
            bool round = deskdalneLorShowModel.desktopSetting.StyleSetting.IsRound;
            var colorEnum = Colors.Transparent;
            if (string.IsNullOrEmpty(deskdalneLorShowModel.desktopSetting.StyleSetting.FrameColor))
            {
                colorEnum = Colors.Transparent;
            }
            colorEnum = ColorUtils.Convert(deskdalneLorShowModel.desktopSetting.StyleSetting.FrameColor);
            deskdalneLorShowModel.danmuListWindow.ChangeBorder(IsBorder, colorEnum, thickness, round);
        }

        //窗口距左边的距离 
        internal static void OnDanmuListWindowLeftChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            // Left and Top are separate calls, so during init the window moves horizontally first
            // and then vertically.
            var left = deskdalneLorShowModel.desktopSetting.StyleSetting.Left;
            deskdalneLorShowModel.danmuListWindow.WindowLeft(left);
        }

        //窗口距上边的距离
        internal static void OnDanmuListWindowTopChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            var top = deskdalneLorShowModel.desktopSetting.StyleSetting.Top;
            deskdalneLorShowModel.danmuListWindow.WindowTop(top);
        }

        //是否显示房间信息
        internal static void OnDanmuListWindowRoomInfoChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            // Each info toggle first rebinds its own section from the whole desktopSetting, then
            // BindInfoStyle refreshes the shared info area from IsInfoMenu. FunctSetting and
            // InfoSetting must therefore be non-null as well.
            deskdalneLorShowModel.danmuListWindow.BindIsRoomInfoStyle(deskdalneLorShowModel.desktopSetting);
            deskdalneLorShowModel.danmuListWindow.BindInfoStyle(deskdalneLorShowModel.desktopSetting.FunctSetting.InfoSetting.IsInfoMenu);
        }

        //是否显示PC信息
        internal static void OnDanmuListWindowPCInfoChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            deskdalneLorShowModel.danmuListWindow.BindIsPCInfoStyle(deskdalneLorShowModel.desktopSetting);
            deskdalneLorShowModel.danmuListWindow.BindInfoStyle(deskdalneLorShowModel.desktopSetting.FunctSetting.InfoSetting.IsInfoMenu);
        }

        //是否显示OBS信息
        internal static void OnDanmuListWindowOBSInfoChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            deskdalneLorShowModel.danmuListWindow.BindIsOBSInfoStyle(deskdalneLorShowModel.desktopSetting);
            deskdalneLorShowModel.danmuListWindow.BindInfoStyle(deskdalneLorShowModel.desktopSetting.FunctSetting.InfoSetting.IsInfoMenu);
        }

        //是否显示葫芦信息
        internal static void OnDanmuListWindowValvozoInfoChanged(DeskdalneLorShowModel deskdalneLorShowModel)
        {
            if (deskdalneLorShowModel == null)
            {
                return;
            }
            deskdalneLorShowModel.danmuListWindow.BindIsCalabashInfoStyle(deskdalneLorShowModel.desktopSetting);
            deskdalneLorShowModel.danmuListWindow.BindInfoStyle(deskdalneLorShowModel.desktopSetting.FunctSetting.InfoSetting.IsInfoMenu);
        }

        /// <summary>
        /// Acts only when the item's Guid equals this window's desktopSetting Guid; items for other
        /// windows are ignored, and item must be non-null. Stopping both hides the window and
        /// empties its list, so a later start shows it with no old danmu.
        /// </summary>
        internal static void OnChangeListDisplaying(DeskdalneLorShowModel danmushowmodel, DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem item)
        {
            if (danmushowmodel == null)
            {
                return;
            }
            if (danmushowmodel.desktopSetting.Guid == item.Guid)
            {
                if (item.IsStarting)
                {
                    danmushowmodel.danmuListWindow.Show();
                }
                else
                {
                    danmushowmodel.danmuListWindow.Hide();
                    danmushowmodel.danmuListWindow.ClearDanmuList();
                }
            }
        }

        /// <summary>
        /// Startup variant, keyed on IsSelfStarting instead of IsStarting. It can only show the
        /// window: a matching item with IsSelfStarting false leaves the window as it is.
        /// </summary>
        internal static void OnInitChangeListDisplaying(DeskdalneLorShowModel danmushowmodel, DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem item)
        {
            if (danmushowmodel == null)
            {
                return;
            }
            if (danmushowmodel.desktopSetting.Guid == item.Guid)
            {
                if (item.IsSelfStarting)
                {
                    danmushowmodel.danmuListWindow.Show();
                }
            }
        }

        internal static void OBSOnChangeListDisplaying(OBSDanmuShowModel danmushowmodel, DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem item)
        {
        }

        internal static void OBSOnInitChangeListDisplaying(OBSDanmuShowModel danmushowmodel, DanmuPro.Model.ObsSettingModel.ItemObsListSetting.ShowItem item)
        {
        }

        internal static void FullOnChangeListDisplaying(FullScreenDanmuShowModel danmushowmodel, DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem item)
        {
            if (danmushowmodel == null)
            {
                return;
            }
            if (danmushowmodel.fullScreenSetting.Guid == item.Guid)
            {
            }
        }

        internal static void FullOnInitChangeListDisplaying(FullScreenDanmuShowModel danmushowmodel, DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem item)
        {
            if (danmushowmodel == null)
            {
                return;
            }
            if (danmushowmodel.fullScreenSetting.Guid == item.Guid)
            {
            }
        }
    }
}
