/*
 * Static catalogue of live-streaming platforms. Each property builds a new PlatformCell with a
 * numeric Id, a Name key and a display Alias. GetPlatformCell switches on the Id, while
 * GetPlatformCellByPlatformID walks an if/else chain comparing against each cell's Name. Thirty
 * cells are reachable through both lookups. For each of them the switch case equals the cell's own
 * Id, so GetPlatformCell(c.Id) and GetPlatformCellByPlatformID(c.Name) both return a cell with the
 * same values. The last seven properties set no Id, and neither lookup returns them.
 */
using System;

namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// 平台列表字典（字段说明 省份：平台 城市：房间名）
    /// </summary>
    public class PlatformsMapping
    {
        /// <summary>
        /// 行为序号对应的具体平台
        /// </summary>
        /// <param name="platformIndex"></param>
        /// <returns></returns>
        public static PlatformCell GetPlatformCell(int platformIndex)
        {
            // Ids are sparse: 1–16, 18, 20, 21, 28–30, 56–58, 101–103, 501 and 801. Any other int,
            // including 0, 17, 19 and negatives, misses every case and reaches the null return
            // below. For every non-null result the returned cell's Id equals the argument.
            // Example: 101 returns a fresh cell with Id 101, while 17 returns null.
            switch (platformIndex)
            {
                case 1:
                    return PlatformsMapping.Douyu;
                case 2:
                    return PlatformsMapping.Huya;
                case 3:
                    return PlatformsMapping.Longzhu;
                case 4:
                    return PlatformsMapping.Zhanqi;
                case 5:
                    return PlatformsMapping.Panda;
                case 6:
                    return PlatformsMapping.Bilibili;
                case 7:
                    return PlatformsMapping.Quanmin;
                case 8:
                    return PlatformsMapping.Huomao;
                case 9:
                    return PlatformsMapping.Qie;
                case 10:
                    return PlatformsMapping.Zhangyu;
                case 11:
                    return PlatformsMapping.Wanmei173;
                case 12:
                    return PlatformsMapping.CC;
                case 13:
                    return PlatformsMapping.KK;
                case 14:
                    return PlatformsMapping.Momo;
                case 15:
                    return PlatformsMapping.Chushou;
                case 16:
                    return PlatformsMapping.QieES;
                case 18:
                    return PlatformsMapping.Shiliulianmeng;
                case 20:
                    return PlatformsMapping.Yingke;
                case 21:
                    return PlatformsMapping.Huajiao;
                case 28:
                    return PlatformsMapping.Laifeng;
                case 29:
                    return PlatformsMapping.Dawang;
                case 30:
                    return PlatformsMapping.Feiyun;
                case 56:
                    return PlatformsMapping.IQiyi;
                case 57:
                    return PlatformsMapping.YY;
                case 58:
                    return PlatformsMapping.Shihou;
                case 101:
                    return PlatformsMapping.DouyuSea;
                case 102:
                    return PlatformsMapping.YiliaoV;
                case 103:
                    return PlatformsMapping.Yizhibo;
                case 501:
                    return PlatformsMapping.PandaXy;
                case 801:
                    return PlatformsMapping.Twitch;
            }
            // Callers must handle null here, because unlike ModuleMapping's lookups there is no
            // fallback cell.
            return null;
        }

        /// <summary>
        /// Despite the parameter name, platformId is matched against each cell's Name, not its Id,
        /// using ordinal, case-sensitive string.Equals. Every comparison reads a property and so
        /// builds a throwaway cell. Example: "173" returns the cell with Id 11, while the digits
        /// "11" or a lowercase variant of any Name return null.
        /// </summary>
        public static PlatformCell GetPlatformCellByPlatformID(string platformId)
        {
            // A null platformId throws NullReferenceException here, because Equals is called on it
            // before any branch can match.
            if (platformId.Equals(PlatformsMapping.Douyu.Name))
            {
                return PlatformsMapping.Douyu;
            }
            else if (platformId.Equals(PlatformsMapping.Huya.Name))
            {
                return PlatformsMapping.Huya;
            }
            else if (platformId.Equals(PlatformsMapping.Longzhu.Name))
            {
                return PlatformsMapping.Longzhu;
            }
            else if (platformId.Equals(PlatformsMapping.Zhanqi.Name))
            {
                return PlatformsMapping.Zhanqi;
            }
            else if (platformId.Equals(PlatformsMapping.Panda.Name))
            {
                return PlatformsMapping.Panda;
            }
            else if (platformId.Equals(PlatformsMapping.Bilibili.Name))
            {
                return PlatformsMapping.Bilibili;
            }
            else if (platformId.Equals(PlatformsMapping.Quanmin.Name))
            {
                return PlatformsMapping.Quanmin;
            }
            else if (platformId.Equals(PlatformsMapping.Huomao.Name))
            {
                return PlatformsMapping.Huomao;
            }
            else if (platformId.Equals(PlatformsMapping.Qie.Name))
            {
                // The Name matched for this cell is "QQ.Live", not the property name, so callers
                // passing the property name get null. The same applies to Id 11 ("173"), Id 16
                // ("QQ.EGame") and Id 501 ("PandaXingyan").
                return PlatformsMapping.Qie;
            }
            else if (platformId.Equals(PlatformsMapping.Zhangyu.Name))
            {
                return PlatformsMapping.Zhangyu;
            }
            else if (platformId.Equals(PlatformsMapping.Wanmei173.Name))
            {
                return PlatformsMapping.Wanmei173;
            }
            else if (platformId.Equals(PlatformsMapping.CC.Name))
            {
                return PlatformsMapping.CC;
            }

            else if (platformId.Equals(PlatformsMapping.KK.Name))
            {
                return PlatformsMapping.KK;
            }
            else if (platformId.Equals(PlatformsMapping.Momo.Name))
            {
                // Only Name "Momo" (Id 14) matches here. The separate MomoClient cell has its own
                // Name and no branch in this chain, so this method never returns it.
                return PlatformsMapping.Momo;
            }
            else if (platformId.Equals(PlatformsMapping.Chushou.Name))
            {
                return PlatformsMapping.Chushou;
            }
            else if (platformId.Equals(PlatformsMapping.QieES.Name))
            {
                return PlatformsMapping.QieES;
            }
            else if (platformId.Equals(PlatformsMapping.Shiliulianmeng.Name))
            {
                return PlatformsMapping.Shiliulianmeng;
            }
            else if (platformId.Equals(PlatformsMapping.Yingke.Name))
            {
                return PlatformsMapping.Yingke;
            }
            else if (platformId.Equals(PlatformsMapping.Huajiao.Name))
            {
                return PlatformsMapping.Huajiao;
            }

            else if (platformId.Equals(PlatformsMapping.Laifeng.Name))
            {
                return PlatformsMapping.Laifeng;
            }
            else if (platformId.Equals(PlatformsMapping.Dawang.Name))
            {
                return PlatformsMapping.Dawang;
            }
            else if (platformId.Equals(PlatformsMapping.Feiyun.Name))
            {
                return PlatformsMapping.Feiyun;
            }
            else if (platformId.Equals(PlatformsMapping.IQiyi.Name))
            {
                return PlatformsMapping.IQiyi;
            }
            else if (platformId.Equals(PlatformsMapping.YY.Name))
            {
                return PlatformsMapping.YY;
            }
            else if (platformId.Equals(PlatformsMapping.Shihou.Name))
            {
                return PlatformsMapping.Shihou;
            }
            else if (platformId.Equals(PlatformsMapping.YiliaoV.Name))
            {
                return PlatformsMapping.YiliaoV;
            }
            else if (platformId.Equals(PlatformsMapping.Yizhibo.Name))
            {
                return PlatformsMapping.Yizhibo;
            }
            else if (platformId.Equals(PlatformsMapping.PandaXy.Name))
            {
                return PlatformsMapping.PandaXy;
            }
            else if (platformId.Equals(PlatformsMapping.DouyuSea.Name))
            {
                // The checks do not follow Id order (Id 101 is tested after Id 501), but all Names
                // are distinct, so the order does not change the result.
                return PlatformsMapping.DouyuSea;
            }
            else if (platformId.Equals(PlatformsMapping.Twitch.Name))
            {
                return PlatformsMapping.Twitch;
            }
            else return null;
        }

        /// <summary>
        /// 斗鱼TV
        /// </summary>
        public static PlatformCell Douyu
        {
            // Each static property builds a new PlatformCell on every read, so edits to a returned
            // cell never reach later callers; this holds for every property below.
            get
            {
                return new PlatformCell
                {
                    Id = 1,
                    Name = "Douyu",
                    Alias = "斗鱼"
                };
            }
        }

        /// <summary>
        /// 斗鱼海外
        /// </summary>
        public static PlatformCell DouyuSea
        {
            get
            {
                // Declared next to Id 1 although its Id is 101. Declaration order has no effect,
                // because both lookups name each property directly.
                return new PlatformCell
                {
                    Id = 101,
                    Name = "DouyuSea",
                    Alias = "斗鱼海外"
                };
            }
        }

        /// <summary>
        /// 虎牙直播
        /// </summary>
        public static PlatformCell Huya
        {
            get
            {
                return new PlatformCell
                {
                    Id = 2,
                    Name = "Huya",
                    Alias = "虎牙"
                };
            }
        }

        /// <summary>
        /// 龙珠
        /// </summary>
        public static PlatformCell Longzhu
        {
            get
            {
                return new PlatformCell
                {
                    Id = 3,
                    Name = "Longzhu",
                    Alias = "龙珠"
                };
            }
        }

        /// <summary>
        /// 战旗
        /// </summary>
        public static PlatformCell Zhanqi
        {
            get
            {
                return new PlatformCell
                {
                    Id = 4,
                    Name = "Zhanqi",
                    Alias = "战旗"
                };
            }
        }

        /// <summary>
        /// 熊猫
        /// </summary>
        public static PlatformCell Panda
        {
            get
            {
                return new PlatformCell
                {
                    Id = 5,
                    Name = "Panda",
                    Alias = "熊猫"
                };
            }
        }

        /// <summary>
        /// B站
        /// </summary>
        public static PlatformCell Bilibili
        {
            get
            {
                return new PlatformCell
                {
                    Id = 6,
                    Name = "Bilibili",
                    Alias = "B站"
                };
            }
        }

        /// <summary>
        /// 全民
        /// </summary>
        public static PlatformCell Quanmin
        {
            get
            {
                return new PlatformCell
                {
                    Id = 7,
                    Name = "Quanmin",
                    Alias = "全民"
                };
            }
        }

        /// <summary>
        /// 火猫TV
        /// </summary>
        public static PlatformCell Huomao
        {
            get
            {
                return new PlatformCell
                {
                    Id = 8,
                    Name = "Huomao",
                    Alias = "火猫"
                };
            }
        }
        /// <summary>
        /// 企鹅
        /// </summary>
        public static PlatformCell Qie
        {
            get
            {
                return new PlatformCell
                {
                    Id = 9,
                    Name = "QQ.Live",
                    Alias = "企鹅直播"
                };
            }
        }

        /// <summary>
        /// 章鱼TV
        /// </summary>
        public static PlatformCell Zhangyu
        {
            get
            {
                return new PlatformCell
                {
                    Id = 10,
                    Name = "Zhangyu",
                    Alias = "章鱼"
                };
            }
        }

        /// <summary>
        /// 173TV
        /// </summary>
        public static PlatformCell Wanmei173
        {
            get
            {
                // Name is the digit string "173" while the Id is 11, so a caller that converts the
                // Id to text cannot use the Name lookup; use GetPlatformCell(11) instead.
                return new PlatformCell
                {
                    Id = 11,
                    Name = "173",
                    Alias = "妖气山"
                };
            }
        }

        /// <summary>
        /// CC
        /// </summary>
        public static PlatformCell CC
        {
            get
            {
                // Id 12 uses the same text for Name and Alias, as do Ids 13, 57 and 801, so
                // anything showing Alias shows the key itself.
                return new PlatformCell
                {
                    Id = 12,
                    Name = "CC",
                    Alias = "CC"
                };
            }
        }

        /// <summary>
        /// KK
        /// </summary>
        public static PlatformCell KK
        {
            get
            {
                return new PlatformCell
                {
                    Id = 13,
                    Name = "KK",
                    Alias = "KK"
                };
            }
        }

        /// <summary>
        /// Momo
        /// </summary>
        public static PlatformCell Momo
        {
            get
            {
                return new PlatformCell
                {
                    Id = 14,
                    Name = "Momo",
                    Alias = "陌陌"
                };
            }
        }

        /// <summary>
        /// 触手
        /// </summary>
        public static PlatformCell Chushou
        {
            get
            {
                return new PlatformCell
                {
                    Id = 15,
                    Name = "Chushou",
                    Alias = "触手"
                };
            }
        }

        /// <summary>
        /// QQ.ES
        /// </summary>
        public static PlatformCell QieES
        {
            get
            {
                // Id 16 is followed by 18 and no cell has Id 17, so GetPlatformCell(17) returns
                // null.
                return new PlatformCell
                {
                    Id = 16,
                    Name = "QQ.EGame",
                    Alias = "企鹅电竞"
                };
            }
        }

        /// <summary>
        /// 石榴TV
        /// </summary>
        public static PlatformCell Shiliulianmeng
        {
            get
            {
                return new PlatformCell
                {
                    Id = 18,
                    Name = "Shiliulianmeng",
                    Alias = "石榴联盟"
                };
            }
        }

        /// <summary>
        /// 映客TV
        /// </summary>
        public static PlatformCell Yingke
        {
            get
            {
                // Ids 19 and 22–27 are likewise unassigned in this catalogue and miss in
                // GetPlatformCell.
                return new PlatformCell
                {
                    Id = 20,
                    Name = "Yingke",
                    Alias = "映客"
                };
            }
        }

        /// <summary>
        /// 花椒
        /// </summary>
        public static PlatformCell Huajiao
        {
            get
            {
                return new PlatformCell
                {
                    Id = 21,
                    Name = "Huajiao",
                    Alias = "花椒"
                };
            }
        }

        /// <summary>
        /// 来疯TV
        /// </summary>
        public static PlatformCell Laifeng
        {
            get
            {
                return new PlatformCell
                {
                    Id = 28,
                    Name = "Laifeng",
                    Alias = "来疯"
                };
            }
        }

        /// <summary>
        /// 大王直播
        /// </summary>
        public static PlatformCell Dawang
        {
            get
            {
                return new PlatformCell
                {
                    Id = 29,
                    Name = "Dawang",
                    Alias = "大王"
                };
            }
        }

        /// <summary>
        /// 飞云
        /// </summary>
        public static PlatformCell Feiyun
        {
            get
            {
                return new PlatformCell
                {
                    Id = 30,
                    Name = "Feiyun",
                    Alias = "飞云"
                };
            }
        }

        /// <summary>
        /// 爱奇艺
        /// </summary>
        public static PlatformCell IQiyi
        {
            get
            {
                // Ids jump from 30 to 56, so any value in between returns null from
                // GetPlatformCell.
                return new PlatformCell
                {
                    Id = 56,
                    Name = "IQiyi",
                    Alias = "爱奇艺"
                };
            }
        }

        /// <summary>
        /// YY
        /// </summary>
        public static PlatformCell YY
        {
            get
            {
                return new PlatformCell
                {
                    Id = 57,
                    Name = "YY",
                    Alias = "YY"
                };
            }
        }

        /// <summary>
        /// 狮吼
        /// </summary>
        public static PlatformCell Shihou
        {
            get
            {
                return new PlatformCell
                {
                    Id = 58,
                    Name = "Shihou",
                    Alias = "狮吼"
                };
            }
        }

        /// <summary>
        /// 医疗V
        /// </summary>
        public static PlatformCell YiliaoV
        {
            get
            {
                // Ids 101–103 form a separate block that GetPlatformCell lists as its own cases
                // after 58.
                return new PlatformCell
                {
                    Id = 102,
                    Name = "YiliaoV",
                    Alias = "医疗V"
                };
            }
        }

        /// <summary>
        /// 一直播
        /// </summary>
        public static PlatformCell Yizhibo
        {
            get
            {
                return new PlatformCell
                {
                    Id = 103,
                    Name = "Yizhibo",
                    Alias = "一直播"
                };
            }
        }

        /// <summary>
        /// 熊猫星颜
        /// </summary>
        public static PlatformCell PandaXy
        {
            get
            {
                // Name "PandaXingyan" differs from both the property name and the Name "Panda" of
                // Id 5, so the two cells never collide in the Name lookup.
                return new PlatformCell
                {
                    Id = 501,
                    Name = "PandaXingyan",
                    Alias = "熊猫星颜"
                };
            }
        }

        /// <summary>
        /// Twitch
        /// </summary>
        public static PlatformCell Twitch
        {
            get
            {
                // Id 801 is the highest Id and the last branch of both lookups.
                return new PlatformCell
                {
                    Id = 801,
                    Name = "Twitch",
                    Alias = "Twitch"
                };
            }
        }

        /// <summary>
        /// 美拍 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell Meipai
        {
            get
            {
                // From here on the cells set only Name and Alias. Their Id keeps whatever default
                // PlatformCell has, since this class never assigns it. Neither lookup has a branch
                // for these seven Names, so they are reachable only through their properties.
                return new PlatformCell
                {
                    Name = "Meipai",
                    Alias = "美拍"
                };
            }
        }

        /// <summary>
        /// 陌陌客户端 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell MomoClient
        {
            get
            {
                // Name "MomoClient" is distinct from "Momo", so passing it to
                // GetPlatformCellByPlatformID returns null rather than the Id 14 cell.
                return new PlatformCell
                {
                    Name = "MomoClient",
                    Alias = "陌陌客户端"
                };
            }
        }

        /// <summary>
        /// NOW直播 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell Now
        {
            get
            {
                return new PlatformCell
                {
                    Name = "Now",
                    Alias = "NOW直播"
                };
            }
        }

        /// <summary>
        /// 快手 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell Kuaishou
        {
            get
            {
                return new PlatformCell
                {
                    Name = "Kuaishou",
                    Alias = "快手"
                };
            }
        }

        /// <summary>
        /// 知乎 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell Zhihu
        {
            get
            {
                return new PlatformCell
                {
                    Name = "Zhihu",
                    Alias = "知乎"
                };
            }
        }

        /// <summary>
        /// 抖音 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell DouYin
        {
            get
            {
                return new PlatformCell
                {
                    Name = "DouYin",
                    Alias = "抖音"
                };
            }
        }

        /// <summary>
        /// 4399 (DanmuPro reads only Name and Alias; the same names as Calabash.Dialog's platform chooser)
        /// </summary>
        public static PlatformCell Youpai
        {
            get
            {
                // Name and Alias are both "4399" and neither matches the property name, so code
                // keyed on Name must use that string.
                return new PlatformCell
                {
                    Name = "4399",
                    Alias = "4399"
                };
            }
        }
    }
}
