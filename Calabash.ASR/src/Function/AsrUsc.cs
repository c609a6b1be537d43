/*
 * Runs speech recognition on an audio file through native libusc functions. Asr owns the service
 * handle and passes it by ref to GetAsrResult. GetAsrResult creates the service, sets the key and
 * secret, logs in, then hands over to AutomaticSpeechRecognition. That method sets the format and
 * domain, starts the recognizer, feeds the file in 640-byte chunks, stops the recognizer and reads
 * the text. Asr releases the handle once GetAsrResult returns, so neither inner method releases
 * it. A failure at create, login or start returns an empty string.
 */
using Calabash.ASR.Common;
using Calabash.ASR.Interface;
using Calabash.ASR.Param;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Calabash.ASR.Function
{/// <summary>
 /// 优视科技语音识别
 /// </summary>
    internal class AsrUsc : IAsr
    {
        #region 接口 声明
        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_create_service(out long handle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_set_option(long handle, ParamIdUsc id, string value);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_login_service(long handle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_start_recognizer(long handle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_feed_buffer(long handle, byte[] buffer, int length);

        /// <summary>
        /// The returned buffer stays owned by the library; it is read as an ANSI string, not freed.
        /// </summary>
        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr usc_get_result(long handle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_stop_recognizer(long handle);

        [DllImport("libusc.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void usc_release_service(long handle);
        #endregion

        /// <summary>
        /// 语音识别
        /// </summary>
        /// <param name="pcmFileName"></param>
        /// <param name="model">配置参数</param>
        internal static string Asr(string pcmFileName, AsrUscParamModel model)
        {
            // Zero until usc_create_service writes the native handle through the ref chain. Asr
            // releases whatever value this holds when GetAsrResult comes back.
            long handle = 0;
            string result = GetAsrResult(ref handle, pcmFileName, model);
            // The early empty-string returns in GetAsrResult also come back here, so the release
            // runs after them as well.
            usc_release_service(handle);
            return result;
        }

        internal static string GetAsrResult(ref long handle, string pcmFileName, AsrUscParamModel model)
        {
            string result = string.Empty;
            string appKey = model.AppKey;
            string secret = model.AppSecret;
            string audioFormat = model.AudioFormat;
            string domain = model.Domain;

            // Success is the USC_ASR_OK status converted to int. Any other code ends the attempt
            // with an empty string.
            if (usc_create_service(out handle) != Convert.ToInt32(StatusUsc.USC_ASR_OK))
            {
                return string.Empty;
            }

            // Login happens after the key and secret options are set. The return codes of the two
            // option calls are not checked.
            usc_set_option(handle, ParamIdUsc.USC_OPT_ASR_APP_KEY, appKey);
            usc_set_option(handle, ParamIdUsc.USC_OPT_USER_SECRET, secret);

            // Login only counts when it returns USC_ASR_OK. Otherwise no recognizer is started.
            if (usc_login_service(handle) != Convert.ToInt32(StatusUsc.USC_ASR_OK))
            {
                return string.Empty;
            }

            return AutomaticSpeechRecognition(handle, audioFormat, domain, pcmFileName);
        }

        /// <summary>
        /// 识别语音的主方法
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="audioFormat">音频格式</param>
        /// <param name="domain">识别领域</param>
        /// <param name="pcmFileName"></param>
        /// <returns></returns>
        private static string AutomaticSpeechRecognition(long handle, string audioFormat, string domain, string pcmFileName)
        {
            string strRet = string.Empty;
            int ret = 0;
            //第二步,设置参数
            ret = usc_set_option(handle, ParamIdUsc.USC_OPT_INPUT_AUDIO_FORMAT, audioFormat);
            // ret from the two option calls is overwritten before any check. The start result is
            // the first code that decides anything.
            ret = usc_set_option(handle, ParamIdUsc.USC_OPT_RECOGNITION_FIELD, domain);
            //第三步,开始识别
            ret = usc_start_recognizer(handle);
            if (ret != Convert.ToInt32(StatusUsc.USC_ASR_OK))
            {
                return string.Empty;
            }
            //打开音频文件
            using (FileStream fs = new FileStream(pcmFileName,
                            FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                int feedBytes = 640;
                // The buffer length is fixed, so every feed sends exactly 640 bytes, the last
                // chunk included.
                byte[] buffer = new byte[feedBytes];
                //feedBytes是指每次发送的字节流大小，建议每次发送大小为 20 ms 的数据字节，示例中音频格式为 16 kHz、16 bit，故2*320=640
                try
                {
                    int readBytes = 0;
                    // readBytes counts chunks, not bytes, and the loop runs while chunks sent
                    // times 640 is below the file length. Example: a 1500-byte file passes 0, 640
                    // and 1280, then stops at 1920, so three chunks are fed.
                    while (readBytes * feedBytes < fs.Length)
                    {
                        // Zeroing first means the tail of a short final read is zero bytes rather
                        // than data left over from the previous chunk.
                        for (int i = 0; i < buffer.Length; i++)
                        {
                            buffer[i] = 0;
                        }
                        fs.Read(buffer, 0, buffer.Length);
                        readBytes++;

                        int len = buffer.Length;
                        if (len < 0)
                        {
                            break;
                        }


                        ret = usc_feed_buffer(handle, buffer, len);

                        // Partial-result and speak-end codes continue the loop, and so does any
                        // other non-negative code. Only a negative code stops the feeding.
                        if (ret != Convert.ToInt32(StatusUsc.USC_RECOGNIZER_PARTIAL_RESULT) && ret != Convert.ToInt32(StatusUsc.USC_RECOGNIZER_SPEAK_END))
                        {
                            if (ret < 0)
                            {
                                break;
                            }
                        }
                        // The 10 ms pause per chunk sets a floor on feeding time. A file of n
                        // chunks takes at least n times 10 ms.
                        Thread.Sleep(10);
                    }

                    ret = usc_stop_recognizer(handle);

                    // The text is read only when stopping returns 0. Otherwise strRet stays empty.
                    if (ret == 0)
                    {
                        // The native pointer is read as ANSI text. A null pointer gives null,
                        // which becomes an empty string.
                        strRet = Marshal.PtrToStringAnsi(usc_get_result(handle)) ?? string.Empty;
                    }
                    // The ANSI-read string is turned back into bytes with the default encoding,
                    // and those bytes are decoded as UTF-8. The result is the native buffer read
                    // as UTF-8 text.
                    byte[] byteArr = Encoding.Default.GetBytes(strRet);
                    strRet = Encoding.UTF8.GetString(byteArr);
                }
                catch (Exception ex)
                {
                    // An exception while feeding or reading is printed, and the method returns
                    // whatever strRet held at that point.
                    Console.WriteLine(ex.ToString());
                }
                return strRet;
            }
        }
    }
}
