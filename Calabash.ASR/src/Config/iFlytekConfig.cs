using CalabashTools;

namespace Calabash.ASR.Config
{
    /// <summary>
    /// 科大讯飞配置文件
    /// </summary>
    internal class iFlytekConfig
    {
        /// <summary>
        /// 账号appid
        /// </summary>
        internal static readonly string APP_ID = Encrypt.TEXT("YOUR_IFLYTEK_APP_ID");
        /// <summary>
        /// 语音识别 默认参数
        /// </summary>
        internal static readonly string AsrSessionParam = Encrypt.TEXT("sub=iat,aue=speex-wb,,rst=plain,language=zh_cn,sample_rate=8000,domain=iat");
    }
}
