/*
 * Extends the Baidu speech parameters with the file type and sample rate used for recognition.
 */
namespace Calabash.ASR.Param
{
    /// <summary>
    /// 百度语音识别参数对象
    /// </summary>
    public class AsrBaiduParamModel : TTSBaiduParamModel
    {
        public string FileType { get; set; }
        public int Rate { get; set; }
    }
}
