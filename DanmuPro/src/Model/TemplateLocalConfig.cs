using CalabashTools;
using Newtonsoft.Json;
using System.Windows.Media.Animation;
using LoadingIndicators.WPF;
using Calabash.Protocol.GameCapture;
using DanmuPro.BLL;
using Calabash.Business;
using ReportProcess;
using Calabash.Business.Score;
using Calabash.Business.Score.Response.Model;
using DanmuPro.OtherModule.SignIn;
using Calabash.Serializer;
using CalabashIni;

namespace DanmuPro.Model
{
    /// <summary>
    /// Local record of one template, serialized with Newtonsoft.Json, so property names are the
    /// JSON keys.
    /// </summary>
    public class TemplateLocalConfig
    {
        /// <summary>
        /// Property names are the JSON keys of saved records, so renaming one stops records already
        /// written from filling that property when they are read back.
        /// </summary>
        public string mid { get; set; }

        /// <summary>
        /// hitpic 判定类型图片
        /// downloadpic 下载类型图片
        /// normalpic 静帧类型图片
        /// svgaimg 动效类型图片
        /// soundPic 声音类型图片
        /// opacity 不透明度类型图片
        /// flip 翻转类型图片
        /// </summary>
        public string template { get; set; }
        public string name { get; set; }
        public string thum_url { get; set; }
        public string labels { get; set; }

        /// <summary>
        /// 获取时附加的时间戳,校验权限时会携带
        /// </summary>
        public int secondstamp { get; set; }
    }
}
