/*
 * Turns text into a WAV stream through the Baidu Tts client. GetTTSStream builds the client from
 * the model's key and secret and maps speed, volume, tone, speaker and aue onto the request
 * options. It writes 44 blank bytes, appends the synthesized audio on success, then overwrites the
 * blank with a header sized to the audio. Empty text or a null model returns null.
 */
using Baidu.Aip.Speech;
using Calabash.ASR.Common;
using Calabash.ASR.Config;
using Calabash.ASR.Interface;
using Calabash.ASR.Param;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.IO;

namespace Calabash.ASR.Function
{
    public class TTSBaidu : ITTS
    {
        /// <summary>
        /// 时间毫秒
        /// </summary>
        private static int _timeOut = 10000;

        /// <summary>
        /// 获取TTS运行结果
        /// </summary>
        /// <param name="text">要进行转换的文本</param>
        /// <returns></returns>
        internal static MemoryStream GetTTSStream(string text, TTSBaiduParamModel paramModel)
        {
            if (string.IsNullOrEmpty(text) || paramModel == null)
                return null;
            Tts mTts = new Tts(paramModel.ApiKey, paramModel.SecretKey);
            if (mTts == null)
                return null;
            mTts.Timeout = _timeOut;
            Dictionary<string, object> options = new Dictionary<string, object>
            {
                { "spd", paramModel.Speed },
                { "vol", paramModel.Volume },
                { "pit", paramModel.Tone },
                { "per", paramModel.Speaker },
                { "aue", paramModel.Aue }
            };
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[44], 0, 44);// 偏移量, 留空白
            try
            {
                TtsResponse result = mTts.Synthesis(text, options);
                // On a non-zero error code, or an exception, nothing is appended. The stream then
                // holds only a header with a data size of 0.
                if (result.ErrorCode == 0)
                {
                    ms.Write(result.Data, 0, result.Data.Length);
                }
            }
            catch (Exception e)
            {
                ConsoleBLL.WriteLine(e.ToString());
            }
            // Stream length minus the 44 reserved bytes is the audio size in the header. Example:
            // 32000 bytes of audio gives a 32044-byte stream and a header for 32000.
            byte[] waveHeaderBytes = SpeechBLL.StructToBytes(SpeechBLL.getWave_Header((int)ms.Length - 44));
            // The stream is rewound twice: first to overwrite the placeholder, then so the caller
            // reads from the start.
            ms.Position = 0;
            ms.Write(waveHeaderBytes, 0, waveHeaderBytes.Length);
            ms.Position = 0;
            return ms;
        }
    }
}
