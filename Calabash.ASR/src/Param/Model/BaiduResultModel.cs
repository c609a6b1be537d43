/*
 * Shape of the Baidu recognition JSON reply. AsrBaidu reads only the result list of candidate
 * texts from it.
 */
using System.Collections.Generic;

namespace Calabash.ASR.Param.Model
{
    public class BaiduResultModel
    {
        public int err_no { get; set; }
        public string err_msg { get; set; }
        public string corpus_no { get; set; }
        public string sn { get; set; }
        public List<string> result { get; set; }

    }
}
