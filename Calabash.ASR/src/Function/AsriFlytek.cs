/*
 * Runs speech recognition on an audio file through the msc.dll session API. Asr logs in with the
 * configured app id, runs one recognition session and logs out; a failed login returns an empty
 * string without starting a session. AutomaticSpeechRecognition builds the session string from the
 * model and writes the file in 640-byte chunks, fetching text whenever a write reports success. It
 * then sends a final write marked last and polls a bounded number of times for the rest. Errors
 * raised inside are printed, the session is ended, and the text gathered so far is returned.
 */
using System;
using System.Runtime.InteropServices;
using Calabash.ASR.Interface;
using System.IO;
using System.Threading;
using Calabash.ASR.Param;
using Calabash.ASR.Common;
using Calabash.ASR.Config;

namespace Calabash.ASR.Function
{
    /// <summary>
    /// 科大讯飞语音识别
    /// </summary>
    internal class AsriFlytek : IAsr
    {
        #region 接口声明和定义


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="configs">初始化参数</param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QISRInit(string configs);

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="configs">登录参数</param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int MSPLogin(string username, string password, string configs);

        /// <summary>
        /// 开始会话
        /// </summary>
        /// <param name="grammarList">语法列表，不需要则传NULL</param>
        /// <param name="configs">会话参数</param>
        /// <param name="errorCode">会话调用返回的状态</param>
        /// <returns>会话ID,NULL表示调用失败，可以通过errorCode获取错误码</returns>
        [DllImport("msc.dll", EntryPoint = "QISRSessionBegin")]
        private static extern IntPtr QISRSessionBegin(string grammarList, string _params, ref int errorCode);

        /// <summary>
        /// 激活语法
        /// </summary>
        /// <param name="sessionID">会话ID</param>
        /// <param name="grammar">语法ID</param>
        /// <param name="type">类型，0-语法路径形式，1-语法内容形式</param>
        /// <param name="weight">权重</param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QISRGrammarActivate(string sessionID, string grammar, string type, int weight);

        /// <summary>
        /// 写入音频数据
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="waveData">原始PCM格式数据</param>
        /// <param name="waveLen">数据长度</param>
        /// <param name="audioStatus">音频状态</param>
        /// <param name="epStatus"></param>
        /// <param name="recogStatus"></param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QISRAudioWrite(string sessionID, IntPtr waveData, uint waveLen, AudioStatusiFlytek audioStatus,
            ref EpStatusiFlytek epStatus, ref RecogStatusiFlytek recogStatus);

        /// <summary>
        /// 获取识别结果
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="rsltStatus"></param>
        /// <param name="waitTime"></param>
        /// <param name="errorCode"></param>
        /// <returns>识别结果，当br
        /// rec_status为MSP_REC_STATUS_SUCCESS并且result为非空的时候表示返回了识别结果，返回结果形式请参看文档中“识别结果”章</returns>
        [DllImport("msc.dll", EntryPoint = "QISRGetResult")]
        private static extern IntPtr QISRGetResult(string sessionID, ref RecogStatusiFlytek rsltStatus, int waitTime, ref int errorCode);

        /// <summary>
        /// 结束会话
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="hints">保存在服务器端的日志里，以便排查问题，格式为“$[key]=$[value]”，如果包含多个键值对，每对键值对之间用“；”分隔。比如想知道这段时间的所有错误信息，那么可以知道，那么可以传入“err_info=aaa”，如果想知道这段时间地点为E601的错误信息，那么可以传入“err_info=aaa;location=bj”。</param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QISRSessionEnd(string sessionID, string hints);

        /// <summary>
        /// 获取参数值
        /// </summary>
        /// <param name="sessionID"></param>
        /// <param name="paramName">参数名</param>
        /// <param name="paramValue">用于保存返回的参数值</param>
        /// <param name="valueLen">输入输出参数，输入时表示参数值缓冲区大小，返回时表示参数值大小</param>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int QISRGetParam(string sessionID, string paramName, string paramValue, ref uint valueLen);

        /// <summary>
        /// 登出
        /// </summary>
        /// <returns></returns>
        [DllImport("msc.dll")]
        private static extern int MSPLogout();
        #endregion

        /// <summary>
        /// 语音识别
        /// </summary>
        /// <param name="pcmFileName"></param>
        internal static string Asr(string pcmFileName, AsriFlytekParamModel paramModel)
        {
            //3.2.1.Login
            string loginCfg = $"appid = {iFlytekConfig.APP_ID}";
            // User and password are passed as null, and the app id travels in the parameter
            // string. Any non-zero return counts as a failure.
            int ret = MSPLogin(null, null, loginCfg);
            if (ret != 0)
            {
                return string.Empty;
            }
            string result = AutomaticSpeechRecognition(pcmFileName, paramModel);
            //4.3.MSPLogout
            MSPLogout();
            // Logout follows the session once recognition returns, whether or not any text was
            // found.
            return result;
        }

