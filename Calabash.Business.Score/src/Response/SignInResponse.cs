/*
 * Reply to SignInFactor under code 200005, returning a ScoreAccount alongside the base result code
 * and message.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 签到返回
    /// </summary>
    public class SignInResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "SignInResponse"; }
        }
        #endregion
        public Calabash.Business.Score.Model.ScoreAccount ScoreAccount { get; set; }
    }
}
