/*
 * Applies the style and display settings of a TycoonDanmuShowModel to its window. Each handler
 * reads values from tycoonSetting and passes them to a method on tycoonDanmuWindow.
 * InitTycoonWindowStyle runs every handler to match the full settings, and a single handler can
 * run alone when one setting changes. The background settings share one apply method, as do the
 * four border settings, so changing one reapplies its whole group. Every handler returns at once
 * on a null model.
 */
using CalabashTools;
using DanmuPro.Handler;
using static DanmuPro.Model.TycoonSettingModel;
using System.Windows.Media;

namespace DanmuPro.ViewBLL
{
    internal class TycoonDanmuWindowViewBLL
    {
        #region 风格设置相关
        /// <summary>
        /// Runs each per-setting handler once so a newly created window matches all of its
        /// settings; a null model makes every step return at once.
        /// </summary>
        internal static void InitTycoonWindowStyle(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            //置顶
            OnTycoonDanmuWindowTopmostChanged(tycoonDanmuShowModel);
            //行数
            OnTycoonDanmuWindowLinesChanged(tycoonDanmuShowModel);
            //宽度
            OnTycoonDanmuWindowWidthChanged(tycoonDanmuShowModel);
            //背景
            //是否显示背景
            OnTycoonDanmuWindowIsBackgroundChanged(tycoonDanmuShowModel);
            //选择背景色
            OnTycoonDanmuWindowBackgroudColorSelectChanged(tycoonDanmuShowModel);
            //透明度
            OnTycoonDanmuWindowOpacityChanged(tycoonDanmuShowModel);
            //边框
            //是否显示边框
            OnTycoonDanmuWindowIsBorderChanged(tycoonDanmuShowModel);
            //选择边框色
            OnTycoonDanmuWindowBorderColorSelectChanged(tycoonDanmuShowModel);
            //边框粗细
            OnTycoonDanmuWindowBorderThicknessChanged(tycoonDanmuShowModel);
            //边框直角、圆角
            OnTycoonDanmuWindowBorderCornerChanged(tycoonDanmuShowModel);
            //鼠标穿透
            OnTycoonDanmuWindowMouseThroughChanged(tycoonDanmuShowModel);
            //水平位置
            OnTycoonDanmuWindowLeftChanged(tycoonDanmuShowModel);
            //垂直位置
            OnTycoonDanmuWindowTopChanged(tycoonDanmuShowModel);
            //房间信息
            OnTycoonDanmuWindowRoomInfoChanged(tycoonDanmuShowModel);
            //PC状态
            OnTycoonDanmuWindowPCInfoChanged(tycoonDanmuShowModel);
            //OBS状态
            OnTycoonDanmuWindowOBSInfoChanged(tycoonDanmuShowModel);
            // Applies the Valvozo info row, which its handler binds through
            // BindIsCalabashInfoStyle.
            OnTycoonDanmuWindowValvozoInfoChanged(tycoonDanmuShowModel);
        }

        /// <summary>
        /// 设置窗口置顶
        /// </summary>
        internal static void OnTycoonDanmuWindowTopmostChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            // Only the model is checked; if tycoonSetting, StyleSetting or tycoonDanmuWindow is
            // null, the member access below throws NullReferenceException.
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            bool IsTop = tycoonDanmuShowModel.tycoonSetting.StyleSetting.IsTop;
            // The flag is passed even when false, so turning topmost off in the settings also
            // reaches the window.
            tycoonDanmuShowModel.tycoonDanmuWindow.WindowTopmost(IsTop);
        }

