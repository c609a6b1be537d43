/*
 * Reply to Heartbeat under code 200000; its Type string equals
 * ResponseConfig.SIGNIN_HEARTBEAT_RESPONSE.
 */
using System;

namespace Calabash.Business.Score.Response
{
    /// <summary>
    /// 签到心跳返回
    /// </summary>
    public class SignInHeartbeatResponse : ResponseMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "SignInHeartReponse"; }
        }
        #endregion
    }
}
