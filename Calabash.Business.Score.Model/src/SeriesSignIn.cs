/*
 * Tracks a fan's run of consecutive sign-in days and whether they have signed in. Reset clears
 * both values, while ResetStatus clears only the flag, so the day count survives.
 */
namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 粉丝连续签到信息
    /// </summary>
    public class SeriesSignIn
    {
        public int SeriesDays { get; set; }
        public bool SignIned { get; set; }

        /// <summary>
        /// A new instance starts at 0 days and not signed in.
        /// </summary>
        public SeriesSignIn()
        {
            this.Reset();
        }

        public void Reset()
        {
            this.SeriesDays = 0;
            this.SignIned = false;
        }

        // 仅重置数据的状态
        public void ResetStatus()
        {
            this.SignIned = false;
        }
    }
}
