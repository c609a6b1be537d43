/*
 * Specialises the VIP list settings for tycoon entries. Construction is passed straight to
 * ViplistSettingModel with the ini, and the nested ElementList and Element extend their base
 * counterparts. Element adds current and previous level, seven-day and all-time gift and message
 * figures, style and active-time text, and flags recording how an entry was added.
 */
using CalabashTools;
using DanmuPro.Model;
using System.Collections.Generic;
using DanmuPro.BLL;

namespace DanmuPro.Model
{
    /// <summary>
    /// 土豪主播列表设置模块数据模型
    /// </summary>
    public class TycoonListSettingModel : ViplistSettingModel
    {
        /// <summary>
        /// All loading and saving is left to the base constructor; nothing tycoon-specific happens
        /// here.
        /// </summary>
        public TycoonListSettingModel(CalabashIni.IniFile ini) : base(ini)
        {

        }

        public class ElementList : ViplistSettingModel.ElementList
        {
            public ElementList()
            {
                // Ensures a new list starts empty rather than null, so elements can be added at
                // once.
                if (Elements == null)
                {
                    Elements = new List<Element>();
                }
            }
            /// <summary>
            /// Typed to this file's Element, so entries carry the tycoon fields.
            /// </summary>
            public List<Element> Elements { get; set; }
        }
        /// <summary>
        /// 土豪主播信息设置和显示
        /// </summary>
        public class Element : ViplistSettingModel.Element
        {
            /// <summary>
            /// 土豪等级
            /// </summary>
            public int TycoonLevel { get; set; }
            /// <summary>
            /// 上次土豪等级
            /// </summary>
            public int TycoonLastLevel { get; set; }
            /// <summary>
            /// 7天礼物价值
            /// </summary>
            public double SevenGiftValue { get; set; }
            /// <summary>
            /// 7天弹幕数量
            /// </summary>
            public double SevenMsgNum { get; set; }
            /// <summary>
            /// 总礼物价值
            /// </summary>
            public double AllTimeGiftValue { get; set; }
            /// <summary>
            /// 总弹幕数量
            /// </summary>
            public long AllTimeMsgNum { get; set; }

            /// <summary>
            /// 弹幕风格
            /// </summary>
            public string FavStyle { get; set; }

            /// <summary>
            /// 活跃时段
            /// </summary>
            public string ActiveTimes { get; set; }

            public bool IsTycoonAdd { get; set; }
            /// <summary>
            /// IsSelfAdd starts true, while IsTycoonAdd and IsAddToVip default to false, so a new
            /// Element counts as self-added.
            /// </summary>
            private bool _isSelfAdd = true;
            public bool IsSelfAdd { get { return _isSelfAdd; } set { _isSelfAdd = value; } }
            public bool IsAddToVip { get; set; }
        }

    }
}