        /// <summary>
        /// 语音识别
        /// </summary>
        /// <param name="pcmFileName"></param>
        private static string AutomaticSpeechRecognition(string pcmFileName, AsriFlytekParamModel paramModel)
        {
            // Both the managed read array and the unmanaged copy use this size, so one read never
            // exceeds the native buffer.
            int waveDataSize = 640;
            int ret = 0;
            string strResult = string.Empty;
            //3.2.Init
            string session_begin_params = $"sub={paramModel.sub},aue={paramModel.aue},rst={paramModel.rst},language={paramModel.language},sample_rate={paramModel.sample_rate},domain={paramModel.domain}";
            // The session handle is turned into a string because every later msc call takes the
            // session ID as a string. ret receives the begin status, but ret is first checked only
            // after the first audio write.
            string sessionId = SpeechBLL.Ptr2Str(QISRSessionBegin(null, session_begin_params, ref ret));
            string result = "";
            try
            {
                //3.5.Write Audio Data
                FileStream fsWav = new FileStream(pcmFileName, FileMode.Open);
                // A name ending in WAV, in any case, starts reading at byte 44, past a standard
                // RIFF header, so only sample data is written. Example: a file named x.wav is read
                // from position 44.
                if (pcmFileName.Substring(pcmFileName.Length - 3, 3).ToUpper() == "WAV")
                    fsWav.Position = 44;
                // Allocated once and reused for every chunk and for the final write.
                IntPtr audioData = Marshal.AllocHGlobal(waveDataSize);
                int actualLength;
                AudioStatusiFlytek audioStatus = AudioStatusiFlytek.MSP_AUDIO_SAMPLE_FIRST;
                // These statuses go by ref and are updated by each write or result call, so the
                // checks below see the latest values.
                EpStatusiFlytek epStatus = EpStatusiFlytek.MSP_EP_LOOKING_FOR_SPEECH;
                RecogStatusiFlytek recogStatus = RecogStatusiFlytek.MSP_REC_STATUS_SUCCESS;
                RecogStatusiFlytek rsltStatus = RecogStatusiFlytek.MSP_REC_STATUS_SUCCESS;
                // Position advances with each Read, so the loop ends once the whole file has been
                // read.
                while (fsWav.Position != fsWav.Length)
                {
                    byte[] byteData = new byte[waveDataSize];
                    actualLength = fsWav.Read(byteData, 0, waveDataSize);
                    // The whole 640-byte array is copied. Only actualLength bytes are declared to
                    // the write, so a short last read sends just its real bytes.
                    Marshal.Copy(byteData, 0, audioData, byteData.Length);
                    // The first chunk is sent with the first-sample status and later chunks with the
                    // continue status.
                    ret = QISRAudioWrite(sessionId, audioData, (uint)actualLength, audioStatus, ref epStatus, ref recogStatus);
                    audioStatus = AudioStatusiFlytek.MSP_AUDIO_SAMPLE_CONTINUE;
                    // A write error closes the file and throws. The catch prints the message, and
                    // finally still ends the session.
                    if (ret != 0)
                    {
                        fsWav.Close();
                        // The code is shown by its enum name through the G format, or as a number
                        // when ErrorCodeiFlytek has no member with that value.
                        throw new Exception("QISRAudioWrite err,errCode=" + ((ErrorCodeiFlytek)ret).ToString("G"));
                    }
                    // Text is fetched during writing only when the write reports success status. A
                    // zero pointer adds nothing.
                    if (recogStatus == RecogStatusiFlytek.MSP_REC_STATUS_SUCCESS)
                    {
                        //4.1.Get Result
                        IntPtr p = QISRGetResult(sessionId, ref rsltStatus, 1000, ref ret);
                        if (p != IntPtr.Zero)
                        {
                            string resultText = SpeechBLL.Ptr2Str(p);
                            // Pieces are joined in arrival order with no separator.
                            result = result + resultText;
                        }
                    }
                    Thread.Sleep(20);//防止频繁占用CPU
                }
                fsWav.Close();
                //5.2.Send the last Audio Data
                audioStatus = AudioStatusiFlytek.MSP_AUDIO_SAMPLE_LAST;
                // The closing write passes length 1 from the same buffer, which still holds the
                // last chunk, with the last-sample status.
                ret = QISRAudioWrite(sessionId, audioData, 1, audioStatus, ref epStatus, ref recogStatus);
                if (ret != 0)
                {
                    throw new Exception("QISRAudioWrite write last audio err,errCode=" + ((ErrorCodeiFlytek)ret).ToString("G"));
                }
                Marshal.FreeHGlobal(audioData);
                //5.3.Wait and Read a avaliable Result
                int i = 0;
                // Polls until the status reads speech complete or 31 rounds have passed. i is
                // incremented after each round and the loop breaks once it exceeds 30. Each round
                // also sleeps 20 ms.
                for (; ; )
                {
                    IntPtr p = QISRGetResult(sessionId, ref rsltStatus, 1000, ref ret);
                    if (p != IntPtr.Zero)
                    {
                        string resultText = SpeechBLL.Ptr2Str(p);
                        result = result + resultText;
                    }
                    // Text from this round has already been appended before a non-zero code
                    // throws, so that text stays in the result.
                    if (ret != 0)
                    {
                        throw new Exception("QISRGetResult err,errCode=" + ((ErrorCodeiFlytek)ret).ToString("G"));
                    }
                    Thread.Sleep(20);//防止频繁占用CPU
                    if (rsltStatus == RecogStatusiFlytek.MSP_REC_STATUS_SPEECH_COMPLETE)
                        break;
                    i++;
                    if (i > 30)
                        break;  //防止死循环
                }
            }
            catch (Exception e)
            {
                // Only the message is printed. The result keeps the text appended before the
                // failure and is returned after the session ends.
                Console.WriteLine(e.Message);
            }
            finally
            {
                //5.4.End Session
                ret = QISRSessionEnd(sessionId, string.Empty);
            }
            return result;
        }
    }
}
