/*
 * Routes each recognition request to the USC, iFlytek or Baidu implementation, chosen by the type
 * of the parameter model. The Baidu overload returns a list of candidate texts and the other two
 * return a single string.
 */
using Calabash.ASR.Function;
using Calabash.ASR.Interface;
using Calabash.ASR.Param;
using System.Collections.Generic;

namespace Calabash.ASR
{
    public class Asr : IAsr
    {
        public string GetAsrResult(string pcmFileName, AsrUscParamModel paramModel)
        {
            return AsrUsc.Asr(pcmFileName, paramModel);
        }

        public string GetAsrResult(string pcmFileName, AsriFlytekParamModel paramModel)
        {
            return AsriFlytek.Asr(pcmFileName, paramModel);
        }

        public List<string> GetAsrResult(string fileName, AsrBaiduParamModel paramModel)
        {
            return AsrBaidu.Asr(fileName, paramModel);
        }
    }
}
