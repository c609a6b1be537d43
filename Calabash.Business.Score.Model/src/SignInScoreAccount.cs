using CalabashTools;

namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 一个签到日积分账户
    /// </summary>
    public class SignInScoreAccount : IAccount
    {
        /// <summary>
        /// 账户积分拥有者
        /// </summary>
        public Fans Fans { get; set; }

        /// <summary>
        /// 总积分
        /// </summary>
        public TotalScore TotalScore { get; set; }

        /// <summary>
        /// 签到积分
        /// </summary>
        public SignInScore SignInScore { get; set; }

        /// <summary>
        /// Fans is left null, so it must be set before the account is compared or hashed.
        /// </summary>
        public SignInScoreAccount()
        {
            // The properties have no initializer, so both checks always create zero scores.
            if (this.TotalScore == null)
            {
                this.TotalScore = new TotalScore(0);
            }
            if (this.SignInScore == null)
            {
                this.SignInScore = new SignInScore(0);
            }
        }

        /// <summary>
        /// Two accounts are equal when their fans are equal, whatever their scores.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (this.GetType() != obj.GetType())
            {
                return false;
            }
            return object.Equals((obj as SignInScoreAccount).Fans, this.Fans);
        }

        /// <summary>
        /// The hash follows the fan, so a null Fans throws.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Fans.GetHashCode();
        }
    }
}
