/*
 * Request message with no fields beyond the base class, registered under code 100000 and answered
 * by SignInHeartbeatResponse.
 */
using System;

namespace Calabash.Business.Score.Request
{
    public class Heartbeat : RequestMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "HeartbeatRequest"; }
        }
        #endregion
    }
}
