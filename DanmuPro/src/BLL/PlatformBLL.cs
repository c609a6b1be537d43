/*
 * Maps platform identifiers to a logo image path and to a display name, builds a sample chat
 * message, and turns gift counts into short numbers with a Chinese unit suffix. The two lookups
 * build a new dictionary on every call and return an empty string for an identifier they don't
 * hold. The string overload of SmartExpression takes the first digit run from the text through
 * GetGiftNumber, parses it as a decimal and passes it to the decimal overload, which picks the
 * unit.
 */
using Calabash.Platform.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DanmuPro.BLL
{
    class PlatformBLL
    {
        /// <summary>
        /// Returns the relative image path stored for platformId, keyed by each PlatformsMapping
        /// entry's Name. Matching uses the dictionary's default comparer, so it is case-sensitive.
        /// </summary>
        internal static string GetLogopathByPlatform(string platformId)
        {
            // Rebuilt on each call. Dictionary.Add throws ArgumentException on a repeated key, so
            // every Name added below must be distinct or every call fails.
            IDictionary<string, string> mapping = new Dictionary<string, string>();
            mapping.Add(PlatformsMapping.Douyu.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_douyu.png"));
            mapping.Add(PlatformsMapping.Huya.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_huya.png"));
            mapping.Add(PlatformsMapping.Longzhu.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_longzhu.png"));
            mapping.Add(PlatformsMapping.Zhanqi.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_zhanqi.png"));
            mapping.Add(PlatformsMapping.Panda.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_panda.png"));
            mapping.Add(PlatformsMapping.Bilibili.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_bilibili.png"));
            mapping.Add(PlatformsMapping.Quanmin.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_quanmin.png"));
            mapping.Add(PlatformsMapping.Huomao.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_huomao.png"));
            mapping.Add(PlatformsMapping.Qie.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_qie.png"));
            mapping.Add(PlatformsMapping.Zhangyu.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_zhangyu.png"));
            mapping.Add(PlatformsMapping.Wanmei173.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_173.png"));
            mapping.Add(PlatformsMapping.Chushou.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_chushou.png"));//触手
            mapping.Add(PlatformsMapping.Dawang.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_dawang.jpg"));//大王
            mapping.Add(PlatformsMapping.Feiyun.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_feiyun.jpg"));//飞云
            mapping.Add(PlatformsMapping.Huajiao.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_huajiao.png"));//花椒
            mapping.Add(PlatformsMapping.IQiyi.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_iqiyi.png"));//爱奇艺
            mapping.Add(PlatformsMapping.KK.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_kk.png"));//KK
            mapping.Add(PlatformsMapping.Laifeng.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_laifeng.png"));//来疯直播
            mapping.Add(PlatformsMapping.Momo.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_momo.png"));//陌陌直播
            mapping.Add(PlatformsMapping.PandaXy.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_pandaxingyan.png"));//熊猫星颜
            mapping.Add(PlatformsMapping.QieES.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_qiees.png"));// 企鹅电竞
            mapping.Add(PlatformsMapping.Yingke.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_yingke.png"));//映客直播
            mapping.Add(PlatformsMapping.Yizhibo.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_yizhibo.png"));//一直播
            mapping.Add(PlatformsMapping.YY.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_yy.png"));//yy直播
            mapping.Add(PlatformsMapping.DouyuSea.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_douyu_overseas.png"));//斗鱼海外
            mapping.Add(PlatformsMapping.Twitch.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_twitch.png"));
            mapping.Add(PlatformsMapping.Meipai.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_meipai.png"));
            mapping.Add(PlatformsMapping.MomoClient.Name, Encrypt.TEXT("Images/PlatfromLogo/logo_momoclient.png"));

            // From here the paths are added as literal strings instead of being passed through
            // Encrypt.TEXT.
            mapping.Add(PlatformsMapping.Now.Name, "Images/PlatfromLogo/logo_now.png");
            mapping.Add(PlatformsMapping.Kuaishou.Name, "Images/PlatfromLogo/logo_Kuaishou.png");
            mapping.Add(PlatformsMapping.Zhihu.Name, "Images/PlatfromLogo/logo_zhihu.png");
            mapping.Add(PlatformsMapping.DouYin.Name, "Images/PlatfromLogo/logo_DouYin.jpg");

            mapping.Add(PlatformsMapping.Youpai.Name, "Images/PlatfromLogo/logo_4399.jpg");//4399
            // An unknown or differently cased id yields an empty string instead of a
            // KeyNotFoundException from the indexer. A null id makes ContainsKey throw
            // ArgumentNullException.
            if (!mapping.ContainsKey(platformId))
            {
                return "";
            }
            return mapping[platformId];
        }

        /// <summary>
        /// Returns the display name for platformId. The first keys are Encrypt.TEXT applied to
        /// literal identifiers, and the later ones are a PlatformsMapping Name paired with its
        /// Alias. A caller's id must equal whichever key form was added.
        /// </summary>
        internal static string GetPlatformNameById(string platformId)
        {
            IDictionary<string, string> mapping = new Dictionary<string, string>();
            mapping.Add(Encrypt.TEXT("Douyu"), Encrypt.TEXT("斗鱼"));
            mapping.Add(Encrypt.TEXT("Huya"), Encrypt.TEXT("虎牙"));
            mapping.Add(Encrypt.TEXT("Longzhu"), Encrypt.TEXT("龙珠"));
            mapping.Add(Encrypt.TEXT("Zhanqi"), Encrypt.TEXT("战旗"));
            mapping.Add(Encrypt.TEXT("Panda"), Encrypt.TEXT("熊猫"));
            mapping.Add(Encrypt.TEXT("Bilibili"), Encrypt.TEXT("B站"));
            mapping.Add(Encrypt.TEXT("Quanmin"), Encrypt.TEXT("全民"));
            mapping.Add(Encrypt.TEXT("Huomao"), Encrypt.TEXT("火猫"));
            mapping.Add(Encrypt.TEXT("Qie"), Encrypt.TEXT("企鹅"));
            mapping.Add(Encrypt.TEXT("Zhangyu"), Encrypt.TEXT("章鱼"));
            mapping.Add(Encrypt.TEXT("173"), Encrypt.TEXT("妖气山"));
            mapping.Add(Encrypt.TEXT("Chushou"), Encrypt.TEXT("触手"));

            mapping.Add(Encrypt.TEXT("Dawang"), Encrypt.TEXT("大王"));
            mapping.Add(Encrypt.TEXT("Feiyun"), Encrypt.TEXT("飞云"));
            mapping.Add(Encrypt.TEXT("Huajiao"), Encrypt.TEXT("花椒"));
            mapping.Add(Encrypt.TEXT("Iqiyi"), Encrypt.TEXT("爱奇艺"));
            mapping.Add(Encrypt.TEXT("KK"), Encrypt.TEXT("KK"));
            mapping.Add(Encrypt.TEXT("Laifeng"), Encrypt.TEXT("来疯"));
            mapping.Add(Encrypt.TEXT("Momo"), Encrypt.TEXT("陌陌"));
            mapping.Add(Encrypt.TEXT("Pandaxingyan"), Encrypt.TEXT("熊猫星颜"));
            mapping.Add(Encrypt.TEXT("Qiees"), Encrypt.TEXT("企鹅电竞"));
            mapping.Add(Encrypt.TEXT("Yingke"), Encrypt.TEXT("映客"));
            mapping.Add(Encrypt.TEXT("Yizhibo"), Encrypt.TEXT("一直播"));
            mapping.Add(Encrypt.TEXT("YY"), Encrypt.TEXT("YY"));
            mapping.Add(PlatformsMapping.Now.Name, PlatformsMapping.Now.Alias);
            mapping.Add(PlatformsMapping.Kuaishou.Name, PlatformsMapping.Kuaishou.Alias);
            mapping.Add(PlatformsMapping.Zhihu.Name, PlatformsMapping.Zhihu.Alias);
            mapping.Add(PlatformsMapping.DouYin.Name, PlatformsMapping.DouYin.Alias);
            mapping.Add(PlatformsMapping.Youpai.Name, PlatformsMapping.Youpai.Alias);
            if (!mapping.ContainsKey(platformId))
            {
                return "";
            }
            return mapping[platformId];
        }

        /// <summary>
        /// 生成模拟弹幕
        /// </summary>
        internal static ChatMessage GenerateImitateChatMessage()
        {
            // Each call returns a new message with fixed text and a sender whose Role is
            // UserRole.超管 and whose Vip is set, so callers never share the object.
            ChatMessage chatModel = new ChatMessage();
            chatModel.Text = Encrypt.TEXT("发送了一条测试内容");
            chatModel.FromUser = new User()
            {
                Name = Encrypt.TEXT("nornelio"),
                NickName = Encrypt.TEXT("nornelio"),
                Role = UserRole.超管,
                Vip = Encrypt.TEXT("VIP")
            };
            return chatModel;
        }

        /// <summary>
        /// 智能转换为合适的提示单位
        /// </summary>
        internal static string SmartExpression(string input)
        {
            // Null or empty input returns an empty string, while text that merely has no digits
            // ends up as "0".
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }
            // Only the first run of ASCII digits counts: "x12y345" gives "12".
            string number = GetGiftNumber(input);
            decimal outnumber;
            // The parse result is ignored. When no digits were found, or the digit run overflows
            // decimal, outnumber stays 0 and the result is "0".
            decimal.TryParse(number, out outnumber);
            return SmartExpression(outnumber);
        }

        /// <summary>
        /// Chooses the largest unit the count exceeds. The tests are strict, so exactly 1000 gives
        /// "1000", 1500 gives EstimateValue1(1.5) followed by 千, and 15000 gives
        /// EstimateValue1(1.5) followed by 万. Zero and negative counts fall through to ToString.
        /// </summary>
        internal static string SmartExpression(decimal count)
        {
            if ((count / 100000000) > 1)
            {
                return string.Format("{0}亿", NumberUtils.EstimateValue1(count / 100000000));
            }
            else if ((count / 10000) > 1)
            {
                return string.Format("{0}万", NumberUtils.EstimateValue1(count / 10000));
            }
            else if ((count / 1000) > 1)
            {
                return string.Format("{0}千", NumberUtils.EstimateValue1(count / 1000));
            }
            return count.ToString();
        }

        /// <summary>
        /// Returns the first match of [0-9]+ in input, or an empty string when there is none. The
        /// loop stops after one match, and a null input makes Regex.Matches throw.
        /// </summary>
        internal static string GetGiftNumber(string input)
        {
            string uname = "";
            foreach (Match match in Regex.Matches(input, @"[0-9]+"))
            {
                uname = match.Value;
                break;
            }
            return uname;
        }

        /// <summary>
        /// 智能转换为合适的提示单位
        /// </summary>
        internal static string SmartExpression(double value)
        {
            // Unlike the decimal overload, this test is inclusive and no unit is appended. For
            // example, 10000 becomes EstimateValue(1, 2) as plain text, while 9999.5 is returned
            // through double.ToString unchanged.
            if ((value / 10000) >= 1)
            {
                return string.Format("{0}", NumberUtils.EstimateValue((value / 10000), 2));
            }
            return value.ToString();
        }
    }
}
