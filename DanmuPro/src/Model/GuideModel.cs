/*
 * JSON-serializable guide state: Version, a Displayed flag, a PlayTimes counter and ContentModel
 * pages.
 */
using Calabash.Tools.Model;
using Calabash.Tools.Model.Serialize;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    internal class GuideModel : JsonSerialize
    {
        public int Version { get; set; }
        public bool Displayed { get; set; }

        /// <summary>
        /// 引导视频非Displayed状态下的播放次数
        /// 0--5次时以引导视频播放
        /// 5次之后弹窗提示用户，以快捷键播放
        /// </summary>
        public int PlayTimes { get; set; }

        public List<ContentModel> List { get; set; }

        /// <summary>
        /// Defaults are version 1, not displayed, zero plays and an empty page list, so callers can
        /// add pages without a null check.
        /// </summary>
        internal GuideModel()
        {
            Version = 1;
            Displayed = false;
            PlayTimes = 0;
            List = new List<ContentModel>();
        }
    }
}
