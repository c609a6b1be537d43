namespace DanmuPro.Model
{
    /// <summary>
    /// 语音设置模型
    /// </summary>
    internal class VoiceModel
    {
        /// <summary>
        /// 语速
        /// </summary>
        internal int Speed { get; set; }

        /// <summary>
        /// 音量
        /// </summary>
        internal int Volume { get; set; }

        /// <summary>
        /// 语调
        /// </summary>
        internal int Tone { get; set; }

        /// <summary>
        /// 发言人
        /// </summary>
        internal string Speaker { get; set; }

        /// <summary>
        /// 合成服务器
        /// </summary>
        internal string Server { get; set; }

        /// <summary>
        /// 读取方式
        /// </summary>
        internal int ReadType { get; set; }
    }
}
