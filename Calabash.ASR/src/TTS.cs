/*
 * Facade that holds one instance per synthesis engine and routes each call by the type of its
 * parameter model. The iFlytek path keeps state: InitiFlytek logs in and stores the result on the
 * shared TTSiFlytek instance, GetTTSStream uses that instance, and LoginOutiFlytek logs out. The
 * USC and Baidu methods call static methods and need no prior setup.
 */
using Calabash.ASR.Function;
using Calabash.ASR.Interface;
using Calabash.ASR.Param;
using System.IO;

namespace Calabash.ASR
{
    public class TTS : ITTS
    {
        /// <summary>
        /// 科大讯飞操作对象
        /// </summary>
        public TTSiFlytek ttsiFlytek;
        /// <summary>
        /// 优视科技操作对象
        /// </summary>
        public TTSUsc ttsUsc;
        /// <summary>
        /// 百度操作对象
        /// </summary>
        public TTSBaidu ttsBaidu;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TTS()
        {
            ttsiFlytek = new TTSiFlytek();
            ttsUsc = new TTSUsc();
            ttsBaidu = new TTSBaidu();
        }

        /// <summary>
        /// 初始化科大讯飞
        /// </summary>
        /// <param name="paramModel"></param>
        /// <returns></returns>
        public int InitiFlytek(TTSiFlytekParamModel paramModel)
        {
            string param = paramModel.GetLoginParam();
            // Recreated here if the public field was set to null. GetTTSStream does not recreate
            // it.
            if (ttsiFlytek == null)
                ttsiFlytek = new TTSiFlytek();
            int loginResult = ttsiFlytek.Login(param);
            // Storing the result lets GetTTSStream skip its retry loop when this login returned 0,
            // and retry up to five times when it did not.
            ttsiFlytek.LoginResult = loginResult;
            return loginResult;
        }

        /// <summary>
        /// 科大讯飞获取TTS结果
        /// </summary>
        /// <param name="paramModel"></param>
        public Stream GetTTSStream(string text, TTSiFlytekParamModel paramModel)
        {
            // Without a prior InitiFlytek, no login happens here: a fresh instance holds
            // LoginResult 0, so the retry loop is skipped.
            return ttsiFlytek.GetTTSStream(text, paramModel);
        }

        /// <summary>
        /// 签出登录
        /// </summary>
        public void LoginOutiFlytek()
        {
            if (ttsiFlytek == null)
                return;
            // Logs out the shared instance. Its stored LoginResult is left unchanged, so a later
            // GetTTSStream does not log in again on its own.
            ttsiFlytek.LoginOut();
        }

        /// <summary>
        /// 初始化USC后获取TTS结果
        /// </summary>
        /// <param name="paramModel"></param>
        /// <returns></returns>
        public Stream GeTTSStream(string text, TTSUscParamModel paramModel)
        {
            // Named GeTTSStream, so it is a separate method rather than an overload of
            // GetTTSStream. USC callers must use this name.
            return TTSUsc.GetTTSStream(text, paramModel);
        }

        /// <summary>
        /// 初始化百度后获取TTS结果
        /// </summary>
        /// <param name="paramModel"></param>
        /// <returns></returns>
        public Stream GetTTSStream(string text, TTSBaiduParamModel paramModel)
        {
            // Delegates to the static Baidu method. A null model or empty text returns null.
            return TTSBaidu.GetTTSStream(text, paramModel);
        }
    }
}
