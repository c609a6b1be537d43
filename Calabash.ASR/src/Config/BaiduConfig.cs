/*
 * Holds static defaults for the Baidu credentials, which TTSBaiduParamModel copies into each new
 * instance, plus a text length limit.
 */
using CalabashTools;

namespace Calabash.ASR.Config
{
    public class BaiduConfig
    {
        internal static string APP_ID = Encrypt.TEXT("");
        internal static string API_KEY = Encrypt.TEXT("");
        internal static string SECRET_KEY = Encrypt.TEXT("");
        internal const int TEXT_MAX_LENGTH = 1024;
    }
}
