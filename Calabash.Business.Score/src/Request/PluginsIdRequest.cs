/*
 * Request message with no fields of its own, registered under code 100008.
 */
using System;

namespace Calabash.Business.Score.Request
{
    public class PluginsIdRequest : RequestMessageImp
    {
        #region 指令类型
        public string Type
        {
            get { return "HeartbeatRequest"; }
        }
        #endregion
    }
}
