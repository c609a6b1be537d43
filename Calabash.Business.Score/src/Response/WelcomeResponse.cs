/*
 * Response under code 200008 with only the base fields; its Type matches
 * ResponseConfig.WELCOME_RESPONSE.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 欢迎返回
    /// </summary>
    public class WelcomeResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "WelcomeResponse"; }
        }
        #endregion
    }
}
