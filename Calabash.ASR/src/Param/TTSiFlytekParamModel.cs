/*
 * Builds the iFlytek login and session strings. LoginId defaults to the configured app id.
 * GetSessionParam fixes the text encoding, rdn and sample rate, then appends speed, volume, pitch
 * and voice name from the shared settings. TextEncoding, Rdn and Rate are not read by either
 * method.
 */
using Calabash.ASR.Config;
using Calabash.ASR.Interface;

namespace Calabash.ASR.Param
{
    /// <summary>
    /// 科大讯飞
    /// </summary>
    public class TTSiFlytekParamModel : TTSParam
    {

        #region 登录参数
        /// <summary>
        /// 科大讯飞app_id号
        /// </summary>
        private string _loginId = iFlytekConfig.APP_ID;
        public string LoginId
        {
            get { return _loginId; }
            set { _loginId = value; }
        }
        #endregion

        #region 会话参数

        public string TextEncoding { get; set; }
        public int Rdn { get; set; }
        public int Rate { get; set; }

        /// <summary>
        /// 获取登录使用的参数值
        /// </summary>
        /// <returns></returns>
        public string GetLoginParam()
        {
            return $"appid={LoginId}";
        }

        /// <summary>
        /// 获取开启会话使用的参数
        /// </summary>
        /// <returns></returns>
        public string GetSessionParam()
        {
            string session_begin_params = $"text_encoding = UTF-8,rdn = 2, sample_rate = 16000";

            // Example: Speed 50, Volume 60 and Tone 40 append speed=50,volume=60,pitch=40. A null
            // Speaker leaves voice_name= with nothing after it.
            string params_str = $"{session_begin_params},speed={Speed},volume={Volume},pitch={Tone},voice_name={Speaker}";
            return params_str;
        }
        #endregion
    }
}
