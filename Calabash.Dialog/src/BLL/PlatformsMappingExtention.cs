using System.Collections.Generic;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Dialog.BLL
{
    /// <summary>
    /// 平台选择格子：平台ID（选项的 Tag）与显示名
    /// </summary>
    public class PlatformCellExtention
    {
        public string Name { get; set; }
        public string Alias { get; set; }
    }

    /// <summary>
    /// 平台选择对话框可显示的平台，键为平台ID；PlatformsMapping 有的取其名称，其余在此补充
    /// </summary>
    public static class PlatformsMappingExtention
    {
        /// <summary>
        /// Built once by the static initializer. Name and Alias are copied out of PlatformsMapping
        /// at that moment.
        /// </summary>
        public static IDictionary<string, PlatformCellExtention> Platforms { get; } = CreatePlatforms();

        private static IDictionary<string, PlatformCellExtention> CreatePlatforms()
        {
            var platforms = new Dictionary<string, PlatformCellExtention>();
            foreach (PlatformCell cell in new[] {
                PlatformsMapping.Huya, PlatformsMapping.Douyu, PlatformsMapping.DouyuSea, PlatformsMapping.Panda,
                PlatformsMapping.Longzhu, PlatformsMapping.Quanmin, PlatformsMapping.Bilibili, PlatformsMapping.YY,
                PlatformsMapping.Huomao, PlatformsMapping.PandaXy, PlatformsMapping.Zhanqi, PlatformsMapping.Momo,
                PlatformsMapping.Chushou, PlatformsMapping.Wanmei173, PlatformsMapping.Zhangyu, PlatformsMapping.Qie,
                PlatformsMapping.QieES, PlatformsMapping.Yingke, PlatformsMapping.Huajiao, PlatformsMapping.Laifeng,
                PlatformsMapping.Dawang, PlatformsMapping.Yizhibo, PlatformsMapping.Twitch, PlatformsMapping.KK })
            {
                // The indexer overwrites instead of throwing, so when two cells share a Name the
                // later one is kept.
                platforms[cell.Name] = new PlatformCellExtention { Name = cell.Name, Alias = cell.Alias };
            }
            // These rows are added after the mapped cells, so an id present in both gets the name
            // given here.
            string[,] others = {
                { "MomoClient", "陌陌客户端" }, { "Iqiyi", "爱奇艺" }, { "Meipai", "美拍" }, { "Now", "NOW直播" },
                { "Kuaishou", "快手" }, { "Zhihu", "知乎" }, { "DouYin", "抖音" }, { "4399", "4399" } };
            for (int i = 0; i < others.GetLength(0); i++)
            {
                platforms[others[i, 0]] = new PlatformCellExtention { Name = others[i, 0], Alias = others[i, 1] };
            }
            return platforms;
        }
    }
}
