/*
 * Request message for one sign-in score change, giving the anchor and fan, the Origin of the
 * change, the amount consumed, any extra score, and edit values for total score, gift score and
 * series days. SignInCommand passes it to IScoreCentreHandler.SignIn, and SignInImportFactor
 * collects several of them in one batch.
 */
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response.Model;
using System;

namespace Calabash.Business.Score.Command.Args
{
    public class SignInFactor : RequestMessageImp, IFactor
    {
        public string Type
        {
            // Same string as RequestConfig.SIGNIN_FACTOR; code 100005.
            get { return "SignInFactor"; }
        }

        /// <summary>
        /// 主播信息
        /// </summary>
        public Anchor Anchor { get; set; }

        /// <summary>
        ///  粉丝信息
        /// </summary>
        public Fans Fans { get; set; }

        /// <summary>
        /// 原因
        /// </summary>
        public SignInOrigin Origin { get; set; }

        /// <summary>
        /// 礼物 ，功能，积分消耗
        /// </summary>
        public decimal Consume { get; set; }

        /// <summary>
        /// 额外增加的积分
        /// </summary>
        public int ExtralScoreNum { get; set; }

        public decimal EditTotalScore { get; set; }

        public decimal EditGiftScore { get; set; }

        /// <summary>
        /// 编辑连续天数
        /// </summary>
        public int EditSeriesDays { get; set; }



    }
}
