/*
 * Reply to SignInDateFactor under code 200004, with only the base response fields.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 签到日期返回
    /// </summary>
    public class SignInDateResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "SignInDateResponse"; }
        }
        #endregion
    }
}
