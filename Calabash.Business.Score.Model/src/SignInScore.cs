/*
 * A sign-in score that also carries streak information and two status flags. The constructor
 * creates a SeriesSignIn before setting the starting value.
 */
namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 签到积分
    /// </summary>
    public class SignInScore : ScoreImp
    {
        /// <summary>
        /// 连续签到信息
        /// </summary>
        public SeriesSignIn SeriesSignIn { get; set; }

        /// <summary>
        /// 是否已经签到
        /// </summary>
        public bool SignIned { get; set; }

        /// <summary>
        /// 是否是额外增加的积分
        /// </summary>
        public bool isExtra { get; set; }

        /// <summary>
        /// SeriesSignIn is null at this point, so it is always created, and Modify then sets the
        /// value and UpdateStamp.
        /// </summary>
        public SignInScore(decimal score = 0)
        {
            if (this.SeriesSignIn == null)
            {
                this.SeriesSignIn = new SeriesSignIn();
            }
            Modify(score);
        }

        /// <summary>
        /// Clears only these two flags. The score value, UpdateStamp and the SignIned flag inside
        /// SeriesSignIn are left as they are.
        /// </summary>
        public void ReSetStatus()
        {
            SignIned = false;
            isExtra = false;
        }
    }
}
