/*
 * Synthesizes text into a WAV stream through native libusc TTS calls. GetTTSStream creates a
 * handle, sets key, secret, ttp, speed, pitch and volume, starts synthesis and puts the text as
 * UTF-8 bytes. After a 44-byte placeholder it polls for audio chunks until the status reads 2, the
 * error code is non-zero, or empty polls add up to more than 10 seconds. The placeholder is then
 * overwritten with a header sized to the collected audio, and the handle is released.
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
{
    public class TTSUsc : ITTS
    {
        /// <summary>
        /// Sleep in milliseconds after a poll that returns no audio, and also the amount added to
        /// the silent-time counter.
        /// </summary>
        private const int QTTS_CRACK_MILLIS = 5;//每次取音频最5毫秒
        /// <summary>
        /// Limit on summed empty-poll sleep. With 5 ms steps the loop breaks on the first empty
        /// poll after 2001 sleeps, when the counter reaches 10005.
        /// </summary>
        private const int MAX_SILENT_MILLIS = 10000; //最多静音10秒
        [DllImport("libusc.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        private static extern int usc_tts_create_service(out long ttsHandle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_tts_set_option(long ttsHandel, string key, string value);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_tts_start_synthesis(long ttsHandle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_tts_text_put(long handle, byte[] buffer, int length);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr usc_tts_get_result(long handle, ref int audio_len, ref int synthStatus, ref int errorCode);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int usc_tts_stop_synthesis(long handle);

        [DllImport("libusc.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern void usc_tts_release_service(long handle);

        internal static Stream GetTTSStream(string text, TTSUscParamModel paramModel)
        {
            long ttsHandle;
            IntPtr ptr;
            int ret = 0;

            // The return codes of create and each option call are overwritten unchecked. Only the
            // start result is tested.
            ret = usc_tts_create_service(out ttsHandle);
            ret = usc_tts_set_option(ttsHandle, "appkey", paramModel.AppKey);
            ret = usc_tts_set_option(ttsHandle, "secret", paramModel.AppSecret);
            ret = usc_tts_set_option(ttsHandle, "ttp", paramModel.Ttp);
            ret = usc_tts_set_option(ttsHandle, "spd", paramModel.Speed.ToString());
            ret = usc_tts_set_option(ttsHandle, "pit", paramModel.Tone.ToString());
            ret = usc_tts_set_option(ttsHandle, "vol", paramModel.Volume.ToString());
            ret = usc_tts_start_synthesis(ttsHandle);
            // A negative start code returns null at once. Zero and positive codes go on to
            // synthesis.
            if (ret < 0)
            {
                return null;
            }

            //处理编码问题
            byte[] bytes = Encoding.UTF8.GetBytes(text); 
            // The length is the UTF-8 byte count, not the character count. Example: two Chinese
            // characters give 6 bytes.
            ret = usc_tts_text_put(ttsHandle, bytes, bytes.Length);

            int audio_len = 0;
            int synthStatus = 0;

            //把传入的参数头作为TTS开始前的一部分
            MemoryStream memoryStream = new MemoryStream();
            // Reserves room for the WAV header, which is written after synthesis ends.
            memoryStream.Write(new byte[44], 0, 44);
            // Counts sleep time across the whole loop. It is not reset when audio arrives, so gaps
            // between chunks add up.
            int nSilentMillis = 0;
            while (true)
            {
                try
                {
                    // ret is reused as the error-code output. After this call it holds the native
                    // error code, not the start status.
                    ptr = usc_tts_get_result(ttsHandle, ref audio_len, ref synthStatus, ref ret);
                    if (IntPtr.Zero == ptr)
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
                        byte[] data = new byte[audio_len];
                        try
                        {
                            // A zero length leaves an empty array, so nothing is written, but the
                            // status check below still runs.
                            if (0 < audio_len)
                            {
                                Marshal.Copy(ptr, data, 0, audio_len);
                            }
                        }
                        catch (Exception)
                        {
                            // A failed copy skips both the write and the status check, and polling
                            // resumes.
                            continue; //系统未能读取到源数据  
                        }
                        memoryStream.Write(data, 0, data.Length);
                        // Status 2 or any non-zero error ends polling once this chunk's data is
                        // stored.
                        if (synthStatus == 2 || ret != 0)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception elsewhere in an iteration is printed and polling goes on.
                    Console.WriteLine(ex.ToString());
                }
            }
            //creat waveheader bytes
            byte[] waveHeaderBytes = SpeechBLL.StructToBytes(SpeechBLL.getWave_Header((int)memoryStream.Length - 44));
            memoryStream.Position = 0;
            memoryStream.Write(waveHeaderBytes, 0, waveHeaderBytes.Length);
            memoryStream.Position = 0;
            //释放资源
            usc_tts_release_service(ttsHandle);
            return memoryStream;
        }
    }
}
