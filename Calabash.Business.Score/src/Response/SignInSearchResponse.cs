/*
 * Reply to SignInSearchRequest under code 200003, carrying one SignInScoreManagement in the
 * lower-case signInScoreManagementCell property.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 签到搜索返回
    /// </summary>
    public class SignInSearchResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "SignInSearchResponse"; }
        }
        #endregion
        public Calabash.Business.Score.Model.SignInScoreManagement signInScoreManagementCell { get; set; }
    }
}
