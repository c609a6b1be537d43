/*
 * USC synthesis parameters. AppKey and AppSecret default to USCConfig values copied at
 * construction. TTSUsc sends them as options together with Ttp, speed, pitch and volume; Speaker
 * is not sent.
 */
using Calabash.ASR.Config;

namespace Calabash.ASR.Param
{
    /// <summary>
    /// 优视科技参数对象
    /// </summary>
    public class TTSUscParamModel : TTSParam
    {
        private string _appKey = USCConfig.APP_KEY;
        public string AppKey
        {
            get { return _appKey; }
            set { _appKey = value; }
        }

        private string _appSecret = USCConfig.APP_SECRET;
        public string AppSecret
        {
            get { return _appSecret; }
            set { _appSecret = value; }
        }

        public string Ttp { get; set; }
    }
}
