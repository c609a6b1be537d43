/*
 * Keeps an anchor's sign-in ranking rows in a set of ScoreElement objects. RefreshElement copies a
 * fan's name, id, scores and streak from a ScoreAccount into a row. AddElement puts a row into the
 * set after trimming one entry once the set has grown past MAX_LENGTH.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 签到日积分管理类
    /// </summary>
    public class SignInScoreManagement
    {
        /// <summary>
        /// Bound used by AddElement: a removal happens only when the count is already above 500.
        /// </summary>
        public const int MAX_LENGTH = 500;

        public class ScoreElement
        {
            /// <summary>
            /// 当前排名
            /// </summary>
            public int Rank { get; set; }

            /// <summary>
            /// 粉丝的id
            /// </summary>
            public string Id { get; set; }

            /// <summary>
            /// 昵称
            /// </summary>
            public string NickName { get; set; }

            /// <summary>
            /// 总积分
            /// </summary>
            public decimal TotalScore { get; set; }

            /// <summary>
            /// 连续签到天数
            /// </summary>
            public int SeriesSigninDays { get; set; }
            /// <summary>
            /// 礼物积分
            /// </summary>
            public decimal GiftScore { get; set; }

            /// <summary>
            /// 签到日期
            /// </summary>
            public long SigninDate { get; set; }

            /// <summary>
            /// Does nothing when the account or its Fans is null. Rank is never set here.
            /// SigninDate is taken from TotalScore.UpdateStamp, a seconds stamp, so any change to
            /// the total score moves it.
            /// </summary>
            public void RefreshElement(ScoreAccount scoreAccount)
            {
                if (scoreAccount == null || scoreAccount.Fans == null)
                {
                    return;
                }
                Id = scoreAccount.Fans.Id;
                NickName = scoreAccount.Fans.Name;
                TotalScore = scoreAccount.TotalScore.Value;
                SeriesSigninDays = scoreAccount.SignInScore.SeriesSignIn.SeriesDays;
                GiftScore = scoreAccount.SignInGiftScore.Value;
                SigninDate = scoreAccount.TotalScore.UpdateStamp;
            }

        }

        /// <summary>
        /// 所属的主播
        /// </summary>
        public Anchor Anchor { get; set; }

        /// <summary>
        /// 数据总长度
        /// </summary>
        public int ElementNum { get; set; }

        /// <summary>
        /// 对应的数据
        /// </summary>
        public ISet<ScoreElement> Elements { get; set; }

        public SignInScoreManagement()
        {
            if (Elements == null)
            {
                Elements = new HashSet<ScoreElement>();
            }
        }

        public bool Contain(ScoreElement element)
        {
            if (this.Elements == null)
            {
                return false;
            }
            // ScoreElement does not override Equals, so the HashSet compares references and only
            // the same instance counts as contained.
            if (Elements.Contains(element))
            {
                return true;
            }
            return false;
        }

        public void AddElement(ScoreElement element)
        {
            if (this.Elements == null)
            {
                Elements = new HashSet<ScoreElement>();
            }

            // A set of 500 grows to 501 when an element is added. At 501, whichever element the
            // set enumerates first is removed before the add, so the count stays at 501. The
            // removal happens even when the added element is already present.
            if (Elements.Count > MAX_LENGTH)
            {
                Elements.Remove(Elements.First());
            }

            Elements.Add(element);
        }
    }
}
