namespace Calabash.Business.Score.Response.Model
{
    /// <summary>
    /// The value 1 is what ScoreToServerData.Type sends.
    /// </summary>
    public enum ScoreOrigin
    {
        /// <summary>
        /// 签到
        /// </summary>
        SignIn = 1,

        /// <summary>
        /// 点歌
        /// </summary>
        Music = 2,

        /// <summary>
        /// 投票
        /// </summary>
        Vote = 3
    }
}
