/*
 * Holds the state for one full-screen danmu display: the show setting and block setting passed to
 * the constructor, a list of items to show, and the timestamp of the last status fetch. There are
 * no methods beyond the constructor, and all four fields are internal, so code elsewhere in the
 * assembly reads and changes them directly.
 */
using System.Collections.Generic;
using DanmuPro.Model;
using Calabash.Protocol.GameCapture;
using DanmuPro.Model.Enum;
using Calabash.Protocol.GameCapture.PluginDTO;
using static DanmuPro.Model.FullScreenSettingModel;
using System.Windows;
using Calabash.Log;
using Calabash.Business.Score;
using DanmuPro.Distribute;

namespace DanmuPro.Handler
{
    /// <summary>
    /// 全屏弹幕UI 展示
    /// </summary>
    class FullScreenDanmuShowModel
    {
        #region form Private Variable

        //全屏弹幕设置 好友/msg/弹幕
        internal ItemFullScreenListSetting.ShowItem fullScreenSetting;
        //屏蔽词
        internal BlockSetting blockSetting;
        //当前需要显示的弹幕
        internal List<ShowItem> needShowList;
        //上次获取状态时间戳
        internal long lastSetInfo = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// 实例化
        /// </summary>
        /// <param name="fullScreenSetting">全屏弹幕设置</param>
        /// <param name="blockSetting">屏蔽词</param>
        internal FullScreenDanmuShowModel(ItemFullScreenListSetting.ShowItem fullScreenSetting, BlockSetting blockSetting)
        {
            this.fullScreenSetting = fullScreenSetting;
            this.blockSetting = blockSetting;

            // The list starts empty rather than null, so it can be added to right after
            // construction; lastSetInfo keeps its initial value of 0.
            needShowList = new List<ShowItem>();
        }
        #endregion
    }
}
