/*
 * One danmu line: its text, a color integer and an Id taken from a new GUID at construction. Unit
 * compares these Ids to tell whether its top line is still the same object.
 */
using System;

namespace Calabash.Business.GameCapture.Domain
{
    class Danmu
    {
        /// <summary>
        /// 弹幕ID
        /// </summary>
        internal string Id { get; set; }
        /// <summary>
        /// 弹幕内容
        /// </summary>
        internal string Txt { get; set; }
        /// <summary>
        /// 字体颜色
        /// </summary>
        internal int Color { get; set; }

        /// <summary>
        /// Color defaults to -1 here, the same value SettingConfig gives DANMU_COLOR.
        /// </summary>
        internal Danmu(string txt)
        {
            this.Txt = txt;
            this.Color = -1;
            this.Id = Guid.NewGuid().ToString();
        }

        internal Danmu(string txt,int color)
        {
            this.Txt = txt;
            this.Color = color;
            this.Id = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Changes text and color but keeps the Id, so a line edited in place still counts as the
        /// same line for Unit's expiry check.
        /// </summary>
        internal void SetDanmu(string txt, int color)
        {
            this.Txt = txt;
            this.Color = color;
        }
    }
}
