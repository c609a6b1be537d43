/*
 * Decides whether a chat message contains any word from a comma-separated block list.
 */
namespace DanmuPro.BLL
{
    public class ShieldBLL
    {
        /// <summary>
        /// 判断该弹幕是否要屏蔽
        /// </summary>
        internal static bool IsShield(string chatText, string wordShield)
        {
            if (string.IsNullOrEmpty(wordShield))
            {
                return false;
            }
            bool isShield = false;
            // Full-width and ASCII commas both split words, and empty entries are skipped. Words
            // are not trimmed, so "ad, spam" matches " spam" only with its leading space. For
            // example, the list "广告，spam" blocks "buy spam now".
            var strs = wordShield.Split('，', ',');
            for (int i = 0; i < strs.Length; i++)
            {
                if (!strs[i].Equals("") && chatText.Contains(strs[i]))
                {
                    isShield = true;
                    break;
                }
            }
            return isShield;
        }
    }
}
