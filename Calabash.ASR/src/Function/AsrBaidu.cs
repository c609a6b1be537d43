/*
 * Sends a whole audio file to the Baidu speech client and returns the candidate texts it
 * recognizes. Asr forwards to a private method that reads the file into memory, calls Recognize
 * with the file type and rate from the model, and maps the JSON reply onto BaiduResultModel.
 * Missing input, or a reply without a result list, gives null; a caught exception gives an empty
 * list.
 */
using Baidu.Aip.Speech;
using Calabash.ASR.Interface;
using Calabash.ASR.Param;
using Calabash.ASR.Param.Model;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.IO;

namespace Calabash.ASR.Function
{
    internal class AsrBaidu : IAsr
    {
        /// <summary>
        /// 时间毫秒
        /// </summary>
        private static int _timeOut = 10000;

        internal static List<string> Asr(string fileName, AsrBaiduParamModel param)
        {
            return AutomaticSpeechRecognition(fileName, param);
        }

        /// <summary>
        /// 语音识别
        /// </summary>
        /// <param name="fileName"></param>
        private static List<string> AutomaticSpeechRecognition(string fileName, AsrBaiduParamModel param)
        {
            List<string> result = new List<string>();
            // A null or empty file name, or a null model, returns null before any client is built.
            if (string.IsNullOrEmpty(fileName) || param == null)
                return null;
            try
            {
                Baidu.Aip.Speech.Asr mAsr = new Baidu.Aip.Speech.Asr(param.AppId, param.ApiKey, param.SecretKey);
                if (mAsr == null)
                    return null;
                mAsr.Timeout = _timeOut;
                byte[] data = File.ReadAllBytes(fileName);
                JToken asrResult = mAsr.Recognize(data, param.FileType, param.Rate);
                // Only the result list of the reply is used. err_no and err_msg are not examined,
                // so a reply without a list returns null whatever its error fields say.
                BaiduResultModel resultModel = asrResult.ToObject<BaiduResultModel>();
                if (resultModel == null || resultModel.result == null)
                    return null;
                result = resultModel.result;
            }
            catch
            {

            }
            // When reading the file or the recognition call throws, this returns the empty list
            // made at the start, so callers see an empty list rather than null.
            return result;
        }
    }
}
