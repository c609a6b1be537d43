using CalabashTools;

namespace Calabash.ASR.Config
{
    /// <summary>
    /// 优视科技配置文件
    /// </summary>
    internal class USCConfig
    {
        /// <summary>
        /// Static readonly, so each value is computed once, when the class is first used.
        /// </summary>
        internal static readonly string APP_KEY = Encrypt.TEXT("YOUR_USC_APP_KEY");
        internal static readonly string APP_SECRET = Encrypt.TEXT("YOUR_USC_APP_SECRET");
    }
}
