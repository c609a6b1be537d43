/*
 * Catalogue of plugins. Each property builds a new PluginCell with a numeric Id, a Name key and a
 * display Alias. There is no lookup method here, so callers read the property they need. All
 * members are instance properties except DanmuPro, which is static and is read through the type.
 * Ids are 1, 1000 and 1001, then from 2001 onward mostly in steps of ten. Two cells share the Name
 * "GiftShow" and differ only by Id.
 */
namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// 插件列表字典
    /// </summary>
    public class PluginsMapping
    {
        /// <summary>
        /// 小葫芦管家
        /// </summary>
        public PluginCell OBSTools
        {
            // Built anew on every read, so changing the returned cell affects no other caller; the
            // same applies to each property below.
            get
            {
                return new PluginCell
                {
                    Id = 1,
                    Name = "OBSTools",
                    Alias = "小葫芦管家"
                };
            }
        }

        /// <summary>
        /// 弹幕助手
        /// </summary>
        public PluginCell OBSDanmu
        {
            get
            {
                // Ids 1000 and 1001 lie outside the 2001–2232 range that the remaining cells use.
                return new PluginCell
                {
                    Id = 1000,
                    Name = "OBSDanmu",
                    Alias = "小葫芦弹幕助手"
                };
            }
        }

        /// <summary>
        /// 弹幕助手5.0
        /// </summary>
        public static PluginCell DanmuPro
        {
            // Static, unlike its neighbours, so read it as PluginsMapping.DanmuPro; an instance
            // expression such as mapping.DanmuPro does not compile in C#.
            get
            {
                return new PluginCell
                {
                    Id = 1001,
                    Name = "DanmuPro",
                    Alias = "小葫芦弹幕助手5.0"
                };
            }
        }

        /// <summary>
        /// 歌曲显示插件
        /// </summary>
        public PluginCell BGM
        {
            get
            {
                // Id 2001 starts the step-of-ten sequence 2001, 2011, 2021 and so on that most
                // later cells follow.
                return new PluginCell
                {
                    Id = 2001,
                    Name = "BGM",
                    Alias = "小葫芦歌曲显示插件"
                };
            }
        }

        /// <summary>
        /// 点歌插件
        /// </summary>
        public PluginCell Music
        {
            get
            {
                return new PluginCell
                {
                    Id = 2011,
                    Name = "Music",
                    Alias = "小葫芦点歌插件"
                };
            }
        }

        /// <summary>
        /// 礼物插件
        /// </summary>
        public PluginCell GiftShow
        {
            get
            {
                return new PluginCell
                {
                    Id = 2021,
                    Name = "GiftShow",
                    Alias = "小葫芦礼物秀插件"
                };
            }
        }
        /// <summary>
        /// 打算用来给插件强行升级的
        /// </summary>
        public PluginCell GiftShow2
        {
            // Same Name and Alias as GiftShow (Id 2021) but with Id 2222, so anything keyed on
            // Name or Alias cannot tell the two apart; only Id separates them.
            get
            {
                return new PluginCell
                {
                    Id = 2222,
                    Name = "GiftShow",
                    Alias = "小葫芦礼物秀插件"
                };
            }
        }

        /// <summary>
        /// 效果插件
        /// </summary>
        public PluginCell EffectPro
        {
            get
            {
                return new PluginCell
                {
                    Id = 2031,
                    Name = "EffectPro",
                    Alias = "小葫芦特效插件"
                };
            }
        }

        /// <summary>
        /// 抽奖插件
        /// </summary>
        public PluginCell LotteryPro
        {
            get
            {
                return new PluginCell
                {
                    Id = 2041,
                    Name = "LotteryPro",
                    Alias = "小葫芦抽奖插件"
                };
            }
        }

        /// <summary>
        /// 答谢插件
        /// </summary>
        public PluginCell ThanksPro
        {
            get
            {
                return new PluginCell
                {
                    Id = 2051,
                    Name = "ThanksPro",
                    Alias = "小葫芦答谢水友插件"
                };
            }
        }

        /// <summary>
        /// 随机弹幕插件
        /// </summary>
        public PluginCell RandomDanmuPro
        {
            get
            {
                return new PluginCell
                {
                    Id = 2061,
                    Name = "RandomDanmuPro",
                    Alias = "小葫芦随机弹幕插件"
                };
            }
        }

        /// <summary>
        /// 按键插件
        /// </summary>
        public PluginCell BoardShow
        {
            get
            {
                return new PluginCell
                {
                    Id = 2071,
                    Name = "BoardShow",
                    Alias = "小葫芦按键插件"
                };
            }
        }

        /// <summary>
        /// 图片插件
        /// </summary>
        public PluginCell ImagePro
        {
            get
            {
                return new PluginCell
                {
                    Id = 2081,
                    Name = "ImagePro",
                    Alias = "小葫芦超级图片源插件"
                };
            }
        }



        /// <summary>
        /// 时间源插件
        /// </summary>
        public PluginCell Clock
        {
            get
            {
                return new PluginCell
                {
                    Id = 2091,
                    Name = "Clock",
                    Alias = "小葫芦时间插件"
                };
            }
        }

        /// <summary>
        /// 字幕源插件
        /// </summary>
        public PluginCell Zimu
        {
            get
            {
                return new PluginCell
                {
                    Id = 2101,
                    Name = "Zimu",
                    Alias = "小葫芦实时字幕插件"
                };
            }
        }

        /// <summary>
        /// 文字轮播插件
        /// </summary>
        public PluginCell Timertext
        {
            get
            {
                return new PluginCell
                {
                    Id = 2111,
                    Name = "Timertext",
                    Alias = "小葫芦文字轮播插件"
                };
            }
        }

        /// <summary>
        /// Id 2121 follows 2111 and precedes 2131; the next declared Id after that is 2151, so no
        /// cell here has Id 2141.
        /// </summary>
        public PluginCell Antifreeze
        {
            get
            {
                return new PluginCell
                {
                    Id = 2121,
                    Name = "Antifreeze",
                    Alias = "小葫芦防卡死游戏源插件"
                };
            }
        }

        /// <summary>
        /// 捐赠任务插件
        /// </summary>
        public PluginCell Donatepot
        {
            get
            {
                return new PluginCell
                {
                    Id = 2131,
                    Name = "Donatepot",
                    Alias = "小葫芦礼物任务插件"
                };
            }
        }

        /// <summary>
        /// 签到插件
        /// </summary>
        public PluginCell SignIn
        {
            get
            {
                return new PluginCell
                {
                    Id = 2151,
                    Name = "SignIn",
                    Alias = "小葫芦签到插件"
                };
            }
        }
        /// <summary>
        /// 投票插件
        /// </summary>
        public PluginCell Vote
        {
            get
            {
                return new PluginCell
                {
                    Id = 2161,
                    Name = "Vote",
                    Alias = "小葫芦投票插件"
                };
            }
        }

        /// <summary>
        /// 自动串流插件
        /// </summary>
        public PluginCell Streamstable
        {
            get
            {
                return new PluginCell
                {
                    Id = 2171,
                    Name = "Streamstable",
                    Alias = "小葫芦自动串流插件"
                };
            }
        }
        /// <summary>
        /// 中文文字插件
        /// </summary>
        public PluginCell Chipmunktxt
        {
            get
            {
                return new PluginCell
                {
                    Id = 2181,
                    Name = "Chipmunktxt",
                    Alias = "小葫芦中文字体文字源"
                };
            }
        }

        /// <summary>
        /// 内嵌播放插件
        /// </summary>
        public PluginCell Ssbfq
        {
            get
            {
                return new PluginCell
                {
                    Id = 2191,
                    Name = "Ssbfq",
                    Alias = "小葫芦OBS内置播放器"
                };
            }
        }

        /// <summary>
        /// 熊猫直播录制助手插件
        /// </summary>
        public PluginCell Pandarecorder
        {
            get
            {
                return new PluginCell
                {
                    Id = 2201,
                    Name = "Pandarecorder",
                    Alias = "小葫芦熊猫直播录制助手"
                };
            }
        }

        /// <summary>
        /// AirPlayer专用源插件
        /// </summary>
        public PluginCell Airplay
        {
            get
            {
                return new PluginCell
                {
                    Id = 2211,
                    Name = "Airplay",
                    Alias = "小葫芦AirPlayer专用源"
                };
            }
        }

        /// <summary>
        /// 斗图神器插件
        /// </summary>
        public PluginCell EmojiGame
        {
            get
            {
                // Id 2221 is one below the 2222 of GiftShow2, but the two cells share no Name or
                // Alias.
                return new PluginCell
                {
                    Id = 2221,
                    Name = "EmojiGame",
                    Alias = "小葫芦斗图神器"
                };
            }
        }


        /// <summary>
        /// 回放插件
        /// </summary>
        public PluginCell Replay
        {
            get
            {
                // Id 2232 breaks the step-of-ten pattern and ends in 2, like 2222, so code that
                // assumes Ids ending in 1 misses both.
                return new PluginCell
                {
                    Id = 2232,
                    Name = "Replay",
                    Alias = "小葫芦回放插件"
                };
            }
        }
    }
}
