/*
 * Reply to UserChangedFactor under code 200006, with only the base response fields.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 用户变更返回
    /// </summary>
    public class UserChangedResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "UserChangedResponse"; }
        }
        #endregion
    }
}
