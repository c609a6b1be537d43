/*
 * Holds the session fields that AsriFlytek joins into its comma-separated begin string. Each field
 * has a fixed default, so a new instance works without setup. Property names match the keys they
 * become; for example, sample_rate yields sample_rate=16000. A null assignment is kept as null and
 * comes out as an empty value after its key.
 */
using Calabash.ASR.Interface;

namespace Calabash.ASR.Param
{
    public class AsriFlytekParamModel : IParam
    {
        private string _sub = "iat";
        public string sub
        {
            get { return _sub; }
            set { _sub = value; }
        }

        private string _aue = "speex";
        public string aue
        {
            get { return _aue; }
            set { _aue = value; }
        }

        private string _rst = "plain";
        public string rst
        {
            get { return _rst; }
            set { _rst = value; }
        }

        private string _language = "zh_cn";
        public string language
        {
            get { return _language; }
            set { _language = value; }
        }

        private string _sample_rate = "16000";
        public string sample_rate
        {
            get { return _sample_rate; }
            set { _sample_rate = value; }
        }

        private string _domain = "iat";
        public string domain
        {
            get { return _domain; }
            set { _domain = value; }
        }
    }
}
