namespace DanmuPro.Model.Enum
{

    enum StartingStatus
    {
        /// <summary>
        /// 未启动
        /// </summary>
        UnStart,
        /// <summary>
        /// 启动中
        /// </summary>
        Starting,
        /// <summary>
        /// 已启动
        /// </summary>
        Done,
    }

    /// <summary>
    /// 语音播放类型（内置）
    /// </summary>
    enum SpeakType
    {
        /// <summary>
        /// 计时器
        /// </summary>
        time = 0,

        /// <summary>
        /// keyboard gets value 1 from its position after time = 0, so reordering changes stored
        /// values.
        /// </summary>
        keyboard
    }
}
