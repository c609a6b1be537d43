/*
 * Synthesizes text into a WAV stream through the msc.dll TTS session API, keeping login state on
 * the instance. GetTTSStream retries login up to five times while the stored result is non-zero,
 * then begins a session and puts the text. After a 44-byte placeholder it polls for audio until
 * the data-end status, any status other than still-have-data, or more than 10 seconds of empty
 * polls. The placeholder is replaced by a header sized to the audio, and finally ends the session.
 * Login and LoginOut swallow exceptions from the native calls.
 */
using Calabash.ASR.Common;
using Calabash.ASR.Interface;
using Calabash.ASR.Param;
using CalabashTools;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Calabash.ASR.Function
{
    /// <summary>
    /// 科大讯飞转换类
    /// </summary>
    public class TTSiFlytek : ITTS
    {
        #region 接口参数和声明

        /// <summary>
        /// Sleep in milliseconds after an empty audio poll, and the step added to the silent-time
        /// counter.
        /// </summary>
        private const int QTTS_CRACK_MILLIS = 5;//每次取音频最5毫秒
        /// <summary>
        /// Limit on summed empty-poll sleep for one synthesis.
        /// </summary>
        private const int MAX_SILENT_MILLIS = 10000; //最多静音10秒
        /// <summary>
        /// Kept on the instance so finally can end the session. Each call overwrites it, so
        /// concurrent calls on one instance share it.
        /// </summary>
        private IntPtr session_ID;
        /// <summary>
        /// 0 means logged in. It starts at 0, so a fresh instance is treated as logged in and
        /// GetTTSStream tries no login until a non-zero result is stored.
        /// </summary>
        private int _loginResult;

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <param name="login_params"></param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int MSPLogin(string user, string password, string login_params);

        /// <summary>
        /// 登出
        /// </summary>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int MSPLogout();

        /// <summary>
        /// 开始会话
        /// </summary>
        /// <param name="_params"></param>
        /// <param name="errorcode"></param>
        /// <returns></returns>
        [DllImport("msc.dll", EntryPoint = "QTTSSessionBegin")]
        private static extern IntPtr QTTSSessionBegin(string param, ref int errorcode);

        /// <summary>
        /// 文本转换
        /// </summary>
        /// <param name=sessionID></param>
        /// <param name="src_text"></param>
        /// <param name=textlength></param>
        /// <param name="param"></param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QTTSTextPut(string sessionID, string src_text, int textlength, string param);

        /// <summary>
        /// 结束会话
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="ErrorInfo"></param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QTTSSessionEnd(string sessionID, string ErrorInfo);

        /// <summary>
        /// Polled by GetTTSStream, which treats a zero pointer as no audio yet and reads length,
        /// status and error code from the refs.
        /// </summary>
        [DllImport("msc.dll", EntryPoint = "QTTSAudioGet")]
        private static extern IntPtr QTTSAudioGet(string sessionID,ref int audiolenth, ref SynthStatusiFlytek sythstatus, ref int errorcode);
        #endregion

        internal int LoginResult { get { return _loginResult; } set { _loginResult = value; } }

        /// <summary>
        /// 科大讯飞请求接口
        /// </summary>
        /// <param name="text"></param>
        /// <param name="paramModel"></param>
        internal Stream GetTTSStream(string text, TTSiFlytekParamModel paramModel)
        {
            string loginParam = paramModel.GetLoginParam();

            //获取合成会话参数
            string _params = paramModel.GetSessionParam();

            int errorcode = 0;
            try
            {
                //4.2.Qtts Text Put
                MemoryStream memoryStream = new MemoryStream();
                // Empty or null text returns null before any login or session, but finally still
                // calls QTTSSessionEnd with the current session_ID.
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }
                int audiolen = 0;
                SynthStatusiFlytek synthStatus = SynthStatusiFlytek.MSP_TTS_FLAG_STILL_HAVE_DATA;

                //先判断是否登录过
                errorcode = _loginResult;

                // Retries only when the stored result is non-zero.
                if (errorcode != 0)
                {
                    // Up to five attempts, stopping at the first that returns 0. If all fail, the
                    // code still goes on to begin a session.
                    for (int i = 0; (_loginResult != 0 && i < 5); i++)
                    {
                        _loginResult = this.Login(loginParam);
                    }
                }

                //开始合成,获取sess_id
                session_ID = QTTSSessionBegin(_params, ref errorcode);
                // Any non-zero begin code returns null, and the session is still ended in finally.
                if (errorcode != 0)
                {
                    return null;
                }
                // The length passed is the byte count under Encoding.Default. Example: abcd under
                // a single-byte code page gives 4.
                errorcode = QTTSTextPut(SpeechBLL.Ptr2Str(session_ID),
                                        text,
                                        Encoding.Default.GetByteCount(text),
                                        null);

                if (errorcode != 0)
                {
                    return null;
                }

                //add wave header space
                memoryStream.Write(new byte[44], 0, 44); //头部留空

                // Total empty-poll time for the whole loop. It is not reset when audio arrives.
                int nSilentMillis = 0;
                // The status is updated through the ref on each poll. Any value other than
                // still-have-data ends the loop at the next check.
                while (SynthStatusiFlytek.MSP_TTS_FLAG_STILL_HAVE_DATA == synthStatus)
                {   //获取混合
                    IntPtr pAudio = QTTSAudioGet(SpeechBLL.Ptr2Str(session_ID),
                                                     ref audiolen,
                                                     ref synthStatus,
                                                     ref errorcode);
                    if (IntPtr.Zero == pAudio)
                    {
                        if (nSilentMillis > MAX_SILENT_MILLIS)
                        {
                            break;
                        }

                        Thread.Sleep(QTTS_CRACK_MILLIS);
                        nSilentMillis += QTTS_CRACK_MILLIS;
                        continue;
                    }
                    else
                    {
                        //创建数据
                        byte[] data = new byte[audiolen];
                        try
                        {
                            if (0 < audiolen)
                            {
                                // Copies only when the reported length is positive. A zero length
                                // appends nothing but still reaches the data-end check.
                                Marshal.Copy(pAudio, data, 0, audiolen);
                            }
                        }
                        catch (Exception)
                        {
                            continue; //系统未能读取到源数据  
                        }
                        memoryStream.Write(data, 0, data.Length);
                        // Breaks right after storing the chunk marked data-end, so that chunk's
                        // audio is kept.
                        if (SynthStatusiFlytek.MSP_TTS_FLAG_DATA_END == synthStatus)
                            break;
                    }
                }
                //creat waveheader bytes
                byte[] waveHeaderBytes = BitmapBLL.StructToBytes(SpeechBLL.getWave_Header((int)memoryStream.Length - 44));
                memoryStream.Position = 0;
                memoryStream.Write(waveHeaderBytes, 0, waveHeaderBytes.Length);
                memoryStream.Position = 0;
                return memoryStream;
            }
            catch (Exception)
            {
                // Any exception returns null, dropping the audio already collected.
                return null;
            }
            finally
            {
                //结束合成
                errorcode = QTTSSessionEnd(SpeechBLL.Ptr2Str(session_ID), "");
            }
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="loginParam"></param>
        /// <returns></returns>
        internal int Login(string loginParam)
        {
            // Stays -1 when MSPLogin throws, for example when msc.dll cannot be loaded.
            int result = -1;
            try
            {
                result = MSPLogin(null, null, loginParam); //第一个参数为用户名，第二个参数为·密码，传NULL即可，第三个参数是登录参数 
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// 签出登录
        /// </summary>
        internal void LoginOut()
        {
            try
            {
                // Exceptions from the native call are swallowed, so logging out never throws to
                // the caller.
                MSPLogout();
            }
            catch
            {

            }
        }
    }
}