        /// <summary>
        /// 鼠标穿透
        /// </summary>
        internal static void OnTycoonDanmuWindowMouseThroughChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            bool IsMousePenet = tycoonDanmuShowModel.tycoonSetting.StyleSetting.IsMousePenet;
            // IsTop is read again and passed with IsMousePenet, so this handler uses the current
            // topmost setting even when it is called alone.
            bool IsTop = tycoonDanmuShowModel.tycoonSetting.StyleSetting.IsTop;
            tycoonDanmuShowModel.tycoonDanmuWindow.WindowMouseThrough(IsMousePenet, IsTop);
        }

        /// <summary>
        /// 行数
        /// </summary>
        internal static void OnTycoonDanmuWindowLinesChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            var lines = tycoonDanmuShowModel.tycoonSetting.StyleSetting.Lines;
            // The setting holds a line count, which is passed unchanged to ChangedWindowHeight.
            tycoonDanmuShowModel.tycoonDanmuWindow.ChangedWindowHeight(lines);
        }

        /// <summary>
        /// 宽度
        /// </summary>
        internal static void OnTycoonDanmuWindowWidthChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            var width = tycoonDanmuShowModel.tycoonSetting.StyleSetting.Width;
            tycoonDanmuShowModel.tycoonDanmuWindow.ChangedWindowWidth(width);
        }

        /// <summary>
        /// 背景
        /// </summary>
        internal static void OnTycoonDanmuWindowIsBackgroundChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            // Delegates to ChangedBackGround, which reapplies the flag, the color and the opacity
            // together.
            ChangedBackGround(tycoonDanmuShowModel);
        }

        /// <summary>
        /// 背景颜色
        /// </summary>
        internal static void OnTycoonDanmuWindowBackgroudColorSelectChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            ChangedBackGround(tycoonDanmuShowModel);
        }

        /// <summary>
        /// 透明度
        /// </summary>
        internal static void OnTycoonDanmuWindowOpacityChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            ChangedBackGround(tycoonDanmuShowModel);
        }
        /// <summary>
        /// Reads IsBg, BgColor and Opaqueness on every call, so whichever of the three handlers
        /// runs, the window gets all three current values.
        /// </summary>
        internal static void ChangedBackGround(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            var isBG = tycoonDanmuShowModel.tycoonSetting.StyleSetting.IsBg;
            var opaqueness = tycoonDanmuShowModel.tycoonSetting.StyleSetting.Opaqueness;
            // A null or empty BgColor falls back to Colors.Transparent without parsing; a
            // non-empty string is converted by ColorUtils.Convert.
            var bgColor = Colors.Transparent;
            if (!string.IsNullOrEmpty(tycoonDanmuShowModel.tycoonSetting.StyleSetting.BgColor))
            {
                bgColor = ColorUtils.Convert(tycoonDanmuShowModel.tycoonSetting.StyleSetting.BgColor);
            }
            tycoonDanmuShowModel.tycoonDanmuWindow.ChangeBackGround(isBG, bgColor, opaqueness);
        }

        /// <summary>
        /// 是否显示外边框
        /// </summary>
        internal static void OnTycoonDanmuWindowIsBorderChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            // Delegates to ChangedBorder, so all four border settings are reapplied whichever one
            // changed.
            ChangedBorder(tycoonDanmuShowModel);
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        internal static void OnTycoonDanmuWindowBorderColorSelectChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            ChangedBorder(tycoonDanmuShowModel);
        }

        /// <summary>
        /// 边框粗细
        /// </summary>
        internal static void OnTycoonDanmuWindowBorderThicknessChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            ChangedBorder(tycoonDanmuShowModel);
        }

        /// <summary>
        /// 边框直角、圆角
        /// </summary>
        internal static void OnTycoonDanmuWindowBorderCornerChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            ChangedBorder(tycoonDanmuShowModel);
        }
        internal static void ChangedBorder(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            var isFrame = tycoonDanmuShowModel.tycoonSetting.StyleSetting.IsFrame;
            var thickness = tycoonDanmuShowModel.tycoonSetting.StyleSetting.Thickness;
            var isRound = tycoonDanmuShowModel.tycoonSetting.StyleSetting.IsRound;
            // Same fallback as the background: a null or empty FrameColor gives a transparent
            // border color.
            var frameColor = Colors.Transparent;
            if (!string.IsNullOrEmpty(tycoonDanmuShowModel.tycoonSetting.StyleSetting.FrameColor))
            {
                frameColor = ColorUtils.Convert(tycoonDanmuShowModel.tycoonSetting.StyleSetting.FrameColor);
            }

            // Flag, color, thickness and corner style go to the window in a single call.
            tycoonDanmuShowModel.tycoonDanmuWindow.ChangeBorder(isFrame, frameColor, thickness, isRound);
        }

        /// <summary>
        /// 水平位置
        /// </summary>
        internal static void OnTycoonDanmuWindowLeftChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            // Left is passed unchanged to WindowLeft as the horizontal position.
            var margin = tycoonDanmuShowModel.tycoonSetting.StyleSetting.Left;
            tycoonDanmuShowModel.tycoonDanmuWindow.WindowLeft(margin);
        }

        /// <summary>
        /// 垂直位置
        /// </summary>
        internal static void OnTycoonDanmuWindowTopChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            // Top is passed unchanged to WindowTop, in the same way as the horizontal handler.
            var margin = tycoonDanmuShowModel.tycoonSetting.StyleSetting.Top;
            tycoonDanmuShowModel.tycoonDanmuWindow.WindowTop(margin);
        }

        /// <summary>
        /// Each info handler first binds its own row's style from the whole TycoonSetting, then
        /// passes IsInfoMenu to BindInfoStyle, so the info menu state is refreshed whichever row
        /// changed.
        /// </summary>
        internal static void OnTycoonDanmuWindowRoomInfoChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            tycoonDanmuShowModel.tycoonDanmuWindow.BindIsRoomInfoStyle(tycoonDanmuShowModel.tycoonSetting);
            var isInfoMenu = tycoonDanmuShowModel.tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu;
            tycoonDanmuShowModel.tycoonDanmuWindow.BindInfoStyle(isInfoMenu);
        }
        internal static void OnTycoonDanmuWindowPCInfoChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            tycoonDanmuShowModel.tycoonDanmuWindow.BindIsPCInfoStyle(tycoonDanmuShowModel.tycoonSetting);
            var isInfoMenu = tycoonDanmuShowModel.tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu;
            tycoonDanmuShowModel.tycoonDanmuWindow.BindInfoStyle(isInfoMenu);
        }
        internal static void OnTycoonDanmuWindowOBSInfoChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            tycoonDanmuShowModel.tycoonDanmuWindow.BindIsOBSInfoStyle(tycoonDanmuShowModel.tycoonSetting);
            var isInfoMenu = tycoonDanmuShowModel.tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu;
            tycoonDanmuShowModel.tycoonDanmuWindow.BindInfoStyle(isInfoMenu);
        }
        internal static void OnTycoonDanmuWindowValvozoInfoChanged(TycoonDanmuShowModel tycoonDanmuShowModel)
        {
            if (tycoonDanmuShowModel == null)
            {
                return;
            }
            // Follows the same pattern as the room, PC and OBS handlers, with its own binding
            // method.
            tycoonDanmuShowModel.tycoonDanmuWindow.BindIsCalabashInfoStyle(tycoonDanmuShowModel.tycoonSetting);
            var isInfoMenu = tycoonDanmuShowModel.tycoonSetting.FunctSetting.InfoSetting.IsInfoMenu;
            tycoonDanmuShowModel.tycoonDanmuWindow.BindInfoStyle(isInfoMenu);
        }
        #endregion

        /// <summary>
        /// Shows or hides the window only when its setting has the same Guid as item, so a caller
        /// can pass every model along with the changed item and only the matching one reacts.
        /// </summary>
        internal static void OnChangeTycoonDisplaying(TycoonDanmuShowModel tycoonShowModel, TycoonSetting item)
        {
            if (tycoonShowModel == null || item == null)
            {
                return;
            }
            // Only Guid is compared; the flags below are read from item, which may be a different
            // instance from tycoonShowModel.tycoonSetting.
            if (tycoonShowModel.tycoonSetting.Guid == item.Guid)
            {
                if (item.IsStarting)
                {
                    // When IsStarting is true the window is shown, whether it was hidden or
                    // already visible.
                    tycoonShowModel.tycoonDanmuWindow.Show();
                }
                else
                {
                    // Stopping hides the window and also calls ClearDanmuList, whereas starting
                    // only shows it.
                    tycoonShowModel.tycoonDanmuWindow.Hide();
                    tycoonShowModel.tycoonDanmuWindow.ClearDanmuList();
                }
            }
        }

        /// <summary>
        /// 程序启动时需要改变相应的窗口显示
        /// </summary>
        internal static void OnInitChangeTycoonDisplaying(TycoonDanmuShowModel tycoonShowModel, TycoonSetting item)
        {
            if (tycoonShowModel == null || item == null)
            {
                return;
            }
            // Unlike OnChangeTycoonDisplaying, this reads IsSelfStarting rather than IsStarting
            // and never hides, so a setting without self-start leaves the window as it was
            // created.
            if (tycoonShowModel.tycoonSetting.Guid == item.Guid && item.IsSelfStarting)
            {
                tycoonShowModel.tycoonDanmuWindow.Show();
            }
        }
    }
}
