/*
 * Holds one fan's score balances under an anchor: total, sign-in, three gift-related sign-in
 * scores and song-request scores, some with a same-day counterpart, plus consumption and a delete
 * flag. The constructor creates every score object at zero, so callers can use Add or Modify on
 * them without null checks. ResetAccount clears them in place. Equality and hashing depend only on
 * Fans, so a HashSet of accounts, as in ScoreCell, keeps one account per fan identity.
 */
using CalabashTools;

namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 指定主播的粉丝的账户信息
    /// </summary>
    public class ScoreAccount : IAccount
    {
        /// <summary>
        /// Backing field for IsDelete. It starts false.
        /// </summary>
        private bool _isDelete = false;

        /// <summary>
        /// 所属的主播
        /// </summary>
        public Anchor anchor { get; set; }

        /// <summary>
        /// 账户积分拥有者
        /// </summary>
        public Fans Fans { get; set; }

        /// <summary>
        /// 总积分
        /// </summary>
        public TotalScore TotalScore { get; set; }

        /// <summary>
        /// 总积分当天的更新
        /// </summary>
        public TotalScore TodayTotalScore { get; set; }

        /// <summary>
        /// 签到积分
        /// </summary>
        public SignInScore SignInScore { get; set; }

        /// <summary>
        /// 签到积分当天的更新
        /// </summary>
        public SignInScore TodaySignInScore { get; set; }

        /// <summary>
        /// Like the other score fields, this one is created at zero by the constructor and cleared
        /// by ResetAccount.
        /// </summary>
        public SignInScore SignInFreeGiftScore { get; set; }

        public SignInScore SignInPayGiftScore { get; set; }
        
        public SignInScore SignInGiftScore { get; set; }

        /// <summary>
        /// 点播积分
        /// </summary>
        public MusicScore MusicScore { get; set; }

        /// <summary>
        /// 点播积分当天累积
        /// </summary>
        public MusicScore TodayMusicScore { get; set; }

        /// <summary>
        /// 账户积分的查询时间的秒级时间戳
        /// </summary>
        public int QuerySecondStamp { get; set; }

        /// <summary>
        /// 总的消费情况
        /// </summary>
        public decimal Consume { get; set; }

        public bool IsDelete
        {
            get
            {
                return this._isDelete;
            }
            set
            {
                this._isDelete = value;
            }
        }

        /// <summary>
        /// The properties are still null when the constructor runs, so every check passes and each
        /// score starts at 0. Values given in an object initializer, such as new ScoreAccount() {
        /// Fans = fans }, are assigned after this and replace these.
        /// </summary>
        public ScoreAccount()
        {
            if (this.TotalScore == null)
            {
                this.TotalScore = new TotalScore(0);
            }
            if (this.TodayTotalScore == null)
            {
                this.TodayTotalScore = new TotalScore(0);
            }
            if (this.SignInScore == null)
            {
                this.SignInScore = new SignInScore(0);
            }
            if (this.TodaySignInScore == null)
            {
                this.TodaySignInScore = new SignInScore(0);
            }
            if (this.SignInFreeGiftScore == null)
            {
                this.SignInFreeGiftScore = new SignInScore(0);
            }
            if (this.SignInPayGiftScore == null)
            {
                this.SignInPayGiftScore = new SignInScore(0);
            }
            if (this.SignInGiftScore == null)
            {
                this.SignInGiftScore = new SignInScore(0);
            }
            if (this.MusicScore == null)
            {
                this.MusicScore = new MusicScore(0);
            }
            if (this.TodayMusicScore == null)
            {
                this.TodayMusicScore = new MusicScore(0);
            }
        }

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
            // Delegates to Fans.Equals, so two accounts match when their fans share an Id, or a
            // Name when the Id is null.
            return object.Equals((obj as ScoreAccount).Fans, this.Fans);
        }

        public override int GetHashCode()
        {
            // Fans must be set before the account is hashed, for example before it is added to a
            // HashSet. A null Fans throws NullReferenceException here.
            return this.Fans.GetHashCode();
        }

        /// <summary>
        /// 重置积分 当前所有账户均清零
        /// </summary>
        public void ResetAccount()
        {
            // Modify(0) keeps the same score objects and refreshes each UpdateStamp. SeriesSignIn
            // and the sign-in flags on the SignInScore objects are not touched.
            this.TotalScore.Modify(0);
            this.TodayTotalScore.Modify(0);
            this.SignInScore.Modify(0);
            this.TodaySignInScore.Modify(0);
            this.SignInFreeGiftScore.Modify(0);
            this.SignInPayGiftScore.Modify(0);
            this.SignInGiftScore.Modify(0);
            this.MusicScore.Modify(0);
            this.TodayMusicScore.Modify(0);
            // 消费也清除
            this.Consume = 0;
        }

        public string ToJson()
        {
            // Serializes the whole account, including the anchor and fan objects it holds.
            return SerializeJson<ScoreAccount>.ConvertJson(this);
        }
    }
}
